/*
 * Base content page whose back button, when pressed on a stack's root page, is handled by
 * BackButtonHelper.
 */
using TORDALOR.Helpers;
using Xamarin.Forms;

namespace TORDALOR.Views.Base
{
    public class DetailPage : ContentPage
    {
        protected override bool OnBackButtonPressed()
        {
            if (Navigation.NavigationStack.Count == 1)
                return BackButtonHelper.OnBackButtonPressed(Navigation);
            return base.OnBackButtonPressed();
        }
    }
}
