/*
 * Feeds a shop map with pins and three category switches. On construction it loads all shops into
 * Shops for display and keeps a separate copy in _shops. Each switch command stores its state and
 * rebuilds Shops from _shops, keeping only shops whose Category contains every category that is
 * switched on. With no switch on, the map gets an empty collection rather than the full list.
 * Tapping a pin opens ShopDetailPage with the shop bound to that pin.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Controls;
using TORDALOR.DataServices;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Models.Base;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace TORDALOR.ViewModels
{
    public class ShopLocatorViewModel : BaseViewModel
    {
        #region Fields

        private readonly IShopService _shopService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Starts as an empty collection, so filtering before the load finishes yields no shops
        /// instead of failing on null.
        /// </summary>
        private ObservableCollection<Shop> _shops = new ObservableCollection<Shop>();
        private bool _schilderToggled;
        private bool _stukadoorToggled;
        private bool _finessToggled;
        /// <summary>
        /// Working list for one filtering pass. Null means no category has been applied yet.
        /// HandleSwitchChanged resets it, so the full copy LoadViewModel stores here is replaced on
        /// the first switch change.
        /// </summary>
        private List<Shop> _queryShops;

        #endregion

        #region Properties

        public ObservableCollection<Shop> Shops
        {
            get => GetValue<ObservableCollection<Shop>>();
            set => SetValue(value);
        }

        #endregion

        #region Constructors

        public ShopLocatorViewModel(
            IShopService shopService, IDialogService dialogService, INavigationService navigationService)
        {
            _shopService = shopService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _schilderToggled = false;
            _stukadoorToggled = false;
            _finessToggled = false;
            // Starts the load without waiting for it; the pins appear when LoadViewModel assigns
            // Shops.
            LoadViewModelCommand.Execute(null);
        }

        #endregion

        #region Commands

        private ICommand _loadViewModelCommand;

        public ICommand LoadViewModelCommand => _loadViewModelCommand ?? (_loadViewModelCommand = new Command(async () => await LoadViewModel()));

        private ICommand _schilderToggledCommand;
        public ICommand SchilderToggledCommand => _schilderToggledCommand ?? (_schilderToggledCommand = new Command(SchilderToggled));

        private ICommand _navigateToShopCommand;
        public ICommand NavigateToShopCommand => _navigateToShopCommand ?? (_navigateToShopCommand = new Command<object>(NavigateToShop));

        private void NavigateToShop(object obj)
        {
            // Only a map Pin is handled; its BindingContext is passed on as the shop, and any
            // other parameter is ignored.
            var pin = obj as Pin;

            if (pin == null)
            {
                return;
            }

            NavigationParameters p = new NavigationParameters { { ApplicationConstants.ShopParameter, pin.BindingContext } };
            // Not awaited: the command returns before navigation completes.
            _navigationService.NavigateAsync("ShopDetailPage", p, false);
        }

        private void SchilderToggled(object obj)
        {
            var switchInstance = obj as MySwitch;
            // Any parameter that is not a MySwitch counts as switched off.
            _schilderToggled = switchInstance != null && switchInstance.IsToggled;
            HandleSwitchChanged();
        }

        /// <summary>
        /// Filters run in the fixed order Stukadoor, Schilder, Finess, whichever switch changed.
        /// Each step only narrows the previous result, so the order does not change the outcome.
        /// </summary>
        private void HandleSwitchChanged()
        {
            _queryShops = null;
            if (_stukadoorToggled)
            {
                FillShopCollection(ApplicationConstants.StukadoorDataName);
            }

            if (_schilderToggled)
            {
                FillShopCollection(ApplicationConstants.SchilderDataName);
            }

            if (_finessToggled)
            {
                FillShopCollection(ApplicationConstants.FinessDataName);
            }

            // When no switch is on, _queryShops is still null and the map receives an empty
            // collection.
            Shops = new ObservableCollection<Shop>(_queryShops ?? new List<Shop>());
        }

        /// <summary>
        /// The first category switched on fills _queryShops from the full list, and each later one
        /// keeps only the shops that also match it. Example: with Stukadoor and Schilder on, the
        /// result is shops whose Category contains both.
        /// </summary>
        private void FillShopCollection(string categoryName)
        {
            if (_queryShops != null)
            {
                // removeList holds the shops already selected that also match categoryName, and
                // _queryShops is rebuilt from it.
                List<Shop> removeList =
                    new List<Shop>(_queryShops.Where(x => x.Category.Contains(categoryName)));
                _queryShops = new List<Shop>();
                foreach (var removeShop in removeList)
                {
                    _queryShops.Add(removeShop);
                }
            }

            else
            {
                // Reads _shops, which holds no shops until LoadViewModel has finished.
                _queryShops = new List<Shop>();
                foreach (var shop in _shops.Where(x => x.Category.Contains(categoryName)))
                {
                    _queryShops.Add(shop);
                }
            }
        }

        private ICommand _stukadoorToggledCommand;
        public ICommand StukadoorToggledCommand => _stukadoorToggledCommand ?? (_stukadoorToggledCommand = new Command(StukadoorToggled));

        private void StukadoorToggled(object obj)
        {
            var switchInstance = obj as MySwitch;

            _stukadoorToggled = switchInstance != null && switchInstance.IsToggled;
            HandleSwitchChanged();
        }

        private ICommand _finessToggledCommand;
        public ICommand FinessToggledCommand => _finessToggledCommand ?? (_finessToggledCommand = new Command(FinessToggled));

        private void FinessToggled(object obj)
        {
            var switchInstance = obj as MySwitch;
            _finessToggled = switchInstance != null && switchInstance.IsToggled;
            HandleSwitchChanged();
        }

        #endregion

        #region Private Methods

        private async Task LoadViewModel()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            // ShowLoading comes before the try, so both the success path and the catch call
            // HideLoading.
            UserDialogs.Instance.ShowLoading(AppResources.Loading);

            try
            {
                var result = await _shopService.GetShops();
                Shops = new ObservableCollection<Shop>(result.Model);
                // _shops is its own collection, separate from Shops, so later filtering can
                // replace Shops without shrinking the source it filters from.
                _shops = new ObservableCollection<Shop>(Shops);
                _queryShops = new List<Shop>(_shops);
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                // On failure Shops, _shops and _queryShops keep their previous values, which are
                // empty or null on the first load.
                await _dialogService.ShowWarningDialogAsync($"{AppResources.ErrorLoadMessages} {AppResources.ErrorRetryMessage}", AppResources.OK);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}
