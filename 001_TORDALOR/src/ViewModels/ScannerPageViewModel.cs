/*
 * Drives the barcode scanner page. Appearing and disappearing turn scanning on and off, and a
 * separate command toggles the torch. Each decoded result triggers an article lookup by EAN. A
 * match opens the first found article on ArticlePage; no match or a failed lookup shows an error
 * dialog. IsBusy and _scanAlreadyHappened decide whether a new result is acted on.
 */
using System;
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
using ZXing;

namespace TORDALOR.ViewModels
{
    public class ScannerPageViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly ISearchService _searchService;
        private readonly INavigationService _navigationService;
        #region Fields

        /// <summary>
        /// Set when an article page is queued and cleared only by Appearing, so lookups resume once
        /// this page is shown again.
        /// </summary>
        private bool _scanAlreadyHappened;

        #endregion

        #region Properties

        /// <summary>
        /// Set by the scanner view; Scan reads its Text as the EAN. A null Result throws inside
        /// Scan's try and shows the generic error.
        /// </summary>
        public Result Result
        {
            get => GetValue<Result>();
            set => SetValue(value);
        }

        public bool Scanning
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsTorchOn
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        #endregion

        public ScannerPageViewModel(
            IDialogService dialogService, ISearchService searchService, INavigationService navigationService)
        {
            _dialogService = dialogService;
            _searchService = searchService;
            _navigationService = navigationService;
        }

        #region Commands

        private ICommand _scanCommand;
        public ICommand ScanCommand => _scanCommand ?? (_scanCommand = new Command(async () => await Scan()));


        private ICommand _appearingCommand;
        public ICommand AppearingCommand => _appearingCommand ?? (_appearingCommand = new Command(Appearing));

        private ICommand _disappearingCommand;
        public ICommand DisappearingCommand => _disappearingCommand ?? (_disappearingCommand = new Command(Disappearing));

        private ICommand _flashCommand;
        public ICommand FlashCommand => _flashCommand ?? (_flashCommand = new Command(Flash));

        #endregion

        #region Private Methods

        private void Flash()
        {
            IsTorchOn = !IsTorchOn;
        }

        private void Appearing()
        {
            // Resetting the flag here lets a user who came back from an article scan the next
            // product.
            Scanning = true;
            _scanAlreadyHappened = false;
        }

        private void Disappearing()
        {
            Scanning = false;
        }

        private async Task Scan()
        {
            // The scanner can report codes repeatedly, and further results are dropped while one
            // lookup runs and once an article is opened, until the page shows again.
            if (IsBusy || _scanAlreadyHappened)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var result = await _searchService.GetArticleByEan(Result.Text);
                // An empty Model list means no article matches the EAN; when several match, only
                // the first is opened.
                if (result.Model.Count == 0)
                {
                    await _dialogService.ShowErrorDialogAsync(AppResources.ProductNotFound, AppResources.ProductNotFoundSubtitle);
                    return;
                }

                NavigationParameters p = new NavigationParameters();
                p.Add("Details", true);
                p.Add(ApplicationConstants.ArticleParameter, result.Model[0]);

                // Navigation is queued on the UI thread and this method does not wait for it, so
                // IsBusy may be cleared before the page is pushed; _scanAlreadyHappened is set first.
                _scanAlreadyHappened = true;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _navigationService.NavigateAsync("ArticlePage", p);

                });
            }
            catch (System.Exception)
            {
                // A failed lookup leaves _scanAlreadyHappened false, so the next reported code is
                // tried again.
                await _dialogService.ShowErrorDialogAsync(AppResources.ErrorMessage);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}
