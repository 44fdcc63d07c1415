/*
 * Runs one filtered search from the search string and refinements passed in at navigation and
 * shows the articles as a new collection. ShowError is set both for an empty result and for a
 * failed request, so the page shows the same notice either way. A picked article is opened through
 * OpenArticle with its ArticleNumber.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Models.Queries;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels.Filter
{
    /// <summary>
    /// Lists the articles that match the refinements passed in; a picked one opens its article.
    /// </summary>
    public class FilterResultViewModel : BaseViewModel, INavigationAware
    {
        private readonly ISearchService _searchService;
        private readonly INavigationService _navigationService;
        private ICommand _itemSelectedCommand;

        public FilterResultViewModel(ISearchService searchService, INavigationService navigationService)
        {
            _searchService = searchService;
            _navigationService = navigationService;
        }

        public ObservableCollection<Article> SearchResult
        {
            get => GetValue<ObservableCollection<Article>>();
            set => SetValue(value);
        }

        public bool ShowError
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public ICommand ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new Command<ListView>(async listView => await ItemSelected(listView)));

        private async Task LoadResults(string searchString, ObservableCollection<Refinement> refinements)
        {
            IsBusy = true;

            try
            {
                var result = await _searchService.GetFilterResults(searchString, refinements);
                SearchResult = new ObservableCollection<Article>(result.Model);
                ShowError = SearchResult.Count == 0;
            }
            catch (Exception)
            {
                // SearchResult is not reset here, so it keeps whatever it held before the failed
                // request.
                ShowError = true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ItemSelected(ListView listView)
        {
            if (listView.SelectedItem != null)
                await OpenArticle(listView, ((Article)listView.SelectedItem).ArticleNumber, _searchService, _navigationService);
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// Coming back from an article brings no parameters and keeps the list.
        /// </summary>
        public void OnNavigatedTo(NavigationParameters parameters)
        {
            // Only the refinements key decides whether to load; the search string is then read
            // under its own key.
            if (!parameters.ContainsKey(ApplicationConstants.RefinementsParameter))
                return;

            // LoadResults is not awaited, because OnNavigatedTo is synchronous; it returns while
            // the search is still running, and IsBusy shows the progress.
            LoadResults((string)parameters[ApplicationConstants.CurrentSearchStringParameter],
                        (ObservableCollection<Refinement>)parameters[ApplicationConstants.RefinementsParameter]);
        }
    }
}
