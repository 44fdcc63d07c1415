using Xamarin.Forms;

namespace TORDALOR.Views
{
    public partial class ArticlePage : ContentPage
    {
        public ArticlePage()
        {
            InitializeComponent();

            // Every "OpenAlert" message sent with a View sender is shown in this page's Alert
            // layout.
            MessagingCenter.Subscribe<View>(this, "OpenAlert", async (view) => {
                await Alert.ShowAlert(view);
            });
        }
    }
}
