/*
 * A ListView under its own type name, with nothing overridden.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class MyListView : ListView
    {
    }
}
