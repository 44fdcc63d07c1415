using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Models.Queries;
using TORDALOR.ViewModels.Base;
using TORDALOR.Views.Filter;
using Xamarin.Forms;

namespace TORDALOR.ViewModels.Filter
{
    /// <summary>
    /// Shows the facets of the articles found so far. Picking a value adds it as a refinement and
    /// narrows the facets. Opened from the search, every change goes back to it as a "Refinements"
    /// message; opened from a filter category, ShowResultCommand lists the articles.
    /// </summary>
    public class FilterRefinementViewModel : BaseViewModel, INavigationAware
    {
        private readonly ISearchService _searchService;
        private readonly INavigationService _navigationService;
        private string _searchString;

        /// <summary>
        /// The search's own collection, set only when the search opened this page.
        /// </summary>
        private ObservableCollection<Refinement> _searchRefinements;

        private ICommand _filterSelectedCommand;
        private ICommand _deleteFilterCommand;
        private ICommand _showResultCommand;

        public FilterRefinementViewModel(ISearchService searchService, INavigationService navigationService)
        {
            _searchService = searchService;
            _navigationService = navigationService;
            Refinements = new ObservableCollection<Refinement>();
        }

        public ObservableCollection<Refinement> Refinements
        {
            get => GetValue<ObservableCollection<Refinement>>();
            set => SetValue(value);
        }

        public ObservableCollection<PropertyGroup> GroupedProperties
        {
            get => GetValue<ObservableCollection<PropertyGroup>>();
            set => SetValue(value);
        }

        public ICommand FilterSelectedCommand => _filterSelectedCommand ?? (_filterSelectedCommand = new Command<ListView>(async listView => await FilterSelected(listView)));
        public ICommand DeleteFilterCommand => _deleteFilterCommand ?? (_deleteFilterCommand = new Command<View>(async view => await DeleteFilter(view)));
        public ICommand ShowResultCommand => _showResultCommand ?? (_showResultCommand = new Command(async () => await ShowResult()));

        private async Task FilterSelected(ListView listView)
        {
            if (listView.SelectedItem == null)
                return;

            var value = (PropertyValue)listView.SelectedItem;
            var group = GroupedProperties.First(x => x.Contains(value));
            listView.SelectedItem = null;

            // One value per property: a new pick replaces the earlier one.
            var refinements = Refinements.Where(x => x.Name != group.Id).ToList();
            refinements.Add(new Refinement { Name = group.Id, Values = new List<string> { value.Val } });

            await RefinementsChanged(refinements);
        }

        /// <summary>
        /// The tapped tag carries its Refinement as BindingContext.
        /// </summary>
        private async Task DeleteFilter(View view)
        {
            var refinement = (Refinement)view.BindingContext;
            await RefinementsChanged(Refinements.Where(x => x != refinement).ToList());
        }

        private async Task RefinementsChanged(List<Refinement> refinements)
        {
            // A new collection, because the refinement strip only redraws on a new one.
            Refinements = new ObservableCollection<Refinement>(refinements);

            if (_searchRefinements != null)
            {
                _searchRefinements.Clear();
                foreach (var refinement in refinements)
                {
                    _searchRefinements.Add(refinement);
                }

                MessagingCenter.Send(this, ApplicationConstants.RefinementsMessage, _searchRefinements);
            }

            await LoadProperties();
        }

        private async Task LoadProperties()
        {
            IsBusy = true;

            try
            {
                var result = await _searchService.GetFilter(_searchString, Refinements, UserManager.SelectedArticleGroup);
                GroupedProperties = new ObservableCollection<PropertyGroup>(result.Model.Select(x => new PropertyGroup(x)));
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ShowResult()
        {
            var navigationParams = new NavigationParameters
            {
                { ApplicationConstants.CurrentSearchStringParameter, _searchString },
                { ApplicationConstants.RefinementsParameter, Refinements }
            };

            await _navigationService.NavigateAsync(nameof(FilterResultPage), navigationParams);
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// Coming back from the results brings no parameters; the page then stays as it was.
        /// </summary>
        public void OnNavigatedTo(NavigationParameters parameters)
        {
            if (parameters.ContainsKey(ApplicationConstants.CategoryParameter))
            {
                Title = ((Category)parameters[ApplicationConstants.CategoryParameter]).Name;
            }
            else if (parameters.ContainsKey(ApplicationConstants.RefinementsParameter))
            {
                _searchString = (string)parameters[ApplicationConstants.CurrentSearchStringParameter];
                _searchRefinements = (ObservableCollection<Refinement>)parameters[ApplicationConstants.RefinementsParameter];
                Refinements = new ObservableCollection<Refinement>(_searchRefinements);
            }
            else
            {
                return;
            }

            LoadProperties();
        }
    }

    /// <summary>
    /// One facet as a list group: the property name as its header and its values as rows.
    /// </summary>
    public class PropertyGroup : List<PropertyValue>
    {
        public PropertyGroup(Property property) : base(property.Values)
        {
            Id = property.Id;
        }

        public string Id { get; }
    }
}
