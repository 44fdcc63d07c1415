using SlideOverKit;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    /// <summary>
    /// The slide-in menu of the shop map, holding the trade switches. Folded, it is a small handle
    /// in the top right corner of the map.
    /// </summary>
    public class QuickMenu : SlideMenuView
    {
        public QuickMenu()
        {
            HorizontalOptions = LayoutOptions.End;
            VerticalOptions = LayoutOptions.Start;
            Padding = 10;
            SetDynamicResource(BackgroundColorProperty, "Primary");
            Content = new QuickMenuShopContent();
        }
    }
}
