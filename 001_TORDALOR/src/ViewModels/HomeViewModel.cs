using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Helpers;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using DialogService = TORDALOR.Services.Interfaces.IDialogService;

namespace TORDALOR.ViewModels
{
    /// <summary>
    /// Drives the home screen: the promotions carousel and the navigation tiles.
    /// </summary>
    public class HomeViewModel : BaseViewModel
    {
        private readonly IPromotionService _promotionService;
        private readonly INavigationService _navigationService;
        private readonly DialogService _dialogService;
        private ICommand _itemSelectedCommand;
        private ICommand _loadItemsCommand;
        private ICommand _navigateToArticleCommand;

        public HomeViewModel(IPromotionService promotionService,
            INavigationService navigationService,
            DialogService dialogService)
        {
            _promotionService = promotionService;
            _navigationService = navigationService;
            _dialogService = dialogService;

            // Keeps the carousel at a 28:15 width-to-height ratio; a width of 56 gives a height of
            // 30.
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

        public ICommand ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new Command<ListView>(async listview => await ItemSelected(listview)));
        public ICommand LoadItemsCommand => _loadItemsCommand ?? (_loadItemsCommand = new Command(async () => await LoadItems()));
        public ICommand NavigateToArticleCommand => _navigateToArticleCommand ?? (_navigateToArticleCommand = new Command<Promotion>(async promotion => await NavigateToArticle(promotion)));

        private async Task NavigateToArticle(Promotion promotion)
        {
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

                // Promotions is replaced only when at least one promotion comes back; otherwise
                // the earlier list stays, or null on the first load.
                if (promotionsResult != null && promotionsResult.Model.Count > 0)
                {
                    // The carousel shows promotions in the reverse of the received order.
                    promotionsResult.Model.Reverse();

                    foreach (var promotion in promotionsResult.Model)
                    {
                        // ImageUrl arrives relative and is made absolute with the promotion's own
                        // prefix.
                        promotion.ImageUrl = $"{promotion.BaseUrlPrefix}{promotion.ImageUrl}";
                    }

                    Promotions = new ObservableCollection<Promotion>(promotionsResult.Model);
                }

                // Pricing and My Projects are shown only to logged-in users. The login state is
                // read once per load, so logging in later changes nothing until LoadItems runs
                // again.
                var isLoggedIn = UserManager.LoggedIn;

                NavigationItems = new ObservableCollection<NavigationItem>
                {
                    new NavigationItem
                    {
                        // Page holds the navigation name handed to NavigateAsync in ItemSelected.
                        Title = AppResources.Products,
                        FileName = "products.png",
                        Page = nameof(Views.ProductsPage)
                    },
                    new NavigationItem
                    {
                        Title = AppResources.PaintCalculatorTitle,
                        FileName = "paintcalculator.png",
                        Page = nameof(Views.PaintCalculator.PaintCalculatorPage)
                    },
                    new NavigationItem
                    {
                        Title = AppResources.Pricing,
                        FileName = "pricing.png",
                        Page = nameof(Views.PricingPage),
                        Visible = isLoggedIn
                    },
                    new NavigationItem
                    {
                        Title = AppResources.ToolsAndMaterials,
                        FileName = "toolsandmaterials.png",
                        Page = nameof(Views.ToolsAndMaterialsPage)
                    },
                    new NavigationItem
                    {
                        Title = AppResources.MyProjects,
                        FileName = "myproject.png",
                        Page = nameof(Views.MyProjectPage),
                        Visible = isLoggedIn
                    },
                    new NavigationItem
                    {
                        Title = AppResources.News,
                        FileName = "news.png",
                        Page = nameof(Views.NewsPage)
                    },
                    new NavigationItem
                    {
                        Title = AppResources.Actions,
                        FileName = "actions.png",
                        Page = nameof(Views.ActionsPage)
                    },
                    new NavigationItem
                    {
                        Title = AppResources.Help,
                        FileName = "help.png",
                        Page = nameof(Views.HelpPage)
                    }
                };
            }
            catch
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Resetting SelectedItem below raises selection again with null, and this check returns
        /// early for it.
        /// </summary>
        private async Task ItemSelected(ListView listView)
        {
            if (listView.SelectedItem == null)
            {
                return;
            }

            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            var selectedItem = (NavigationItem)listView.SelectedItem;
            await _navigationService.NavigateAsync(selectedItem.Page);
            // Clearing the selection lets the same tile be tapped again.
            listView.SelectedItem = null;
            IsBusy = false;
        }
    }
}
