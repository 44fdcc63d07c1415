/*
 * A ScrollView under its own type name, with no members added.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class MyScrollView : ScrollView
    {
    }
}
