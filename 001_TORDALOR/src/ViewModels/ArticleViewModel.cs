/*
 * Backs a single article's detail page: it receives the article through navigation, shows whether
 * it is a favourite, and offers cascading colour, content and quantity pickers for adding a chosen
 * variant to the shopping cart. Picking a colour fills the contents list from that colour's
 * sub-articles, and picking a content fills the quantities list with multiples of the order
 * quantity. The cart and favourite actions share one busy flag, so only one of them runs at a
 * time. Report alerts go out through MessagingCenter, and the safety and technical sheets open as
 * PDFs on Android or in a web page elsewhere.
 */
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Controls;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.Services;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    public class ArticleViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// Services received through the constructor and kept for the view model's lifetime.
        /// </summary>
        private readonly IAlertService _alertService;
        private readonly IDialogService _dialogService;
        private readonly IFavouriteService _favouriteService;
        private readonly IArticleDatabaseService _articleDatabaseService;
        private readonly INavigationService _navigationService;

        /// <summary>
        /// Busy flag shared by AddToShoppingCart and AddFavorite, so a second tap on either one is
        /// ignored while one runs.
        /// </summary>
        private bool _isLoading;

        private ICommand _showAnimCommand;
        private ICommand _kenmerkBladClickedCommand;
        private ICommand _addFavoriteCommand;
        private ICommand _veiligheidsbladClickedCommand;
        private ICommand _addToShoppingCartCommand;
        private ICommand _hideAnimCommand;
        private ICommand _checkFavouriteCommand;
        private ICommand _calculatePaintCommand;

        public ArticleViewModel(IAlertService alertService,
                                IDialogService dialogService,
                                IFavouriteService favouriteService,
                                IArticleDatabaseService articleDatabaseService,
                                INavigationService navigationService)
        {
            _alertService = alertService;
            _dialogService = dialogService;
            _favouriteService = favouriteService;
            _articleDatabaseService = articleDatabaseService;
            _navigationService = navigationService;

            // The collections start empty so that PrepareArticle can append to them when the page
            // is first shown.
            ArticleContents = new ObservableCollection<string>();
            ArticleQuantities = new ObservableCollection<string>();
            ArticleColors = new ObservableCollection<string>();

            // Until CheckFavourite learns otherwise, the icon shows the article as not a
            // favourite.
            FavouriteImageSource = "ic_unfavorite_big.png";
        }

        public bool IsShowPopupAnim
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string Title
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Article Article
        {
            get => GetValue<Article>();
            set => SetValue(value);
        }

        public string FavouriteImageSource
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ObservableCollection<string> ArticleContents
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public string SelectedContent
        {
            get => GetValue<string>();
            set
            {
                SetValue(value);

                // Runs after the new value is stored, because ContentChanged reads SelectedContent
                // back.
                ContentChanged();
            }
        }

        public ObservableCollection<string> ArticleQuantities
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public string SelectedQuantity
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ObservableCollection<string> ArticleColors
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public string SelectedColor
        {
            get => GetValue<string>();
            set
            {
                SetValue(value);

                // Picking a colour rebuilds the contents list and resets quantities. SelectedContent
                // is cleared, since the new colour may lack it.
                SelectedContent = null;
                // ColorChanged runs after the reset, so ContentChanged above returns early on the
                // null and does not rebuild quantities for the old colour.
                ColorChanged();
            }
        }

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so a binding
        /// always gets the same instance.
        /// </summary>
        public ICommand ShowAnimCommand => _showAnimCommand ?? (_showAnimCommand = new Command(ShowAnim));
        public ICommand HideAnimCommand => _hideAnimCommand ?? (_hideAnimCommand = new Command(HideAnim));

        public ICommand CheckFavouriteCommand => _checkFavouriteCommand ?? (_checkFavouriteCommand = new Command(async () => await CheckFavourite()));
        public ICommand AddToShoppingCartCommand => _addToShoppingCartCommand ?? (_addToShoppingCartCommand = new Command(async () => await AddToShoppingCart()));
        /// <summary>
        /// The command parameter is the favourite icon control itself, which AddFavorite fades
        /// during the toggle.
        /// </summary>
        public ICommand AddFavoriteCommand => _addFavoriteCommand ?? (_addFavoriteCommand = new Command<ColoredImage>(async (ColoredImage coloredImage) => await AddFavorite(coloredImage)));
        public ICommand KenmerkBladClickedCommand => _kenmerkBladClickedCommand ?? (_kenmerkBladClickedCommand = new Command(KenmerkBladClicked));
        public ICommand CalculatePaintCommand => _calculatePaintCommand ?? (_calculatePaintCommand = new Command(async () => await CalculatePaint()));
        public ICommand VeiligheidsbladClickedCommand => _veiligheidsbladClickedCommand ?? (_veiligheidsbladClickedCommand = new Command(VeiligheidsbladClicked));

        private async Task CalculatePaint()
        {
            var navigationParams = new NavigationParameters()
            {
                { ApplicationConstants.ArticleParameter, Article }
            };

            await _navigationService.NavigateAsync("PaintCalculatorPage", navigationParams);
        }

        /// <summary>
        /// The icon is set only for a logged-in user; otherwise it keeps its current source.
        /// </summary>
        private async Task CheckFavourite()
        {
            if(UserManager.LoggedIn)
            {
                var response = await _favouriteService.GetFavourite(Article.ArticleNumber);
                // Any returned favourite counts as the article being a favourite; a null response
                // or an empty model reads as not a favourite.
                var favourite = response?.Model?.FirstOrDefault();

                FavouriteImageSource = favourite == null ? "ic_unfavorite_big.png" : "ic_favorite_big.png";
            }
        }

        private void ContentChanged()
        {
            if (SelectedContent == null)
                return;

            double newDouble;

            // The first space-separated word of the content must be a number, as "2.5" in "2.5 L".
            // Placeholder text that fails this leaves the quantities unchanged.
            if (!double.TryParse(SelectedContent.Split(' ')[0], out newDouble))
                return;

            ArticleQuantities = new ObservableCollection<string>();
            // Offers 1 to 100 times the order quantity: with OrderQty 6 the list is "6", "12", …
            // "600".
            for (int i = 1; i <= 100; i++)
            {
                var calculate = System.Convert.ToInt16(Article.OrderQty) * i;
                ArticleQuantities.Add(calculate.ToString());
            }
        }

        private void ColorChanged()
        {
            // Groups this colour's sub-articles by content, so sizes repeated across sub-articles
            // appear once in the picker.
            var subArticles = Article.SubArticles
                                         .Where(subArticle => subArticle.Color == SelectedColor)
                                         .GroupBy(subArticle => subArticle.ContentsWithUom);
            ArticleContents = new ObservableCollection<string>();
            foreach (var content in subArticles)
            {
                ArticleContents.Add(content.Key);
            }

            // Quantities are replaced with a single prompt entry until a content is picked and
            // ContentChanged fills the real list.
            var byList = new ObservableCollection<string>();
            byList.Add(AppResources.PaintAmountError);
            ArticleQuantities = byList;
        }

        /// <summary>
        /// Appends to the current collections rather than replacing them, so a caller that wants a
        /// fresh state first assigns new empty collections, as AddToShoppingCart does.
        /// </summary>
        private void PrepareArticle()
        {
            if (Article.SubArticles == null)
                return;

            var subArticles = Article.SubArticles
                                     .GroupBy(x => x.Color);

            foreach (var subArticle in subArticles)
            {
                ArticleColors.Add(subArticle.Key);
            }

            // Contents and quantities each get a single prompt entry until a colour is picked.
            ArticleContents.Add(AppResources.PaintColorError);
            ArticleQuantities.Add(AppResources.PaintColorError);
        }

        private async Task AddToShoppingCart()
        {
            if (_isLoading == true)
                return;

            _isLoading = true;

            try
            {
                // Validation fails while any picker still holds a prompt entry or nothing at all.
                if (!CheckField())
                {
                    await _dialogService.ShowErrorDialogAsync(AppResources.AddToShoppingCartError);
                    return;
                }

                // Picks the sub-article that matches both the chosen colour and the chosen
                // content; the first match wins.
                var selectedSubArticle = Article.SubArticles.Where(subArticle => subArticle.Color == SelectedColor &&
                                                                                 subArticle.ContentsWithUom == SelectedContent)
                                                            .FirstOrDefault();

                var updatingArticle = Article;
                updatingArticle.Type = 0;
                // The quantity string comes from ArticleQuantities; Convert.ToInt16 throws if it
                // is not a whole number in range, which lands in the catch below.
                updatingArticle.Quantity = System.Convert.ToInt16(SelectedQuantity);
                updatingArticle.Color = selectedSubArticle.Color;
                updatingArticle.Contents = selectedSubArticle.Contents;
                updatingArticle.SubArticleEan = selectedSubArticle.Ean;
                updatingArticle.SubArticleNumber = selectedSubArticle.ArticleNumber;

                updatingArticle.DealerPrice = selectedSubArticle.DealerPrice;
                updatingArticle.WholesalePrice = selectedSubArticle.WholesalePrice;

                // A result of 1 counts as success; any other value shows the error alert.
                var databaseResult = await _articleDatabaseService.SaveArticle(updatingArticle, true);

                MessagingCenter.Send<View>(databaseResult == 1 ? _alertService.GenerateAlertBox(AppResources.AddArticleMessage, false)
                                                               : _alertService.GenerateAlertBox(AppResources.AddArticleErrorMessage, true), ApplicationConstants.OpenAlertMessage);
                HideAnim();

                // New empty collections, then PrepareArticle, return the pickers to their initial
                // prompt state for another addition.
                ArticleColors = new ObservableCollection<string>();
                ArticleContents = new ObservableCollection<string>();
                ArticleQuantities = new ObservableCollection<string>();

                PrepareArticle();
            }
            catch (Exception)
            {
                // Any failure, including a missing matching sub-article, shows the same error
                // alert as an unsuccessful save.
                MessagingCenter.Send<View>(_alertService.GenerateAlertBox(AppResources.AddArticleErrorMessage, true), ApplicationConstants.OpenAlertMessage);
            }
            finally
            {
                _isLoading = false;
            }
        }

        /// <summary>
        /// True only when the content's first word parses as a number, the quantity parses as a
        /// number and a colour is chosen.
        /// </summary>
        private bool CheckField()
        {
            double newDouble;
            var isDouble = SelectedContent != null && double.TryParse(SelectedContent.Split(' ')[0], out newDouble);

            double weight;
            var isNumeric = double.TryParse(SelectedQuantity, out weight);

            var isSelectedColor = !string.IsNullOrEmpty(SelectedColor);

            return isDouble && isNumeric && isSelectedColor;
        }

        private async Task AddFavorite(ColoredImage obj)
        {
            if (_isLoading)
                return;

            _isLoading = true;

            try
            {
                // The current state is read again from the service rather than taken from the
                // icon, so the toggle acts on the server's state.
                var response = await _favouriteService.GetFavourite(Article.ArticleNumber);
                var favourite = response?.Model?.FirstOrDefault();



                // Is currently favourite
                HttpResponseMessage result;
                // A stored favourite is deleted by its id; otherwise a new favourite is posted
                // from the article's fields.
                if (favourite != null)
                {
                    result = await _favouriteService.DeleteFavourite(favourite.Id);
                }
                else
                {
                    result = await _favouriteService.PostFavourite(new FavouritePost
                    {
                        Gtin = System.Convert.ToInt64(Article.Ean),
                        ArtNr = Article.ArticleNumber,
                        ArtId = Article.ArticleNumber,
                        Description = Article.Description,
                        Name = Article.Name,
                    });
                }
                // A refused change leaves the icon as it is and shows the error below.
                result.EnsureSuccessStatusCode();

                // Fixes the control at its current size so that swapping the image source does not
                // resize it during the fade.
                obj.HeightRequest = obj.Height;
                obj.WidthRequest = obj.Width;

                // Fades out over 250 ms, shows the icon of the new state, then fades back in over
                // 250 ms.
                await obj.FadeTo(0, 250);
                // The new icon is chosen from the state before the toggle: no favourite before
                // means one exists now.
                FavouriteImageSource = favourite == null ? "ic_favorite_big.png" : "ic_unfavorite_big.png";
                await obj.FadeTo(1, 250);
            }
            catch (Exception)
            {
                // Any failure, including a non-success status, shows the generic error dialog, and
                // the icon is left as it was.
                await _dialogService.ShowErrorDialogAsync(AppResources.ErrorMessage);
            }
            finally
            {
                _isLoading = false;
            }
        }

        private void ShowAnim()
        {
            // Toggles the popup, so the same command both opens and closes it.
            IsShowPopupAnim = !IsShowPopupAnim;
        }

        /// <summary>
        /// Always closes the popup; used after adding to the cart.
        /// </summary>
        private void HideAnim()
        {
            IsShowPopupAnim = false;
        }

        /// <summary>
        /// On Android the safety sheet file opens in the platform PDF viewer obtained from
        /// DependencyService; on other platforms it opens on the web page, which receives its URI,
        /// the article and a file label.
        /// </summary>
        private void VeiligheidsbladClicked()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                var pdfViewer = DependencyService.Get<IPdfViewer>();

                pdfViewer.OpenFile(Article.Veiligheid);
            }
            else
            {
                var navigationParams = new NavigationParameters()
                {
                    { ApplicationConstants.UriParameter, Article.Veiligheid },
                    { ApplicationConstants.ArticleParameter, Article},
                    { ApplicationConstants.FileParameter, "Veiligheidsblad" }
                };

                _navigationService.NavigateAsync("WebPage", navigationParams);
            }
        }

        /// <summary>
        /// Same flow as VeiligheidsbladClicked, but for the technical sheet under a different file
        /// label.
        /// </summary>
        private void KenmerkBladClicked()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                var pdfViewer = DependencyService.Get<IPdfViewer>();

                pdfViewer.OpenFile(Article.Technisch);
            }
            else
            {
                var navigationParams = new NavigationParameters()
                {
                    { ApplicationConstants.UriParameter, Article.Technisch },
                    { ApplicationConstants.ArticleParameter, Article },
                    { ApplicationConstants.FileParameter, "Kenmerkblad" }
                };

                _navigationService.NavigateAsync("WebPage", navigationParams);
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {

        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            // Navigation without an article leaves the page as it was.
            if (!parameters.ContainsKey(ApplicationConstants.ArticleParameter))
                return;

            Article = (Article)parameters[ApplicationConstants.ArticleParameter];
            // IsVisible is true only for a logged-in user and a buyable article.
            IsVisible = UserManager.LoggedIn && Article.Buyable;
            Title = Article.Name;

            // The favourite check starts asynchronously, and PrepareArticle runs without waiting
            // for it.
            CheckFavouriteCommand.Execute(null);

            PrepareArticle();
        }
    }
}
