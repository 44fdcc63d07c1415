/*
 * Backs the shop list. It starts loading all shops when constructed and opens the detail page for
 * a tapped shop. LoadViewModel fills Shops from the shop service and shows a warning on failure.
 * ItemSelected passes the chosen shop to ShopDetailPage under the shop parameter key, then clears
 * the selection. Both share IsBusy, so a tap during loading is ignored.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    public class ShopListViewModel : BaseViewModel
    {
        private readonly IShopService _shopService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        public ShopListViewModel(
            IShopService shopService, IDialogService dialogService, INavigationService navigationService)
        {
            _shopService = shopService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            // The command starts the load and returns at once, so Shops stays null until GetShops
            // completes.
            LoadViewModelCommand.Execute(null);
        }

        #region Properties

        public ObservableCollection<Shop> Shops
        {
            get => GetValue<ObservableCollection<Shop>>();
            set => SetValue(value);
        }

        #endregion

        #region Commands

        private ICommand _loadViewModelCommand;

        public ICommand LoadViewModelCommand => _loadViewModelCommand ?? (_loadViewModelCommand = new Command(async () => await LoadViewModel()));

        private ICommand _itemSelectedCommand;
        /// <summary>
        /// Takes the ListView itself so the handler can read SelectedItem and reset it afterwards.
        /// </summary>
        public ICommand ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new Command<ListView>(async (listView) => await ItemSelected(listView)));


        private async Task ItemSelected(ListView listView)
        {
            // A null selection, such as the one produced by the reset below, is ignored.
            if (listView?.SelectedItem == null)
            {
                return;
            }

            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            var selectedShop = listView.SelectedItem as Shop;
            NavigationParameters p = new NavigationParameters { { ApplicationConstants.ShopParameter, selectedShop } };
            // The selection is cleared only after navigation has completed, so the same shop can
            // be tapped again after coming back.
            await _navigationService.NavigateAsync("ShopDetailPage", p, false);
            listView.SelectedItem = null;
            IsBusy = false;

        }


        /// <summary>
        /// On failure Shops keeps its previous value, which is null on the first load, and the
        /// error is shown.
        /// </summary>
        private async Task LoadViewModel()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var result = await _shopService.GetShops();
                var models = result.Model;

                // A null Model makes the ObservableCollection constructor throw, which lands in
                // the catch and shows the warning.
                Shops = new ObservableCollection<Shop>(models);
            }
            catch (Exception)
            {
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
