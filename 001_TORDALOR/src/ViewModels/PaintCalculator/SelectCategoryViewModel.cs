/*
 * Lets the paint calculator user narrow down to a paint category one level at a time, then passes
 * the chosen category and the surface on to the paint selection page. The constructor starts
 * loading the top-level categories at once. OnNavigatedTo only stores the total surface, which is
 * forwarded unchanged on every navigation to SelectPaintPage. Picking a depth-1 category replaces
 * the list in place with its subcategories. Any other category, or a depth-1 category whose
 * subcategory fetch fails or comes back empty, leads to SelectPaintPage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Helpers;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using TORDALOR.Views.PaintCalculator;
using Xamarin.Forms;

namespace TORDALOR.ViewModels.PaintCalculator
{
    public class SelectCategoryViewModel : SearchBaseViewModel, INavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly ICategoryService _categoryService;
        private readonly ISearchService _searchService;
        private readonly IDialogService _dialogService;

        private ICommand _loadItemsCommand;
        private ICommand _categorySelectedCommand;
        /// <summary>
        /// Surface received in OnNavigatedTo; it stays 0 until a value arrives and is passed on as
        /// the total surface parameter.
        /// </summary>
        private double _totalSurface;

        public SelectCategoryViewModel(ISearchService searchService, ICategoryService categoryService,
            IDialogService dialogService, INavigationService navigationService) : base(navigationService, searchService)
        {
            _navigationService = navigationService;
            _searchService = searchService;
            _categoryService = categoryService;
            _dialogService = dialogService;
            // Starts with an empty collection so that LoadItems, started on the next line, can
            // call Clear on it.
            Categories = new ObservableCollection<Category>();
            // Loading starts during construction, before OnNavigatedTo has run.
            LoadItemsCommand.Execute(null);
        }

        public ObservableCollection<Category> Categories
        {
            get { return GetValue<ObservableCollection<Category>>(); }
            set { SetValue(value); }
        }

        public Category SelectedCategory
        {
            get { return GetValue<Category>(); }
            set { SetValue(value); }
        }

        public string Title
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public ICommand LoadItemsCommand =>
            _loadItemsCommand ?? (_loadItemsCommand = new Command(async () => await LoadItems()));

        public ICommand CategorySelectedCommand =>
            _categorySelectedCommand ?? (_categorySelectedCommand = new Command<ListView>(async listview =>
                await CategorySelected(listview)));

        private async Task CategorySelected(ListView listview)
        {
            if (listview.SelectedItem == null)
            {
                return;
            }
            var category = (Category)listview.SelectedItem;
            // Only depth-1 categories are expanded; any other depth is treated as a leaf and goes
            // straight to paint selection.
            if (category.Depth == 1)
            {
                await LoadSubCategories(category);
            }
            else
            {
                var navparams = new NavigationParameters {{ApplicationConstants.CategoryParameter, category}, {ApplicationConstants.TotalSurfaceParameter, _totalSurface}};
                await _navigationService.NavigateAsync(nameof(SelectPaintPage), navparams);
            }
            // Resetting the selection lets the same row be picked again later.
            listview.SelectedItem = null;
        }

        async Task LoadItems()
        {
            // Clear empties the shown list while the request is pending. On success the collection
            // is replaced; on failure it stays empty and the service's own message is shown.
            Categories.Clear();
            var response = await _categoryService.GetCategories();
            if (response.Success)
            {
                Title = AppResources.PaintSelectPaintCategory;
                Categories = new ObservableCollection<Category>(response.Data);
            }
            else
            {
                await _dialogService.ShowWarningDialogAsync(response.Message);
            }
        }

        /// <summary>
        /// Fetches the children of the given category by its Id behind a loading indicator.
        /// </summary>
        private async Task LoadSubCategories(Category category)
        {
            UserDialogs.Instance.ShowLoading(AppResources.LoadingLabel);
            var response = await _categoryService.GetCategories(category.Id);
            UserDialogs.Instance.HideLoading();
            // An empty result is handled the same as a failed call: both treat the category as a
            // leaf and open SelectPaintPage, so no error is shown here.
            if (response.Success && response.Data.Count != 0)
            {
                // The existing collection is cleared and refilled instead of replaced, and the
                // title switches to the parent category's name.
                Categories.Clear();
                Title = category.Name;
                Categories.AddRange(response.Data);
            }
            else
            {
                var navparams = new NavigationParameters {{ApplicationConstants.CategoryParameter, category}, {ApplicationConstants.TotalSurfaceParameter, _totalSurface}};
                await _navigationService.NavigateAsync(nameof(SelectPaintPage), navparams);
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            if (parameters.ContainsKey(ApplicationConstants.TotalSurfaceParameter))
            {
                // The cast expects the parameter to hold a double; the value is only stored here
                // and read when navigating to SelectPaintPage.
                _totalSurface = (double)parameters[ApplicationConstants.TotalSurfaceParameter];
            }
        }
    }
}
