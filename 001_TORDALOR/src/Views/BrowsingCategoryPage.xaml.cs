/*
 * Xamarin.Forms content page whose code only loads its XAML-declared layout.
 */
using Xamarin.Forms;
using Prism.Mvvm;
using TORDALOR.ViewModels;
namespace TORDALOR.Views
{
    public partial class BrowsingCategoryPage : ContentPage
    {
        public BrowsingCategoryPage()
        {
            // Builds the XAML controls; they're unusable before this call.
            InitializeComponent();
        }

    }
}
