using Xamarin.Forms;

namespace TORDALOR.Views
{
    public partial class LoadingPage : ContentPage
    {
        public LoadingPage()
        {
            // Prism's autowire attaches the view model; its command runs when the page appears.
            InitializeComponent();
        }
    }
}
