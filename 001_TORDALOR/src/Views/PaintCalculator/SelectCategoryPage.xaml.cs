/*
 * Code-behind for a Xamarin.Forms page whose layout is defined entirely in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TORDALOR.Views.PaintCalculator
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCategoryPage : ContentPage
    {
        public SelectCategoryPage()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
