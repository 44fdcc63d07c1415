/*
 * Button preset to the theme's primary color, with white text and square corners.
 */
using TORDALOR.Constants;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    internal class ColorButton : Button
    {
        public ColorButton()
        {
            this.BackgroundColor = Color.FromHex(ThemeConstants.PrimaryColor);
            this.TextColor = Color.White;
            this.BorderRadius = 0;
        }
    }
}
