/*
 * Shows the paints for one category, or one given article, and works out how many containers of
 * the chosen colour cover the surface passed in. OnNavigatedTo reads the total surface and then
 * either an article or a category, and runs LoadPaintCommand, which fills Articles. Selecting a
 * paint through PaintSelectedCommand opens the popup and fills ArticleColors. Setting
 * SelectedColor then recomputes RequiredAmount and the private list of container sizes and counts,
 * and AddToShoppingCartCommand saves one entry per size from that list to the local article
 * database. The popup is driven by IsShowPopupAnim, and the outcome of saving is reported by
 * sending an alert view through MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Enums;
using TORDALOR.Helpers;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace TORDALOR.ViewModels.PaintCalculator
{
    public class SelectPaintViewModel : BaseViewModel, INavigationAware
    {
        private readonly IArticleService _articleService;
        private readonly IDialogService _dialogService;
        private readonly IArticleDatabaseService _articleDatabaseService;
        private readonly IAlertService _alertService;
        private ICommand _loadPaintCommand;
        private ICommand _paintSelectedCommand;
        private ICommand _hideAnimCommand;
        /// <summary>
        /// Set from the category parameter; LoadPaint uses it to fetch articles when no single
        /// article was passed.
        /// </summary>
        private Category _selectedCategory;
        /// <summary>
        /// Set from the article parameter; when present, LoadPaint shows only this article and
        /// skips the fetch.
        /// </summary>
        private Article _article;
        /// <summary>
        /// Container size as text, paired with the number of containers of that size; rebuilt by
        /// ColorChanged and read by AddToShoppingCart.
        /// </summary>
        private List<KeyValuePair<string, int>> _requiredAmounts;
        private ICommand _addToShoppingCartCommand;

        public SelectPaintViewModel(IArticleService articleService, IDialogService dialogService,
            IArticleDatabaseService articleDatabaseService, IAlertService alertService)
        {
            _articleService = articleService;
            _dialogService = dialogService;
            _articleDatabaseService = articleDatabaseService;
            _alertService = alertService;
            // IsVisible is true only when running on iOS.
            IsVisible = Device.OS == TargetPlatform.iOS;
        }

        public ObservableCollection<Article> Articles
        {
            get { return GetValue<ObservableCollection<Article>>(); }
            set { SetValue(value); }
        }

        public double TotalSurface
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        public bool IsShowPopupAnim
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool ButtonVisible
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public Article SelectedArticle
        {
            get { return GetValue<Article>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<string> ArticleColors
        {
            get { return GetValue<ObservableCollection<string>>(); }
            set { SetValue(value); }
        }

        public string SelectedColor
        {
            get { return GetValue<string>(); }
            set
            {
                SetValue(value);
                // Every assignment recomputes the amounts, including assigning the same colour
                // again.
                ColorChanged();
            }
        }

        /// <summary>
        /// Declared async void because it is called from the property setter; anything thrown
        /// inside the try is caught and shown as an error dialog.
        /// </summary>
        private async void ColorChanged()
        {
            try
            {
                if (string.IsNullOrEmpty(SelectedColor))
                {
                    return;
                }
                // The efficiency text is taken from the first sub-article with the selected
                // colour. No match gives null, which then fails to parse below.
                var efficienciesPerM2 =
                    SelectedArticle.SubArticles.FirstOrDefault(x => x.Color == SelectedColor)?.Efficiency;
                var efficiencyPerM2 = 0.0;
                // A colour without a usable efficiency leaves no amounts, so adding it to the cart
                // fails instead of saving the previous colour's.
                RequiredAmount = string.Empty;
                _requiredAmounts = null;
                // Parsing uses the invariant culture, so a dot is the decimal separator whatever
                // the device culture. If parsing fails, RequiredAmount stays empty and
                // _requiredAmounts stays null.
                if (double.TryParse(efficienciesPerM2, NumberStyles.Any, CultureInfo.InvariantCulture,
                    out efficiencyPerM2))
                {
                    // Total quantity needed, in the same unit as the container contents. For
                    // example, an efficiency of 0.1 times a surface of 52 gives 5.2.
                    var totalEfficiency = efficiencyPerM2 * TotalSurface;

                    // Sub-articles of this colour are grouped by container size, largest first, so
                    // each group key is one distinct size.
                    var referenceContents = SelectedArticle.SubArticles.Where(x => x.Color == SelectedColor)
                        .OrderByDescending(x => x.DoubleContents)
                        .GroupBy(x => x.DoubleContents);
                    var referenceCollection = referenceContents as IList<IGrouping<double, SubArticle>> ??
                                              referenceContents.ToList();
                    _requiredAmounts = new List<KeyValuePair<string, int>>();
                    // Greedy split: every size but the smallest takes as many whole containers as
                    // fit into what is left, and the smallest size is rounded up so the remainder
                    // is covered. With 5.2 and sizes 5, 2.5 and 1, size 5 takes 1 and leaves about
                    // 0.2, size 2.5 takes 0, and size 1 takes ceil(0.2) = 1, giving 1 x 5 and 1 x
                    // 1.
                    for (var i = 0; i < referenceCollection.Count(); i++)
                    {
                        int units;
                        if (i == referenceCollection.Count() - 1)
                        {
                            units = (int)Math.Ceiling(totalEfficiency /
                                                      referenceCollection.ElementAt(i).Key);
                        }
                        else
                        {
                            units = (int)(totalEfficiency / referenceCollection.ElementAt(i).Key);
                        }
                        totalEfficiency -= units * referenceCollection.ElementAt(i).Key;
                        // Sizes that end up with zero containers are left out of both the text and
                        // the list; if the larger sizes already cover the total exactly, the
                        // smallest size gets zero too.
                        if (units > 0)
                        {
                            // Each size adds one line: the count, the size, the article's content
                            // unit and the "needed" label.
                            RequiredAmount +=
                                $"{units} x {referenceCollection.ElementAt(i).Key.ToStringWithDecimals()} {SelectedArticle.ContentUom} {AppResources.SelectPaintNeeded}{Environment.NewLine}";
                            _requiredAmounts.Add(new KeyValuePair<string, int>(
                                referenceCollection.ElementAt(i).Key.ToStringWithDecimals(), units));
                        }
                    }
                }
            }
            catch (Exception)
            {
                await _dialogService.ShowErrorDialogAsync(AppResources.ErrorMessage);
            }
        }

        public string RequiredAmount
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public ICommand LoadPaintCommand =>
            _loadPaintCommand ?? (_loadPaintCommand = new Command(async () => await LoadPaint()));

        public ICommand PaintSelectedCommand =>
            _paintSelectedCommand ?? (_paintSelectedCommand = new Command<Article>(PaintSelected));

        public ICommand HideAnimCommand => _hideAnimCommand ?? (_hideAnimCommand = new Command(HideAnim));

        public ICommand AddToShoppingCartCommand =>
            _addToShoppingCartCommand ?? (_addToShoppingCartCommand = new Command(async () => await AddToShoppingCart()));

        /// <summary>
        /// Saves the selected paint once per container size worked out by ColorChanged, then
        /// reports the result through an alert.
        /// </summary>
        private async Task AddToShoppingCart()
        {
            try
            {
                // Without a colour no amounts have been computed, so an error dialog asks for one
                // and nothing is saved.
                if (string.IsNullOrEmpty(SelectedColor))
                {
                    await _dialogService.ShowErrorDialogAsync(AppResources.SelectPaintError);
                    return;
                }
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Before each save, artikel's colour, contents and quantity are overwritten
                    // with the current entry's values.
                    foreach (var requiredamount in _requiredAmounts)
                    {
                        var artikel = SelectedArticle;
                        artikel.Color = SelectedColor;
                        artikel.Contents = requiredamount.Key;
                        artikel.Quantity = requiredamount.Value;
                        // A save result of 0 is treated as failure. The thrown exception stops the
                        // remaining saves and leads to the error alert below; entries saved before
                        // it are not undone here.
                        if (await _articleDatabaseService.SaveArticle(artikel, true) == 0)
                        {
                            throw new Exception();
                        }
                    }
                }
                // The alert view is built here and sent to subscribers of OpenAlertMessage; the
                // popup is closed only after every save succeeded.
                MessagingCenter.Send<View>(_alertService.GenerateAlertBox(AppResources.AddArticleMessage, false), ApplicationConstants.OpenAlertMessage);
                HideAnim();
            }
            catch (Exception)
            {
                // Any failure ends in the error alert, and the popup stays open.
                MessagingCenter.Send<View>(_alertService.GenerateAlertBox(AppResources.AddArticleErrorMessage, true), ApplicationConstants.OpenAlertMessage);
            }
        }

        private void ShowAnim()
        {
            // Toggles the popup; PaintSelected calls this only while the popup is hidden, so there
            // it always opens it.
            IsShowPopupAnim = !IsShowPopupAnim;
        }

        private void HideAnim()
        {
            IsShowPopupAnim = false;
        }

        private void PaintSelected(Article article)
        {
            // The popup is opened before the null check, so a call without an article still shows
            // it.
            if (!IsShowPopupAnim)
            {
                ShowAnim();
            }
            if (article == null)
            {
                return;
            }
            SelectedArticle = article;
            RequiredAmount = string.Empty;
            // The add-to-cart button is offered only to a logged-in user and only for an article
            // marked buyable.
            ButtonVisible = UserManager.LoggedIn && SelectedArticle.Buyable;
            // Without sub-articles there are no colours to offer, so ArticleColors is left as it
            // was.
            if (SelectedArticle.SubArticles == null)
            {
                return;
            }
            ArticleColors = new ObservableCollection<string>();
            // Grouping by colour lists each colour once, in the order it first appears among the
            // sub-articles.
            foreach (var group in
                SelectedArticle.SubArticles.GroupBy(
                    x => x.Color))
            {
                ArticleColors.Add(group.Key);
            }
        }

        async Task LoadPaint()
        {
            // With no article passed, the selected category's articles are fetched and only those
            // of the covering type are kept. A failed fetch leaves Articles unchanged and shows no
            // message.
            if (_article == null)
            {
                UserDialogs.Instance.ShowLoading("Loading...");
                var articleresponse = await _articleService.GetArticles(_selectedCategory.Id);
                UserDialogs.Instance.HideLoading();
                if (articleresponse.Success)
                {
                    Articles = new ObservableCollection<Article>(
                        articleresponse.Data.Where(x => x.ArticleType == (int)ArticleTypes.Covering));
                }
            }
            else
            {
                // A single passed-in article is shown alone and selected at once, which opens the
                // popup with its colours.
                Title = _article.Name;
                Articles = new ObservableCollection<Article> { _article };
                PaintSelected(_article);
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            if (parameters.ContainsKey(ApplicationConstants.TotalSurfaceParameter))
            {
                // The surface is read first, so it is already in place before any loading or
                // colour choice uses it.
                TotalSurface = (double)parameters[ApplicationConstants.TotalSurfaceParameter];
            }
            // An article parameter takes precedence over a category; with neither one, nothing is
            // loaded.
            if (parameters.ContainsKey(ApplicationConstants.ArticleParameter))
            {
                _article = (Article)parameters[ApplicationConstants.ArticleParameter];
                LoadPaintCommand.Execute(null);
            }
            else if (parameters.ContainsKey(ApplicationConstants.CategoryParameter))
            {
                _selectedCategory = (Category)parameters[ApplicationConstants.CategoryParameter];
                LoadPaintCommand.Execute(null);
            }
        }
    }
}
