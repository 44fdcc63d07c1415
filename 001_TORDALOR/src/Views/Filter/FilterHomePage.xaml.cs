/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views.Filter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterHomePage: ContentPage
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined controls before they are used.
        /// </summary>
        public FilterHomePage() => InitializeComponent();
    }
}
