/*
 * Loads the articles of SelectedCategory from the article service into Articles, or shows the
 * service's message as a warning when the request fails.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using TORDALOR.Models;

namespace TORDALOR.ViewModels
{
    public partial class BrowsingArticlesViewModel
    {
        /// <summary>
        /// Fills Articles with the articles of the selected category.
        /// </summary>
        private async Task LoadItems()
        {
            // A call made while busy returns at once, without loading.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                var response = await _articleService.GetArticles(SelectedCategory.Id);

                if (response.Success)
                {
                    Articles = new ObservableCollection<Article>(response.Data);
                }
                else
                {
                    await _dialogService.ShowWarningDialogAsync(response.Message);
                }
            }
            finally
            {
                // Cleared in finally, so a throwing service call or dialog does not block later
                // loads.
                IsBusy = false;
            }
        }
    }
}
