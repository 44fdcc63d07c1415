/*
 * Xamarin.Forms content page with no logic beyond loading its XAML layout.
 */
using Xamarin.Forms;

namespace TORDALOR.Views
{
    public partial class ScannerPage : ContentPage
    {
        public ScannerPage()
        {
            // Builds the controls declared in the XAML markup.
            this.InitializeComponent();
        }
    }
}
