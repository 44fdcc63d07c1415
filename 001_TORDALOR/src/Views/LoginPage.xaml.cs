/*
 * Xamarin.Forms page whose constructor only builds its XAML-defined layout.
 */
using TORDALOR.Behavior;
using Xamarin.Forms;

namespace TORDALOR.Views
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
