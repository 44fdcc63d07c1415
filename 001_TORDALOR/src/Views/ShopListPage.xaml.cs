/*
 * Loads the shop list page from its compiled XAML, then gives Root a 60-unit top margin on iOS
 * phones only.
 */
using TORDALOR.Controls;
using TORDALOR.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopListPage : ContentPage
    {
        public ShopListPage()
        {
            // Must run first so the XAML-named Root field is set before its margin is changed.
            InitializeComponent();

            if (Device.RuntimePlatform != Device.iOS)
                return;

            if (Device.Idiom == TargetIdiom.Phone)
            {
                Root.Margin = new Thickness(0, 60, 0, 0);
            }
        }
    }
}
