/*
 * Declares no members; it behaves as SearchBar under another name.
 */
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class MySearchBar : SearchBar
    {
    }
}
