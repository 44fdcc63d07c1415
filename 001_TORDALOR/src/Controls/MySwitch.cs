/*
 * Switch under its own type name; this class adds nothing to it.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class MySwitch : Switch
    {
    }
}
