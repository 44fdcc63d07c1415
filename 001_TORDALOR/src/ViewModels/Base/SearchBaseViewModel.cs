/*
 * Runs the article search behind the search control by sending the current text and Refinements to
 * GetFilterResults and replacing SearchResult with the answer. The filter page receives the text
 * and the Refinements instance; its reply is matched back to that instance by reference through
 * _filterRefinements before a new search runs. A tapped tag drops one refinement and searches
 * again, and a picked result goes through OpenArticle. IsBusy, ShowComponent and SearchResult are
 * the state the view binds to.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Models.Queries;
using TORDALOR.ViewModels.Filter;
using TORDALOR.Views;
using Xamarin.Forms;

namespace TORDALOR.ViewModels.Base
{
    /// <summary>
    /// Backs the Search control: IsVisible shows it, every change of the search text or of the
    /// refinements searches again, and a picked result opens its article.
    /// </summary>
    public class SearchBaseViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly ISearchService _searchService;

        /// <summary>
        /// The collection handed to the filter page; its "Refinements" messages carry it back, so
        /// messages of filter pages opened by other view models are ignored.
        /// </summary>
        private ObservableCollection<Refinement> _filterRefinements;

        /// <summary>
        /// Each command is created on first read and reused afterwards, so every binding gets the
        /// same instance.
        /// </summary>
        private ICommand _searchCommand;
        private ICommand _showSearchCommand;
        private ICommand _openFilterCommand;
        private ICommand _deleteFilterCommand;
        private ICommand _itemSelectedCommand;

        /// <summary>
        /// The subscription is made once per instance and fires for messages from any filter page,
        /// which is why the handler checks the sender's collection.
        /// </summary>
        public SearchBaseViewModel(INavigationService navigationService, ISearchService searchService)
        {
            _navigationService = navigationService;
            _searchService = searchService;

            // Starts empty rather than null, so the first search and the filter page both get a
            // collection.
            Refinements = new ObservableCollection<Refinement>();

            MessagingCenter.Subscribe<FilterRefinementViewModel, ObservableCollection<Refinement>>(this, ApplicationConstants.RefinementsMessage, async (sender, refinements) =>
            {
                // A reference check: a collection with equal contents that another view model sent
                // still fails it.
                if (refinements != _filterRefinements)
                    return;

                // A new collection, because the refinement strip only redraws on a new one.
                Refinements = new ObservableCollection<Refinement>(refinements);
                await Search();
            });
        }

        public string CurrentSearchString
        {
            get => GetValue<string>();
            set
            {
                // Returns early when a binding writes back the same text; SetValue alone would
                // skip the change event but the search would still run.
                if (value == CurrentSearchString)
                    return;

                SetValue(value);
                // Each accepted change of text starts a search straight away.
                SearchCommand.Execute(null);
            }
        }

        public ObservableCollection<Refinement> Refinements
        {
            get => GetValue<ObservableCollection<Refinement>>();
            set => SetValue(value);
        }

        public ObservableCollection<Article> SearchResult
        {
            get => GetValue<ObservableCollection<Article>>();
            set => SetValue(value);
        }

        /// <summary>
        /// True when the last search found articles; otherwise the "no articles" label shows.
        /// </summary>
        public bool ShowComponent
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        private ICommand SearchCommand => _searchCommand ?? (_searchCommand = new Command(async () => await Search()));

        public ICommand ShowSearchCommand => _showSearchCommand ?? (_showSearchCommand = new Command(ShowSearch));
        public ICommand OpenFilterCommand => _openFilterCommand ?? (_openFilterCommand = new Command(async () => await OpenFilter()));
        public ICommand DeleteFilterCommand => _deleteFilterCommand ?? (_deleteFilterCommand = new Command<View>(async view => await DeleteFilter(view)));
        public ICommand ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new Command<ListView>(async listView => await ItemSelected(listView)));

        /// <summary>
        /// Toggles the control; the message goes out only when it opens, not when it closes.
        /// </summary>
        private void ShowSearch()
        {
            IsVisible = !IsVisible;

            if (IsVisible)
            {
                MessagingCenter.Send(this, ApplicationConstants.ShowSearchMessage);
            }
        }

        private async Task Search()
        {
            // Failures, including a null result or a null Model, are caught: ShowComponent turns
            // false while SearchResult keeps the previous list.
            IsBusy = true;

            try
            {
                var result = await _searchService.GetFilterResults(CurrentSearchString, Refinements);
                // A new collection each time, so SetValue always sees a different reference and
                // raises the change.
                SearchResult = new ObservableCollection<Article>(result.Model);
                ShowComponent = SearchResult.Count > 0;
            }
            catch (Exception)
            {
                ShowComponent = false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task OpenFilter()
        {
            // Remembers the exact instance handed over, the only one the message handler accepts
            // back.
            _filterRefinements = Refinements;

            var navigationParams = new NavigationParameters
            {
                { ApplicationConstants.CurrentSearchStringParameter, CurrentSearchString },
                { ApplicationConstants.RefinementsParameter, Refinements }
            };

            await _navigationService.NavigateAsync(nameof(FilterPage), navigationParams);
        }

        /// <summary>
        /// The tapped tag carries its Refinement as BindingContext.
        /// </summary>
        private async Task DeleteFilter(View view)
        {
            var refinement = (Refinement)view.BindingContext;
            // Removes the refinement by reference into a new collection, so the strip redraws;
            // _filterRefinements still points at the old one until OpenFilter runs again.
            Refinements = new ObservableCollection<Refinement>(Refinements.Where(x => x != refinement));
            await Search();
        }

        private async Task ItemSelected(ListView listView)
        {
            // Does nothing when the command fires with no selection, such as after the selection
            // has been cleared.
            if (listView.SelectedItem != null)
                await OpenArticle(listView, ((Article)listView.SelectedItem).ArticleNumber, _searchService, _navigationService);
        }
    }
}
