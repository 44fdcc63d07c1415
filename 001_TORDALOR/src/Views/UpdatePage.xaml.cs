/*
 * Content page whose constructor only loads its layout from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdatePage : ContentPage
	{
		public UpdatePage()
		{
			InitializeComponent();
		}
	}
}
