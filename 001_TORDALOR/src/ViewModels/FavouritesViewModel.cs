/*
 * Loads the favourites from the favourite service into a fresh collection and sets IsBusy and
 * Refreshing around the request. The list's commands pass the ListView or the ViewCell itself, and
 * the handlers read the Favourite from SelectedItem or from the cell's BindingContext. Deleting
 * first asks the service to remove the favourite and then reruns the whole load, so the list is
 * rebuilt from the service rather than edited in place.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    /// <summary>
    /// Lists the user's favourites. A picked one opens its article; the delete button removes it.
    /// IsVisible is true when there are none, which shows the empty notice instead of the list.
    /// </summary>
    public class FavouritesViewModel : BaseViewModel
    {
        private readonly IFavouriteService _favouriteService;
        private readonly ISearchService _searchService;
        private readonly INavigationService _navigationService;

        private ICommand _loadViewModelCommand;
        private ICommand _favouriteSelectedCommand;
        private ICommand _deleteFavouriteCommand;

        public FavouritesViewModel(IFavouriteService favouriteService, ISearchService searchService,
            INavigationService navigationService)
        {
            _favouriteService = favouriteService;
            _searchService = searchService;
            _navigationService = navigationService;
        }

        public ObservableCollection<Favourite> Favourites
        {
            get => GetValue<ObservableCollection<Favourite>>();
            set => SetValue(value);
        }

        public bool Refreshing
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public ICommand LoadViewModelCommand => _loadViewModelCommand ?? (_loadViewModelCommand = new Command(async () => await LoadViewModel()));
        public ICommand FavouriteSelectedCommand => _favouriteSelectedCommand ?? (_favouriteSelectedCommand = new Command<ListView>(async listView => await FavouriteSelected(listView)));
        public ICommand DeleteFavouriteCommand => _deleteFavouriteCommand ?? (_deleteFavouriteCommand = new Command<ViewCell>(async viewCell => await DeleteFavourite(viewCell)));

        private async Task LoadViewModel()
        {
            // A second call while a load runs returns at once, so a delete that finishes during a
            // load gets no reload of its own.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                var response = await _favouriteService.GetFavourites();
                Favourites = new ObservableCollection<Favourite>(response.Model);
                IsVisible = Favourites.Count == 0;
            }
            catch (Exception)
            {
            }
            finally
            {
                // Refreshing is cleared even on failure so the pull-to-refresh spinner stops, and
                // IsBusy last, which lets the next load through.
                Refreshing = false;
                IsBusy = false;
            }
        }

        private async Task FavouriteSelected(ListView listView)
        {
            if (listView.SelectedItem != null)
                await OpenArticle(listView, ((Favourite)listView.SelectedItem).ArtNr, _searchService, _navigationService);
        }

        private async Task DeleteFavourite(ViewCell viewCell)
        {
            // The delete button sits in a cell whose BindingContext is the Favourite of that row,
            // and its Id names it to the service.
            var favourite = (Favourite)viewCell.BindingContext;
            await _favouriteService.DeleteFavourite(favourite.Id);
            await LoadViewModel();
        }
    }
}
