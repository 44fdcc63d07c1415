using Xamarin.Forms;

namespace TORDALOR.Views
{
    public partial class DeliveryConditionsPage : ContentPage
    {
        public DeliveryConditionsPage()
        {
            // Prism's autowire attaches the view model, which loads the text.
            InitializeComponent();
        }
    }
}
