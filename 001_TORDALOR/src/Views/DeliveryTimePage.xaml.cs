using Xamarin.Forms;

namespace TORDALOR.Views
{
    public partial class DeliveryTimePage : ContentPage
    {
        public DeliveryTimePage()
        {
            // Prism's autowire attaches the view model, which loads the text.
            InitializeComponent();
        }
    }
}
