// Stand-in for Xamarin.Forms.Maps' Map: a map view holding pins. Nothing is drawn; Pins is the
// list of markers on it, in the order they were added, and IsShowingUser marks the user's own
// position on it.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
        public static readonly BindableProperty IsShowingUserProperty = BindableProperty.Create(
            nameof(IsShowingUser), typeof(bool), typeof(Map), false);

        public bool IsShowingUser
        {
            get => (bool)GetValue(IsShowingUserProperty);
            set => SetValue(IsShowingUserProperty, value);
        }

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
    }
}
