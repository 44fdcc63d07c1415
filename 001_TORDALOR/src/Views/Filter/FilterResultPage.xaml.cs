/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TORDALOR.ViewModels;
using TORDALOR.Resx;

namespace TORDALOR.Views.Filter
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilterResultPage : ContentPage
	{
		public FilterResultPage()
		{
			// Builds the controls declared in the XAML.
			InitializeComponent();
		}
	}
}
