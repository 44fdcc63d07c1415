/*
 * Code-behind for a Xamarin.Forms page whose layout comes from build-time compiled XAML.
 */
using TORDALOR.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPage : ContentPage
    {
        public FilterPage()
        {
            // Creates the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
