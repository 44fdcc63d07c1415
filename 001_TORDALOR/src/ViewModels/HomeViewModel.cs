/*
 * Backs the home screen: it fetches promotions for a carousel, builds the fixed list of navigation
 * panes, and routes taps on either one to other pages through Prism navigation. The constructor
 * fires the load command without awaiting it, so loading starts as soon as the view model exists
 * and finishes later. Loading and pane selection both use the inherited IsBusy flag, so a pane tap
 * is ignored while a load runs, and a load is ignored while a tap is being handled. A promotion
 * tap first resolves the promotion's GTIN to an article, then opens the article page with it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Helpers;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using TORDALOR.Services.Interfaces;

namespace TORDALOR.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        private readonly IPromotionService _promotionService;
        private readonly ISearchService _searchService;
        private readonly INavigationService _navigationService;
        private readonly IDialogService _dialogService;
        private ICommand _itemSelectedCommand;
        private ICommand _loadItemsCommand;
        private ICommand _navigateToArticleCommand;

        public HomeViewModel(IPromotionService promotionService,
            ISearchService searchService,
            INavigationService navigationService,
            IDialogService dialogService)
        {
            _promotionService = promotionService;
            _searchService = searchService;
            _navigationService = navigationService;
            _dialogService = dialogService;

            // The height is 15/28 of the device width, which keeps the carousel at a fixed aspect;
            // for example, a width of 560 gives 20 * 15 = 300.
            CarouselHeight = (DeviceManager.DeviceWidth / 28) * 15;

            //Load items for NavigationPanes
            LoadItemsCommand.Execute(null);
        }

        public ObservableCollection<NavigationItem> NavigationItems
        {
            get => GetValue<ObservableCollection<NavigationItem>>();
            set => SetValue(value);
        }

        public bool Refreshing
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public double CarouselHeight
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public ObservableCollection<Promotion> Promotions
        {
            get => GetValue<ObservableCollection<Promotion>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so bindings
        /// always get the same instance.
        /// </summary>
        public ICommand ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new Command<ListView>(async listview => await ItemSelected(listview)));
        public ICommand LoadItemsCommand => _loadItemsCommand ?? (_loadItemsCommand = new Command(async () => await LoadItems()));
        public ICommand NavigateToArticleCommand => _navigateToArticleCommand ?? (_navigateToArticleCommand = new Command<Promotion>(async promotion => await NavigateToArticle(promotion)));

        /// <summary>
        /// Looks the article up by the promotion's GTIN and opens the article page with the first
        /// match; when nothing matches, the tap does nothing.
        /// </summary>
        private async Task NavigateToArticle(Promotion promotion)
        {
            var result = await _searchService.GetArticleByEan(promotion.ArticleGtin);
            var article = result.Model.FirstOrDefault();

            if (article != null)
            {
                await _navigationService.NavigateAsync(nameof(Views.ArticlePage), new NavigationParameters { { ApplicationConstants.ArticleParameter, article } });
            }
        }

        private async Task LoadItems()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var promotionsResult = await _promotionService.GetPromotions();

                // Promotions is replaced only when the service returns at least one item, so an
                // empty result keeps whatever was shown before.
                if (promotionsResult != null && promotionsResult.Model.Count > 0)
                {
                    // Reverse works in place on the returned list, so the carousel shows the items
                    // in the opposite of the service's order.
                    promotionsResult.Model.Reverse();

                    foreach (var promotion in promotionsResult.Model)
                    {
                        // The prefix and the path are joined directly, with no separator added
                        // between them.
                        promotion.ImageUrl = $"{promotion.BaseUrlPrefix}{promotion.ImageUrl}";
                    }

                    Promotions = new ObservableCollection<Promotion>(promotionsResult.Model);
                }

                // The panes are built inside the try after the promotion call, so when that call
                // throws they are not set on this load.
                NavigationItems = new ObservableCollection<NavigationItem>
                {
                    new NavigationItem
                    {
                        Title = AppResources.Products,
                        FileName = "products.png",
                        Page = nameof(Views.BrowsingCategoryPage)
                    },
                    new NavigationItem
                    {
                        Title = AppResources.PaintCalculatorTitle,
                        FileName = "paintcalculator.png",
                        Page = nameof(Views.PaintCalculator.PaintCalculatorPage)
                    }
                };
            }
            catch
            {
                // Any failure in the block ends in this single warning; no retry is started here.
                await _dialogService.ShowWarningDialogAsync($"{AppResources.ErrorLoadMessages} {AppResources.ErrorRetryMessage}", AppResources.OK);
            }
            finally
            {
                // Both flags are reset on every outcome, so a pull-to-refresh spinner stops and
                // the next load or tap is accepted.
                Refreshing = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Opens the page named by the selected pane, then clears the selection so the same pane
        /// can be tapped again.
        /// </summary>
        private async Task ItemSelected(ListView listView)
        {
            if (listView.SelectedItem == null)
            {
                return;
            }

            // The busy check stops a second tap from pushing a page twice while a navigation or a
            // load is running.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            var selectedItem = (NavigationItem)listView.SelectedItem;
            await _navigationService.NavigateAsync(selectedItem.Page);
            listView.SelectedItem = null;
            IsBusy = false;
        }
    }
}
