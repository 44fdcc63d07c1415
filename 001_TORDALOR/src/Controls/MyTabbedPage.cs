/*
 * A TabbedPage subclass with no members of its own.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class MyTabbedPage : TabbedPage
    {
    }
}
