/*
 * Backs an about screen: on construction it loads about text and a list of contact entries from
 * the settings service, keeping the "url" and "address" entries for the bound commands. Two
 * commands open a fixed website and a fixed map location, and two others open the loaded website
 * and address. The shared IsBusy flag drops address taps while a load is running. A failed load
 * ends in a warning dialog.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        private readonly ISettingsService _settingsService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Each command field starts null and is created on the first read of its property, so
        /// bindings always get the same instance.
        /// </summary>
        private ICommand _websiteNorteNixClickedCommand;
        private ICommand _addressNorteNixClickedCommand;
        private ICommand _websiteSyratroClickedCommand;
        private ICommand _addressSyratroClickedCommand;

        public string About
        {
            get { return GetValue<string>("About"); }
            set { SetValue(value, "About"); }
        }
        public ContactInfo Website
        {
            get { return GetValue<ContactInfo>("Website"); }
            set { SetValue(value, "Website"); }
        }
        public ContactInfo Address
        {
            get { return GetValue<ContactInfo>("Address"); }
            set { SetValue(value, "Address"); }
        }
        public HtmlWebViewSource HtmlWebViewSource
        {
            get { return GetValue<HtmlWebViewSource>("HtmlWebViewSource"); }
            set { SetValue(value, "HtmlWebViewSource"); }
        }

        private ICommand _loadMemberInfoCommand;

        public ICommand WebsiteNorteNixClickedCommand
        {
            get { return _websiteNorteNixClickedCommand ?? (_websiteNorteNixClickedCommand = new Command(WebsiteNorteNixClicked)); }
        }
        public ICommand LoadMemberInfoCommand
        {
            get {return _loadMemberInfoCommand ?? (_loadMemberInfoCommand = new Command(async () => await LoadMemberInfo()));}
        }
        public ICommand AddressNorteNixClickedCommand
        {get
            {
                return _addressNorteNixClickedCommand ??
                       (_addressNorteNixClickedCommand = new Command(AddressNorteNixClicked));
            }}

        public ICommand WebsiteSyratroClickedCommand
        {
            get
            {
                return _websiteSyratroClickedCommand ??
                       (_websiteSyratroClickedCommand = new Command(WebsiteMemberClicked));
            }
        }
        public ICommand AddressSyratroClickedCommand
        {
            get
            {
                return _addressSyratroClickedCommand ??
                       (_addressSyratroClickedCommand = new Command(AddressMemberClicked));
            }
        }

        public AboutViewModel(ISettingsService settingsService, IDialogService dialogService)
        {
            _settingsService = settingsService;
            _dialogService = dialogService;
            // Execute starts the async load without awaiting it, so the constructor returns at the
            // first await and About, Website and Address stay unset until the service calls
            // finish.
            LoadMemberInfoCommand.Execute(null);
        }

        private async Task LoadMemberInfo()
        {
            // A second load request while one is running, or while an address tap is being
            // handled, is dropped rather than queued.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            try
            {
                // If either service call throws, none of the three properties is assigned and the
                // warning dialog is shown instead.
                var info = await _settingsService.GetContactInfo();
                

                About = await _settingsService.GetAboutInfo() ;
                // FirstOrDefault yields null when no entry has the key, and the click handlers
                // below check for that with the null-conditional operator.
                Website = info.Model.FirstOrDefault(x => x.Key == "url");
                Address = info.Model.FirstOrDefault(x => x.Key == "address");
            }
            catch (Exception)
            {
                await _dialogService.ShowWarningDialogAsync($"{AppResources.ErrorLoadMessages} {AppResources.ErrorRetryMessage}", AppResources.OK);
            }
            finally
            {
                // Resetting in finally keeps a failure from leaving IsBusy stuck, which would
                // block every later load and address tap.
                IsBusy = false;
            }
        }

        private void AddressNorteNixClicked()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            OpenMap("Samplestraat 1 1000 Exampletown");
            IsBusy = false;
        }

        private void WebsiteNorteNixClicked()
        {
            // Unlike the address handlers, this one has no IsBusy guard and opens the fixed URI
            // even during a load.
            Device.OpenUri(new Uri("http://www.vendor.example"));
        }

        private void AddressMemberClicked()
        {
            if (IsBusy || string.IsNullOrEmpty(Address?.Value))
            {
                return;
            }
            IsBusy = true;
            OpenMap(Address.Value);
            IsBusy = false;
        }

        private void WebsiteMemberClicked()
        {
            // A stored value that is not an absolute URI opens nothing.
            if(string.IsNullOrEmpty(Website?.Value) || !Uri.TryCreate(Website.Value, UriKind.Absolute, out var uri))
                return;
            Device.OpenUri(uri);
        }

        private void OpenMap(string address)
        {
            // Each platform gets its own map URI scheme, and on any platform not listed the switch
            // matches nothing and no map opens.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // WebUtility.UrlEncode turns spaces into '+', so "a b" becomes "a+b" in the
                    // query.
                    Device.OpenUri(
                        new Uri($"http://maps.apple.com/?q={WebUtility.UrlEncode(address)}"));
                    break;
                case Device.Android:
                    Device.OpenUri(
                        new Uri($"geo:0,0?q={WebUtility.UrlEncode(address)}"));
                    break;
                case "Windows":
                case "WinPhone":
                    // EscapeDataString percent-encodes spaces instead, so "a b" becomes "a%20b".
                    Device.OpenUri(new Uri($"bingmaps:?where={Uri.EscapeDataString(address)}"));
                    break;
            }
        }
    }
}
