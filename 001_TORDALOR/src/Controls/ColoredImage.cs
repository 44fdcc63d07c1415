/*
 * Declares no members, so it works exactly like Image under its own type name.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class ColoredImage : Image
    {
    }
}
