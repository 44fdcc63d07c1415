/*
 * Shows the list of categories for filtering and opens the refinement page for the one the user
 * picks. OnNavigatedTo takes an optional category from the navigation parameters to build the page
 * title, then runs LoadViewModelCommand. That command fetches the categories behind a loading
 * indicator and either replaces Categories or shows a warning. CategorySelected works on the
 * ListView passed as the command parameter: it records the chosen category's AppId on UserManager,
 * navigates with the category as a parameter and then clears the selection, using IsBusy to block
 * overlapping taps.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using TORDALOR.Views.Filter;
using Xamarin.Forms;

namespace TORDALOR.ViewModels.Filter
{
    public class FilterCategoryViewModel : BaseViewModel, INavigationAware
    {
        private readonly ICategoryService _categoryService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;

        private ICommand _loadViewModelCommand;
        private ICommand _categorySelectedCommand;

        public FilterCategoryViewModel(ICategoryService categoryService, IDialogService dialogService,
            INavigationService navigationService)
        {
            _categoryService = categoryService;
            _dialogService = dialogService;
            _navigationService = navigationService;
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

        public ICommand LoadViewModelCommand =>
            _loadViewModelCommand ?? (_loadViewModelCommand = new Command(async () => await LoadViewModel()));

        /// <summary>
        /// The command parameter is the ListView itself rather than its selected item, so the
        /// handler can both read and reset SelectedItem.
        /// </summary>
        public ICommand CategorySelectedCommand =>
            _categorySelectedCommand ??
            (_categorySelectedCommand = new Command<ListView>(async listView => await CategorySelected(listView)));

        private async Task CategorySelected(ListView listView)
        {
            if (listView.SelectedItem == null)
            {
                return;
            }
            // IsBusy stays true while a previous selection is still navigating, so a second tap is
            // ignored instead of opening the refinement page twice.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            var category = (Category)listView.SelectedItem;
            // The category's AppId is stored on UserManager before navigating, so it is already
            // set when the refinement page appears.
            UserManager.SetSelectedArticleGroup(category.AppId);
            var navparams = new NavigationParameters {{ApplicationConstants.CategoryParameter, category}};
            await _navigationService.NavigateAsync(nameof(FilterRefinementPage), navparams);
            // Clearing the selection lets the user tap the same category again after coming back.
            listView.SelectedItem = null;
            // IsBusy is released only after the navigation has been awaited.
            IsBusy = false;
        }

        private async Task LoadViewModel()
        {
            UserDialogs.Instance.ShowLoading(AppResources.LoadingLabel);
            var categoryresponse = await _categoryService.GetCategories();
            UserDialogs.Instance.HideLoading();
            if (categoryresponse.Success)
            {
                // Replaces the whole collection rather than its items, so the bound list picks up
                // the new set through the property change.
                Categories = new ObservableCollection<Category>(categoryresponse.Data);
            }
            else
            {
                // On failure Categories keeps whatever it held before, and only a warning
                // combining the load-error and retry messages is shown.
                await
                    _dialogService.ShowWarningDialogAsync(
                        $"{AppResources.ErrorLoadMessages} {AppResources.ErrorRetryMessage}", AppResources.OK);
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            if (parameters.ContainsKey(ApplicationConstants.CategoryParameter))
            {
                SelectedCategory = (Category)parameters[ApplicationConstants.CategoryParameter];
                // For example, a category named "Wood" gives the FilterTitle resource followed by
                // a space and "Wood".
                Title = $"{AppResources.FilterTitle} {SelectedCategory.Name}";
            }
            // Loading runs on every arrival at the page, whether or not a category was passed.
            LoadViewModelCommand.Execute(null);
        }
    }
}
