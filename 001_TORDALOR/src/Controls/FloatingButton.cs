/*
 * A Button under its own type name that adds nothing of its own.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class FloatingButton : Button
    {
    }
}
