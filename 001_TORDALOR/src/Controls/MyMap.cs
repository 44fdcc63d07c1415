/*
 * Turns a bindable list of shops into map pins and forwards pin taps to a command. Setting Shops
 * triggers ShopsChanged, which throws away all pins and builds one per shop. Later Add or Remove
 * calls on the same collection are not observed, because nothing subscribes to CollectionChanged.
 * Only assigning a new collection rebuilds the pins.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using TORDALOR.Models;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace TORDALOR.Controls
{
    /// <summary>
    /// A map with one pin per shop. Each pin carries its shop as BindingContext, and a tap on it
    /// runs NavigateToShop with the pin.
    /// </summary>
    public class MyMap : Map
    {
        /// <summary>
        /// The propertyChanged callback fires only when a different collection instance is
        /// assigned.
        /// </summary>
        public static readonly BindableProperty ShopsProperty =
            BindableProperty.Create(nameof(Shops), typeof(ObservableCollection<Shop>), typeof(MyMap), null,
                                    propertyChanged: ShopsChanged);

        public static readonly BindableProperty NavigateToShopProperty =
            BindableProperty.Create(nameof(NavigateToShop), typeof(ICommand), typeof(MyMap));

        public ObservableCollection<Shop> Shops
        {
            get { return (ObservableCollection<Shop>)GetValue(ShopsProperty); }
            set { SetValue(ShopsProperty, value); }
        }

        public ICommand NavigateToShop
        {
            get { return (ICommand)GetValue(NavigateToShopProperty); }
            set { SetValue(NavigateToShopProperty, value); }
        }

        private static void ShopsChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var map = (MyMap)bindable;
            // Clearing first keeps exactly one pin per shop across repeated assignments.
            map.Pins.Clear();

            foreach (var shop in map.Shops)
            {
                var pin = new Pin
                {
                    Label = shop.Name,
                    Address = shop.AddressLine1 + " " + shop.AddressLine2,
                    Position = new Position(shop.Latitude, shop.Longitude),
                    BindingContext = shop
                };
                // NavigateToShop is read when the pin is clicked, not when it is made, so a
                // command bound after Shops still applies. The command receives the pin, and the
                // shop is in pin.BindingContext.
                pin.Clicked += (sender, e) => map.NavigateToShop.Execute(pin);
                map.Pins.Add(pin);
            }
        }
    }
}
