/*
 * Code-behind for a Xamarin.Forms page built by InitializeComponent.
 */
using Xamarin.Forms;

namespace TORDALOR.Views.iOS
{
	public partial class IosLoginPage : ContentPage
	{
		public IosLoginPage()
		{
			// Must run first so XAML-named elements exist before use.
			InitializeComponent();
		}
	}
}
