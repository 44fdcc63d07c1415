/*
 * Tabbed page whose constructor loads the tabs declared in its compiled XAML.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShopsPage : TabbedPage
	{
		public ShopsPage()
		{
			InitializeComponent();
		}
	}
}
