/*
 * Label that switches to the platform's small named font size only when running on iOS.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class SmallLabel : Label
    {
        public SmallLabel()
        {
            if(Device.OS == TargetPlatform.iOS)
                FontSize = Device.GetNamedSize(NamedSize.Small, this);
        }
    }
}
