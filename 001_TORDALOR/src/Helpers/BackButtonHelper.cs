using TORDALOR.Interfaces;
using Xamarin.Forms;

namespace TORDALOR.Helpers
{
    public static class BackButtonHelper
    {
        /// <summary>
        /// Back on the root page of a section leaves the app, as the home screen would, instead
        /// of emptying the page.
        /// </summary>
        public static bool OnBackButtonPressed(INavigation navigation)
        {
            DependencyService.Get<IMethods>().CloseApp();
            return true;
        }
    }
}
