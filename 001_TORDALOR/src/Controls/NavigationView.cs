using System;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    /// <summary>
    /// The side menu. The platform renderer draws the items and reports the chosen one through
    /// OnNavigationItemSelected.
    /// </summary>
    public class NavigationView : View
    {
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public void OnNavigationItemSelected(NavigationItemSelectedEventArgs e)
        {
            NavigationItemSelected?.Invoke(this, e);
        }
    }

    public class NavigationItemSelectedEventArgs : EventArgs
    {
        public int Index { get; set; }
    }
}
