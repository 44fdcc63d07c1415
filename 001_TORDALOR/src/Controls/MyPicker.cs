/*
 * Declares no members; it is Picker under a separate type name.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class MyPicker : Picker
    {
    }
}
