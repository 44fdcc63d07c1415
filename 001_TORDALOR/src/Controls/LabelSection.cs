using Xamarin.Forms;

namespace TORDALOR.Controls
{
    /// <summary>
    /// A section heading in the look of the app's SectionLabelTextStyle.
    /// </summary>
    public class LabelSection : Label
    {
        public LabelSection()
        {
            SetDynamicResource(StyleProperty, "SectionLabelTextStyle");
        }
    }
}
