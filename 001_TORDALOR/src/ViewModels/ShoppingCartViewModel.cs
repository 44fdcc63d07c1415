/*
 * Backs the shopping cart: it reads the cart lines stored in the local database, refreshes them
 * against the search service, shows them sorted by name with a total, and submits the cart as an
 * order. LoadShoppingCart is the shared refresh path and also runs after a line is deleted; it
 * writes ShoppingCartArticles, ShoppingCartTotal and the inherited IsVisible flag. Continue builds
 * the order only from ShoppingCartArticles and ShoppingCartTotal, so it relies on a completed
 * load. A confirmed, successful order clears the local cart and replaces the app's main page.
 * Selecting a line reloads the full article by its number and opens the article page.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using TORDALOR.Services.Interfaces;

namespace TORDALOR.ViewModels
{
    public class ShoppingCartViewModel : BaseViewModel
    {
        private readonly ISearchService _searchService;
        private readonly IArticleDatabaseService _articleDatabaseService;
        private readonly INavigationService _navigationService;
        private readonly IDialogService _dialogService;
        private readonly IShoppingCartService _shoppingCartService;
        private ICommand _loadShoppingCartCommand;
        private ICommand _articleSelectedCommand;
        private ICommand _deleteArticleCommand;
        private ICommand _continueCommand;

        public ShoppingCartViewModel(ISearchService searchService,
            IArticleDatabaseService articleDatabaseService,
            INavigationService navigationService,
            IDialogService dialogService,
            IShoppingCartService shoppingCartService)
        {
            _searchService = searchService;
            _articleDatabaseService = articleDatabaseService;
            _navigationService = navigationService;
            _dialogService = dialogService;
            _shoppingCartService = shoppingCartService;
        }

        public bool Refreshing
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public double ShoppingCartTotal
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public ObservableCollection<Article> ShoppingCartArticles
        {
            get => GetValue<ObservableCollection<Article>>();
            set => SetValue(value);
        }

        public ICommand LoadShoppingCartCommand => _loadShoppingCartCommand ?? (_loadShoppingCartCommand = new Command(async () => await LoadShoppingCart()));

        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new Command(async () => await Continue()));

        public ICommand ArticleSelectedCommand => _articleSelectedCommand ?? (_articleSelectedCommand = new Command<ListView>(async listView => await ArticleSelected(listView)));

        public ICommand DeleteArticleCommand => _deleteArticleCommand ?? (_deleteArticleCommand = new Command<ViewCell>(async viewCell => await DeleteArticle(viewCell)));

        /// <summary>
        /// Deletes the bound line from the database and reloads the cart; any failure, including a
        /// cell not bound to an Article, is swallowed.
        /// </summary>
        private async Task DeleteArticle(ViewCell viewCell)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var article = (Article)viewCell.BindingContext;
                await _articleDatabaseService.DeleteArticle(article);
                // IsBusy is cleared before the reload because LoadShoppingCart returns at once
                // while the flag is set; without this, the deleted line would stay on screen.
                IsBusy = false;
                await LoadShoppingCart();
            }
            catch (Exception)
            {
                //ignore
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Fetches the current article by its number, so the article page gets search data rather
        /// than the stored cart copy; any failure shows a general error and stays on the cart.
        /// </summary>
        private async Task ArticleSelected(ListView listView)
        {
            if (listView.SelectedItem == null)
            {
                return;
            }

            var shopArticle = (Article)listView.SelectedItem;

            try
            {
                // The loading overlay is disposed at the end of the using block, also when the
                // lookup or the navigation throws.
                using (UserDialogs.Instance.Loading(Resx.AppResources.Loading))
                {
                    var result = await _searchService.GetArticleByArticleNumber(shopArticle.ArticleNumber);
                    var parameters = new NavigationParameters { { ApplicationConstants.ArticleParameter, result.Model.FirstOrDefault() } };
                    await _navigationService.NavigateAsync(nameof(Views.ArticlePage), parameters, useModalNavigation: false);
                }
            }
            catch (Exception)
            {
                await _dialogService.ShowErrorDialogAsync(Resx.AppResources.ErrorMessage);
            }

            // The selection is cleared on success and failure alike, so the same line can be
            // picked again.
            listView.SelectedItem = null;
        }

        private async Task LoadShoppingCart()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                // The cart lines come from the local database; the lookups below only adjust these
                // in-memory copies.
                var shoppingCartArticles = await App.Database.GetArticles(0);

                //Get all parentArticleNumbers from the shoppingCartArticles
                var parentArticleNumbers = shoppingCartArticles.Select(x => x.ParentArticleNumber).Distinct();

                // One search call is made per distinct parent number; for example, three lines
                // under two parents lead to two calls.
                foreach (var parentArticleNumber in parentArticleNumbers)
                {
                    var articles = await _searchService.GetArticlesByParentArticleNumber(parentArticleNumber);

                    // Every cart line is checked against each parent's results, but Find matches
                    // only the lines whose number is in those results, so the other lines pass
                    // through unchanged in that pass.
                    foreach (var shoppingCartArticle in shoppingCartArticles)
                    {
                        var article = articles.Model.Find(x => x.ArticleNumber == shoppingCartArticle.ArticleNumber);
                        // Only inactive matches are copied over, so inactive lines show the name,
                        // images and state from the search; active lines keep their stored data.
                        if (article != null && article?.IsActive == false)
                        {
                            //Set properties for articles that are not active
                            shoppingCartArticle.Name = article.Name;
                            shoppingCartArticle.IsActive = article.IsActive;
                            shoppingCartArticle.Images = article.Images;
                        }

                        //Check if the quantity of the article is not higher then the maximum packaging unit
                        var maxPackagingUnit = Convert.ToInt32(shoppingCartArticle.MaxPackagingUnit);
                        // MaxPackagingUnit is converted with Convert.ToInt32; a limit of 5 with a
                        // quantity of 8 clamps the line to 5 and shows one dialog, and later
                        // passes for other parents see the clamped quantity and stay quiet.
                        if (maxPackagingUnit < shoppingCartArticle.Quantity)
                        {
                            //Set quantity to MaxPackaginUnit
                            shoppingCartArticle.Quantity = maxPackagingUnit;

                            //Error message
                            var error = string.Format(Resx.AppResources.ArticleQuantityError, shoppingCartArticle.Name);
                            // Each dialog is awaited, so the load pauses on every over-limit line
                            // until the user dismisses the message.
                            await _dialogService.ShowDialogAsync(error, Resx.AppResources.ErrorTitle);
                        }
                    }
                }

                // The lines are ordered by name, and the total is the sum of each line's
                // TotalPrice.
                ShoppingCartArticles = new ObservableCollection<Article>(shoppingCartArticles.OrderBy(x => x.Name));

                //Calculate shoppingcart total
                ShoppingCartTotal = ShoppingCartArticles.Sum(x => x.TotalPrice);
            }
            catch (Exception)
            {
                // Any failure, including a single lookup, shows an empty list rather than a partly
                // refreshed one, with a total of zero.
                ShoppingCartArticles = new ObservableCollection<Article>();
                ShoppingCartTotal = 0;
            }
            finally
            {
                // Reset here, so a pull-to-refresh spinner stops on every outcome.
                Refreshing = false;
                IsBusy = false;
            }

            // Set after the try, so it reflects either the loaded list or the empty list from a
            // failure; an early return while busy leaves it unchanged.
            IsVisible = ShoppingCartArticles.Count > 0;
        }

        private async Task Continue()
        {
            // A zero total, as after an empty or failed load, ends here without any dialog.
            if (Math.Abs(ShoppingCartTotal) < 0.001)
            {
                return;
            }

            var config = new ConfirmConfig
            {
                Message = Resx.AppResources.ShoppingCartConfirmMessage,
                Title = Resx.AppResources.Confirm,
                CancelText = Resx.AppResources.Cancel,
                OkText = Resx.AppResources.OK
            };

            var result = await UserDialogs.Instance.ConfirmAsync(config);

            if (!result)
            {
                return;
            }

            // Each shown line becomes one order line; the price string is parsed after a comma is
            // swapped for a dot, so "12,50" becomes 12.5 under the invariant culture.
            var shoppingCartArticles = ShoppingCartArticles.Select(shoppingCartArticle => new ShoppingCartArticle
            {
                Amount = shoppingCartArticle.Quantity.ToString(),
                Gtin = shoppingCartArticle.SubArticleEan,
                ArticleName = shoppingCartArticle.Name,
                GrossPrice =
                    Convert.ToDouble(shoppingCartArticle.Price.Replace(",", "."), CultureInfo.InvariantCulture),
                LineAmount = shoppingCartArticle.TotalPrice.ToString()
            }).ToList();

            // Only AmountDue carries a value; every other total is sent as zero.
            var shoppingCartTotal = new ShoppingCartTotals
            {
                Allowance = 0,
                AmountDue = ShoppingCartTotal,
                Discount = 0,
                Vat = 0,
                VatExclusive = 0,
                VatInclusive = 0
            };

            // Each submission gets a new GUID as its transaction id and the current culture's long
            // date as its reference.
            var postShoppingCart = new PostShoppingCart
            {
                CreationDate = DateTimeOffset.Now,
                ProviderKey = string.Empty,
                UserName = UserManager.CurrentUser.Username,
                BankId = string.Empty,
                PaymentTerms = "Account",
                PaymentMethodKey = string.Empty,
                TransactionId = Convert.ToString(Guid.NewGuid()),
                DeviceOS = Device.RuntimePlatform,
                Reference = DateTime.Now.ToString("D"),
                DeliveryAddress = new ProcessAddress(),
                ShoppingCartArticles = shoppingCartArticles,
                ShoppingCartTotals = shoppingCartTotal
            };

            try
            {
                string postResult;

                // The overlay covers only the post call and closes before any result dialog
                // appears.
                using (UserDialogs.Instance.Loading(Resx.AppResources.Loading))
                {
                    postResult = await _shoppingCartService.PostShoppingCart(postShoppingCart);
                }

                // Success is read from the value in the second '&'-separated part, so
                // "a=1&status=success" passes; a reply without that part or its '=' throws and
                // ends in the general catch with the cart error.
                if (!string.IsNullOrEmpty(postResult) && postResult.Split('&')[1].Split('=')[1] == "success")
                {
                    // The local cart is emptied only after a successful reply, so a failed post
                    // keeps all lines for another try.
                    await App.Database.DeleteAllArticles();
                    await _dialogService.ShowDialogAsync(Resx.AppResources.ShoppingCartSucces, Resx.AppResources.SuccesTitle);

                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        // Replacing the main page with the platform's root page discards the
                        // current navigation stack, so the user starts again from the root.
                        Application.Current.MainPage = new Controls.MyNavigationPage(new Views.iOS.RootPageiOS());
                    }
                    else
                    {
                        Application.Current.MainPage = new Views.Android.RootPageAndroid();
                    }
                }
                else
                {
                    await _dialogService.ShowErrorDialogAsync(Resx.AppResources.ShoppingCartError);
                }
            }
            catch (Exception ex) when (ex is System.Net.WebException || ex is System.Net.Http.HttpRequestException)
            {
                // Network-level failures get a communication message, kept apart from the cart
                // error shown for anything else.
                await _dialogService.ShowErrorDialogAsync(Resx.AppResources.CommunicationError);
            }
            catch (Exception)
            {
                await _dialogService.ShowErrorDialogAsync(Resx.AppResources.ShoppingCartError);
            }
        }
    }
}
