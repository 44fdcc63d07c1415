// Stand-in for Xamarin.Forms.Maps' Pin: a marker on a Map with a label, an address and a position.
// A tap on it raises Clicked; SendTap() is that tap (what the map does when the user taps the pin).
using System;

namespace Xamarin.Forms.Maps
{
    public class Pin : Element
    {
        public event EventHandler Clicked;

        public string Label { get; set; }

        public string Address { get; set; }

        public Position Position { get; set; }

        public void SendTap()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
