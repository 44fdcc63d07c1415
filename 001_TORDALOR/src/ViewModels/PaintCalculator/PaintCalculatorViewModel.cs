/*
 * Backs the paint calculator page, where the user builds a list of walls, doors, windows and
 * openings and picks a number of paint layers before moving on to choose paint. The add and delete
 * commands edit the InteriorElements collection in place. CalculatePaint reads its Layers and
 * Total values, checks them, and navigates on with the total. An article may arrive through
 * OnNavigatedTo; it is kept in a field and, together with the signed-in user's categories, decides
 * which page comes next. The layer picker is filled once, at construction, with the choices 1 to
 * 10.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Enums;
using TORDALOR.Models;
using TORDALOR.Managers;
using TORDALOR.Resx;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using TORDALOR.Services.Interfaces;


namespace TORDALOR.ViewModels.PaintCalculator
{
    public class PaintCalculatorViewModel : BaseViewModel, INavigationAware
    {
        private readonly IDialogService _dialogService;
        private ICommand _calculatePaintCommand;
        private ICommand _addWallCommand;
        private ICommand _addDoorCommand;
        private ICommand _addWindowCommand;
        private ICommand _addOpeningCommand;
        private ICommand _itemSelectedCommand;
        private ICommand _deleteElementCommand;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Holds the article handed over by the previous page; it stays null when none was passed,
        /// and it is forwarded when the paint is calculated.
        /// </summary>
        private Article _article;

        public PaintCalculatorViewModel(IDialogService dialogService, INavigationService navigationService)
        {
            _dialogService = dialogService;
            _navigationService = navigationService;
            // True on every platform except Android.
            PlatformVisible = Device.OS != TargetPlatform.Android;
            // Each new view model starts with an empty element list.
            InteriorElements = new InteriorElements();
            FillLayerPicker();
        }

        #region PROPERTIES

        public bool PlatformVisible
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public ObservableCollection<string> PaintLayers
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public InteriorElements InteriorElements
        {
            get => GetValue<InteriorElements>();
            set => SetValue(value);
        }

        #endregion

        #region COMMANDS

        public ICommand CalculatePaintCommand => _calculatePaintCommand ?? (_calculatePaintCommand = new Command(async () => await CalculatePaint()));
        public ICommand ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new Command<ListView>(ItemSelected));
        public ICommand AddWallCommand => _addWallCommand ?? (_addWallCommand = new Command(AddWall));
        public ICommand AddDoorCommand => _addDoorCommand ?? (_addDoorCommand = new Command(AddDoor));
        public ICommand AddWindowCommand => _addWindowCommand ?? (_addWindowCommand = new Command(AddWindow));
        public ICommand AddOpeningCommand => _addOpeningCommand ?? (_addOpeningCommand = new Command(AddOpening));
        public ICommand DeleteElementCommand => _deleteElementCommand ?? (_deleteElementCommand = new Command<ViewCell>(DeleteElement));

        #endregion

        private void FillLayerPicker()
        {
            PaintLayers = new ObservableCollection<string>();

            // Adds the ten strings "1" through "10" in ascending order.
            for (var i = 1; i <= 10; i++)
            {
                PaintLayers.Add(i.ToString());
            }
        }

        /// <summary>
        /// Removes the element that is the cell's binding context; a cell bound to anything else
        /// makes the cast throw, which is swallowed and leaves the list unchanged.
        /// </summary>
        private void DeleteElement(ViewCell obj)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var removeItem = (InteriorElement)obj.BindingContext;
                InteriorElements.InteriorElementCollection.Remove(removeItem);
            }
            catch (System.Exception)
            {
                //ignore
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Clears the selection at once, so rows never stay highlighted after a tap.
        /// </summary>
        private void ItemSelected(ListView listView)
        {
            listView.SelectedItem = null;
        }

        /// <summary>
        /// Each add method appends a new element of one type with its localized name as the label.
        /// </summary>
        private void AddWall()
        {
            InteriorElements.InteriorElementCollection.Add(new InteriorElement
            {
                Type = InteriorTypes.Wall,
                Name = AppResources.Wall
            });
        }

        private void AddDoor()
        {
            InteriorElements.InteriorElementCollection.Add(new InteriorElement
            {
                Type = InteriorTypes.Door,
                Name = AppResources.Door
            });
        }

        private void AddWindow()
        {
            InteriorElements.InteriorElementCollection.Add(new InteriorElement
            {
                Type = InteriorTypes.Window,
                Name = AppResources.Window
            });
        }

        private void AddOpening()
        {
            InteriorElements.InteriorElementCollection.Add(new InteriorElement
            {
                Type = InteriorTypes.Opening,
                Name = AppResources.Opening
            });
        }

        private async Task CalculatePaint()
        {
            // The layer choice is checked first, so when both layers and dimensions are missing,
            // only the layer error shows.
            if (string.IsNullOrEmpty(InteriorElements.Layers))
            {
                await _dialogService.ShowErrorDialogAsync(AppResources.PaintLayerError);
                return;
            }

            // Total is a floating-point value, so it is compared against a small tolerance instead
            // of exact zero; 0.0004 counts as empty and 0.01 passes.
            if (System.Math.Abs(InteriorElements.Total) < 0.001)
            {
                await _dialogService.ShowErrorDialogAsync(AppResources.PaintDimensionsError);
                return;
            }

            // The total is always passed on, and the article is added only when one came in, so
            // the category page may receive an article or not.
            var parameters = new NavigationParameters
            {
                {ApplicationConstants.TotalSurfaceParameter, InteriorElements.Total}
            };

            if (_article != null)
            {
                parameters.Add(ApplicationConstants.ArticleParameter, _article);
            }

            //If there is no article in the parameters, or we are logged in and we have more than 1 category
            if (_article == null ||
                (UserManager.LoggedIn && UserManager.CurrentUser.AllowedCategories.Count > 1))
            {
                // The category page is chosen whenever there is no article, and when logged in
                // with more than one allowed category, with or without an article.
                await _navigationService.NavigateAsync(nameof(Views.PaintCalculator.SelectCategoryPage), parameters);
            }
            else
            {
                // Reached only with an article, when logged out or logged in with at most one category.
                await _navigationService.NavigateAsync(nameof(Views.PaintCalculator.SelectPaintPage), parameters);
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// Only a present article key overwrites the field; a later call without that key keeps the
        /// article stored before.
        /// </summary>
        public void OnNavigatedTo(NavigationParameters parameters)
        {
            if (parameters.ContainsKey(ApplicationConstants.ArticleParameter))
            {
                _article = (Article)parameters[ApplicationConstants.ArticleParameter];
            }
        }
    }
}
