/*
 * Loads the page's XAML layout and, only on iOS phones, gives the root element a 60-unit top
 * margin.
 */
using Xamarin.Forms;
namespace TORDALOR.Views
{
    public partial class FavouritesPage : ContentPage
    {
        public FavouritesPage()
        {
            // Must run first because it creates the named Root element used below.
            InitializeComponent();
            if (Device.RuntimePlatform == Device.iOS)
            {
                if(Device.Idiom == TargetIdiom.Phone){
                    Root.Margin = new Thickness(0 , 60 ,0 ,0);
                }
            }
        }
    }
}
