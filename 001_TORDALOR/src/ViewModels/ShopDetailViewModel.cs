/*
 * Shows one shop received through navigation and lets the user open its address in the platform's
 * maps app or call its phone number. OnNavigatedTo takes the Shop from the parameters and sets
 * Title from its name. Both actions build a URI from that Shop and pass it to Device.OpenUri.
 */
using System;
using System.Net;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Models;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    public class ShopDetailViewModel : BaseViewModel, INavigationAware
    {

        #region Properties

        public Shop Shop
        {
            get => GetValue<Shop>();
            set => SetValue(value);
        }
        public String Title
        {
            get => GetValue<String>();
            set => SetValue(value);
        }
        #endregion

        private ICommand _navigateToShopCommand;
        public ICommand NavigateToShopCommand => _navigateToShopCommand ?? (_navigateToShopCommand = new Command(NavigateToShop));

        private void NavigateToShop()
        {
            // Device.OpenUri returns without waiting, so IsBusy is cleared right afterwards and
            // only guards against reentry during the call itself.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // Null parts concatenate as empty strings. AddressLine1 "A" and AddressLine2 "B" give
            // "A B", and a null Shop gives a single space.
            string adres = this.Shop?.AddressLine1 + " " + this.Shop?.AddressLine2;

            // iOS and Android encode with WebUtility.UrlEncode, which writes a space as '+'. The
            // Windows branch uses Uri.EscapeDataString, which writes '%20'. Any other platform
            // opens nothing.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    Device.OpenUri(new Uri(string.Format("http://maps.apple.com/?q={0}", WebUtility.UrlEncode(adres))));
                    break;
                case Device.Android:
                    Device.OpenUri(new Uri(string.Format("geo:0,0?q={0}", WebUtility.UrlEncode(adres))));
                    break;
                case "WinPhone":
                case "Windows":
                    Device.OpenUri(new Uri(string.Format("bingmaps:?where={0}", Uri.EscapeDataString(adres))));
                    break;
            }

            IsBusy = false;
        }

        private ICommand _callToShopCommand;
        public ICommand CallToShopCommand => _callToShopCommand ?? (_callToShopCommand = new Command(CallToShop));

        private void CallToShop()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            Device.OpenUri(new Uri("tel:" + this.Shop?.TelephoneNumber));

            IsBusy = false;
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
            
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            // Without the shop key, the previous Shop and Title are kept.
            if (!parameters.ContainsKey(ApplicationConstants.ShopParameter))
            {
                return;
            }

            Shop = (Shop)parameters[ApplicationConstants.ShopParameter];
            Title = Shop.Name;
        }
    }
}
