using Xamarin.Forms;

namespace TORDALOR.Controls
{
    /// <summary>
    /// A one-unit line in the app's Divider colour.
    /// </summary>
    public class HeaderDivider : BoxView
    {
        public HeaderDivider()
        {
            HeightRequest = 1;
            SetDynamicResource(ColorProperty, "Divider");
        }
    }
}
