/*
 * Renders the Forms NavigationView as an Android design-library drawer. On first attach it
 * inflates the navigation_header layout, fills in the header greeting and user name, titles the
 * menu entries by position from localized resources, and starts with the home entry checked. Each
 * menu selection is turned into a NavigationConstants.Index and passed to the Forms element's
 * OnNavigationItemSelected. Header text and item visibility reflect the login state at attach
 * time; nothing here refreshes them later.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TORDALOR.Constants;
using TORDALOR.Controls;
using TORDALOR.Droid.Renderers;
using TORDALOR.Managers;
using NavigationView = TORDALOR.Controls.NavigationView;

namespace TORDALOR.Droid.Renderers
{
    public class NavigationViewRenderer : ViewRenderer<NavigationView, Android.Support.Design.Widget.NavigationView>
    {
        Android.Support.Design.Widget.NavigationView _navView;
        global::Android.Views.View _view;
        /// <summary>
        /// The last selected menu item, kept so its check mark can be cleared when another item is
        /// picked.
        /// </summary>
        IMenuItem _previousItem;

        protected override void OnElementChanged(ElementChangedEventArgs<NavigationView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null || Element == null)
                return;

            // The root of navigation_header must itself be a NavigationView, or the JavaCast below
            // fails.
            var view = global::Android.Views.View.Inflate(Forms.Context, Resource.Layout.navigation_header, null);
            _navView = view.JavaCast<Android.Support.Design.Widget.NavigationView>();
            // Header 0 is the layout's first header view, which holds the header_name and greeting
            // text views.
            _view = _navView.GetHeaderView(0);

            SetGreeting();
            SetMenuItemsText();
            _navView.NavigationItemSelected += NavView_NavigationItemSelected;
            SetNativeControl(_navView);
            // Called after SetNativeControl so the drawer opens with Home highlighted.
            _navView.SetCheckedItem(Resource.Id.drawer_home);

        }

        private void SetGreeting()
        {
            TextView username = (TextView)_view.FindViewById(Resource.Id.header_name);
            TextView greeting = (TextView)_view.FindViewById(Resource.Id.greeting);
            DateTime localDateTime = DateTime.Now.ToLocalTime();
            string hour = localDateTime.ToString("HH");

            // HH yields 0 to 23. That gives morning for 7 to 12, afternoon for 13 to 18, evening
            // for 19 to 23 and night for 0 to 6. For example, 06:30 parses to 6, fails 6 < 6 and
            // falls through to the night greeting.
            var isMorning = 6 < int.Parse(hour) & int.Parse(hour) <= 12;
            var isAfternoon = 12 < int.Parse(hour) & int.Parse(hour) <= 18;
            var isEvening = 18 < int.Parse(hour) & int.Parse(hour) <= 24;

            if (isMorning)
            {
                greeting.Text = Resx.AppResources.MenuGreetingMorning;
            }
            else if (isAfternoon)
            {
                greeting.Text = Resx.AppResources.MenuGreetingAfternoon;
            }
            else if (isEvening)
            {
                greeting.Text = Resx.AppResources.MenuGreetingEvening;
            }
            else
            {
                greeting.Text = Resx.AppResources.MenuGreetingNight;
            }

            // When UserManager.LoggedIn is false, the localized guest name appears instead of a
            // user name.
            username.Text = UserManager.LoggedIn ? UserManager.CurrentUser.Username : Resx.AppResources.GuestName;
        }

        /// <summary>
        /// Items are addressed by menu position, not by id, so reordering the menu resource means
        /// changing these indexes too.
        /// </summary>
        private void SetMenuItemsText()
        {
            _navView.Menu.GetItem(0).SetTitle(Resx.AppResources.HomeTitle);
            var favourites = _navView.Menu.GetItem(1);
            favourites.SetTitle(Resx.AppResources.FavouritesTitle);
            // Favourites and the shopping cart are visible only to logged-in users.
            favourites.SetVisible(UserManager.LoggedIn);
            var shoppingCart = _navView.Menu.GetItem(2);
            shoppingCart.SetTitle(Resx.AppResources.ShoppingCartTitle);
            shoppingCart.SetVisible(UserManager.LoggedIn);
            _navView.Menu.GetItem(3).SetTitle(Resx.AppResources.FilterTitle);
            _navView.Menu.GetItem(4).SetTitle(Resx.AppResources.CalculatorTitle);
            _navView.Menu.GetItem(5).SetTitle(Resx.AppResources.ColorClickerTitle);
            _navView.Menu.GetItem(6).SetTitle(Resx.AppResources.ScannerTitle);
            _navView.Menu.GetItem(7).SetTitle(Resx.AppResources.ShopTitle);
            _navView.Menu.GetItem(8).SetTitle(Resx.AppResources.SettingsTitle);
            var logInOut = _navView.Menu.GetItem(9);
            // The last entry reads Log out or Log in depending on the current login state.
            logInOut.SetTitle(UserManager.LoggedIn ? Resx.AppResources.LogOut : Resx.AppResources.LogIn);
        }

        public override void OnViewRemoved(global::Android.Views.View child)
        {
            base.OnViewRemoved(child);

            // This runs whenever any child view is removed from the renderer, and it detaches the
            // selection handler from then on.
            _navView.NavigationItemSelected -= NavView_NavigationItemSelected;
        }

        void NavView_NavigationItemSelected(object sender, Android.Support.Design.Widget.NavigationView.NavigationItemSelectedEventArgs e)
        {
            // The old check mark is cleared by hand before the new item is checked; picking the
            // same item again skips the clear.
            if (_previousItem != e.MenuItem)
            {
                if (_previousItem != null)
                {
                    _previousItem.SetChecked(false);
                }
            }

            _navView.SetCheckedItem(e.MenuItem.ItemId);
            _previousItem = e.MenuItem;

            // Home is the default, so an id not listed below still sends the home index.
            int index = (int)NavigationConstants.Index.Home;

            switch (e.MenuItem.ItemId)
            {
                case Resource.Id.drawer_home:
                    index = (int)NavigationConstants.Index.Home;
                    break;
                case Resource.Id.drawer_favourites:
                    index = (int)NavigationConstants.Index.Favourites;
                    break;
                case Resource.Id.drawer_shoppingCart:
                    index = (int)NavigationConstants.Index.ShoppingCart;
                    break;
                case Resource.Id.drawer_filter:
                    index = (int)NavigationConstants.Index.Filter;
                    break;
                case Resource.Id.drawer_colorClicker:
                    index = (int)NavigationConstants.Index.ColorClicker;
                    break;
                case Resource.Id.drawer_settings:
                    index = (int)NavigationConstants.Index.Settings;
                    break;
                case Resource.Id.drawer_scanner:
                    index = (int)NavigationConstants.Index.Scanner;
                    break;
                case Resource.Id.drawer_shop:
                    index = (int)NavigationConstants.Index.Shop;
                    break;
                case Resource.Id.drawer_inout:
                    index = (int)NavigationConstants.Index.LogInOut;
                    break;
                case Resource.Id.drawer_calculator:
                    index = (int)NavigationConstants.Index.Calculator;
                    break;
            }

            // The chosen index reaches the shared Forms control inside
            // NavigationItemSelectedEventArgs.
            Element.OnNavigationItemSelected(new NavigationItemSelectedEventArgs { Index = index });
        }

    }
}
