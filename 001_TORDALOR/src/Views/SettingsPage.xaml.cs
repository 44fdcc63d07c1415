/*
 * Code-behind for a Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TORDALOR.Constants;
using Prism.Mvvm;
using TORDALOR.Resx;

namespace TORDALOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            // Builds the XAML-declared controls, so named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
