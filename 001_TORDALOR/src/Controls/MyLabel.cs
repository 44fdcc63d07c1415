/*
 * A Label subclass under its own name, with no members added.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class MyLabel : Label
    {
    }
}
