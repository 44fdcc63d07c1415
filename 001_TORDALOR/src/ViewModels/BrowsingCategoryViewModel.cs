/*
 * Drives the category list: construction loads the top categories, and picking one either swaps
 * the list for its subcategories in place, retitling the page, or navigates to
 * BrowsingArticlesPage with the category. The category's AppId is stored through UserManager
 * before that choice is made. IsBusy drops picks while a pick is being handled or the initial load
 * is running.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using TORDALOR.Views;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    /// <summary>
    /// Lists the product categories. A depth-1 category shows its subcategories on this same page;
    /// any other category, or one without subcategories, opens its articles.
    /// </summary>
    public class BrowsingCategoryViewModel : BaseViewModel
    {
        private readonly ICategoryService _categoryService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;

        private ICommand _loadItemsCommand;
        private ICommand _itemSelectedCommand;

        public BrowsingCategoryViewModel(ICategoryService categoryService, IDialogService dialogService,
            INavigationService navigationService)
        {
            _categoryService = categoryService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            Title = AppResources.Products;
            // Execute returns at the first await, so the constructor finishes before the
            // categories arrive and Categories stays null until then.
            LoadItemsCommand.Execute(null);
        }

        public ObservableCollection<Category> Categories
        {
            get => GetValue<ObservableCollection<Category>>();
            set => SetValue(value);
        }

        public ICommand LoadItemsCommand => _loadItemsCommand ?? (_loadItemsCommand = new Command(async () => await LoadItems()));
        public ICommand ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new Command<ListView>(async listView => await ItemSelected(listView)));

        private async Task LoadItems()
        {
            IsBusy = true;
            var response = await _categoryService.GetCategories();
            // IsBusy is cleared before any warning shows, so picks are accepted while the dialog
            // is open.
            IsBusy = false;

            if (response.Success)
            {
                Categories = new ObservableCollection<Category>(response.Data);
            }
            else
            {
                await _dialogService.ShowWarningDialogAsync(response.Message);
            }
        }

        private async Task ItemSelected(ListView listView)
        {
            // Picks while busy are dropped, as is the null selection that follows clearing the
            // list below.
            if (listView.SelectedItem == null || IsBusy)
                return;

            IsBusy = true;
            var category = (Category)listView.SelectedItem;

            // The search on the articles page is scoped to the group of the chosen category.
            UserManager.SetSelectedArticleGroup(category.AppId);

            // Only depth-1 categories are asked for children; any other depth leaves response null
            // and goes straight to navigation.
            var response = category.Depth == 1 ? await _categoryService.GetCategories(category.Id) : null;

            // A failed request is not reported; like an empty one, it opens the articles page.
            if (response != null && response.Success && response.Data.Count != 0)
            {
                // The title follows the level now shown, e.g. the top category's name over its
                // subcategories.
                Title = category.Name;
                Categories = new ObservableCollection<Category>(response.Data);
            }
            else
            {
                var navigationParams = new NavigationParameters { { ApplicationConstants.CategoryParameter, category } };
                await _navigationService.NavigateAsync(nameof(BrowsingArticlesPage), navigationParams);
            }

            // Cleared after navigation has been awaited, so the same category can be picked again
            // on return.
            listView.SelectedItem = null;
            IsBusy = false;
        }
    }
}
