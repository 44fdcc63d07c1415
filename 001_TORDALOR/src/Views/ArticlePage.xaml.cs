/*
 * Subscribes the page to OpenAlertMessage and shows an Alert for the View that each message
 * carries.
 */
using Xamarin.Forms;
using TORDALOR.Constants;

namespace TORDALOR.Views
{
    public partial class ArticlePage : ContentPage
    {
        public ArticlePage()
        {
            InitializeComponent();

            MessagingCenter.Subscribe<View>(this, ApplicationConstants.OpenAlertMessage, async (view) => {
                await Alert.ShowAlert(view);
            });
        }
    }
}
