// Stand-in for Xamarin.Forms.Maps' Map: a map view holding pins. Nothing is drawn; Pins is the
// list of markers on it, in the order they were added, and IsShowingUser marks the user's own
// position on it.
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
        public bool IsShowingUser { get; set; }

        public IList<Pin> Pins { get; } = new List<Pin>();
    }
}
