/*
 * Lists articles for browsing, optionally within a category passed in on navigation, and opens an
 * article's detail page when a row is selected. Arriving on the page sets the title from the
 * category when one is given and then always runs LoadItemsCommand. A selection is guarded by
 * IsBusy, passed to the article page under ApplicationConstants.ArticleParameter, and then cleared
 * from the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Prism.Mvvm;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Models;
using TORDALOR.Managers;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Services.Interfaces;
using TORDALOR.Models.Base;
using TORDALOR.ViewModels.Base;
using TORDALOR.DataServices;

namespace TORDALOR.ViewModels
{
    public partial class BrowsingArticlesViewModel : SearchBaseViewModel, INavigationAware
    {
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;  
        private readonly IArticleService _articleService;

        private ICommand _loadItemsCommand;
        private ICommand _articleSelectedCommand;

        
        #region Constructors
        /// <summary>
        /// The navigation and search services are also handed to SearchBaseViewModel.
        /// </summary>
        public BrowsingArticlesViewModel(IDialogService dialogService, INavigationService navigationService, IArticleService articleService, ISearchService searchService) : base(navigationService, searchService)
        {
            _dialogService = dialogService;
            _navigationService = navigationService;
            _articleService = articleService;

            Articles = new ObservableCollection<Models.Article>();
        }
        #endregion
        #region Properties
        public ObservableCollection<Models.Article> Articles
        {
            get => GetValue<ObservableCollection<Models.Article>>();
            set => SetValue(value);
        }
        public Category SelectedCategory
        {
            get => GetValue<Category>();
            set => SetValue(value);
        }
        public string Title
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        #endregion
        /// <summary>
        /// The command is created on first use and cached; it calls LoadItems.
        /// </summary>
        public ICommand LoadItemsCommand => _loadItemsCommand ?? (_loadItemsCommand = new Command(async () => await LoadItems()));
        public ICommand ArticleSelectedCommand => _articleSelectedCommand ?? (_articleSelectedCommand = new Command<ListView>(async (listview) => await ArticleSelected(listview)));

        /// <summary>
        /// A selection with no item returns at once, and IsBusy ignores further taps while one
        /// navigation is in progress.
        /// </summary>
        private async Task ArticleSelected(ListView listView)
        {
            if (listView.SelectedItem == null)
                return;

            if (IsBusy == true)
                return;

            IsBusy = true;

            var selectedArticle = (Models.Article)listView.SelectedItem;

            var navigationParams = new NavigationParameters()
            {
                { ApplicationConstants.ArticleParameter, selectedArticle }
            };

            // The selected article is handed over under ApplicationConstants.ArticleParameter, the
            // key ArticleViewModel.OnNavigatedTo reads.
            await _navigationService.NavigateAsync("ArticlePage", navigationParams);

            // Clearing the selection after navigation lets the same row be tapped again later.
            listView.SelectedItem = null;
            IsBusy = false;
        }
        public void OnNavigatedFrom(NavigationParameters parameters)
        {  

        }
        public void OnNavigatedTo(NavigationParameters parameters)
        {
            // The category parameter is optional; without it SelectedCategory and Title keep their
            // earlier values.
            if (parameters.ContainsKey(ApplicationConstants.CategoryParameter))
            {
                SelectedCategory = (Category)parameters[ApplicationConstants.CategoryParameter];
                Title = SelectedCategory.Name;
            }

            // Items load on every arrival, whether or not a category was passed.
            LoadItemsCommand.Execute(null);            
        }
    }
}
