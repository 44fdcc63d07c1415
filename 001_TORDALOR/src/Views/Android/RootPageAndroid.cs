/*
 * Android master-detail shell that keeps one navigation page per menu index and swaps it into
 * Detail. The menu page calls NavigateAsync with the selected index. Pages are created on first
 * selection and then reused, so each one keeps its own navigation stack between visits. The
 * log-in/out index replaces the whole application main page instead of changing Detail.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Controls;
using TORDALOR.Views.Filter;
using TORDALOR.Views.PaintCalculator;
using Xamarin.Forms;

namespace TORDALOR.Views.Android
{
	public class RootPageAndroid : MasterDetailPage
	{
	    /// <summary>
	    /// Maps each menu index to its navigation page. Home is added in the constructor and the
	    /// others on first use.
	    /// </summary>
	    readonly Dictionary<int, NavigationPage> _pages = new Dictionary<int, NavigationPage>();

		public RootPageAndroid ()
		{
			Master = new MenuPageAndroid (this);

			_pages.Add((int)NavigationConstants.Index.Home, new MyNavigationPage(new HomePage()));

            Detail = _pages[(int)NavigationConstants.Index.Home];
		}

	    /// <summary>
	    /// Creates or reuses the page for menuId and shows it as Detail, so the same page instance
	    /// comes back each time its item is chosen.
	    /// </summary>
	    public async Task NavigateAsync(int menuId)
	    {
	        NavigationPage newPage = null;

	        if (!_pages.ContainsKey(menuId))
	        {
                switch (menuId)
                {
                    case (int)NavigationConstants.Index.Home:
                        _pages.Add(menuId, new MyNavigationPage(new HomePage()));
                        break;
                    case (int)NavigationConstants.Index.Scanner:
                        _pages.Add(menuId, new MyNavigationPage(new ScannerPage()));
                        break;
                    case (int)NavigationConstants.Index.Favourites:
                        _pages.Add(menuId, new MyNavigationPage(new FavouritesPage()));
                        break;
                    case (int)NavigationConstants.Index.Filter:
                        _pages.Add(menuId, new MyNavigationPage(new FilterCategoryPage()));
                        break;
                    case (int)NavigationConstants.Index.Calculator:
                        _pages.Add(menuId, new MyNavigationPage(new PaintCalculatorPage()));
                        break;
                    case (int)NavigationConstants.Index.ColorClicker:
                        _pages.Add(menuId, new MyNavigationPage(new ColorClickerPage()));
                        break;
                    case (int)NavigationConstants.Index.ShoppingCart:
                        _pages.Add(menuId, new MyNavigationPage(new ShoppingCartPage()));
                        break;
                    case (int)NavigationConstants.Index.Shop:
                        _pages.Add(menuId, new MyNavigationPage(new ShopsPage()));
                        break;
                    case (int)NavigationConstants.Index.Settings:
                        _pages.Add(menuId, new MyNavigationPage(new SettingsPage()));
                        break;
                    // Swaps the application's main page for the login page and returns without
                    // touching Detail or the cache.
                    case (int)NavigationConstants.Index.LogInOut:
                        Application.Current.MainPage = new LoginPage();
                        return;
	            }
            }
            // newPage is still null here, so this always reads the cached entry for menuId.
            if (newPage == null) newPage = _pages[menuId];

	        if (newPage == null) return;

	        // Choosing the item whose page is already shown resets its stack. For example, after
	        // Home pushes a details page, tapping Home again pops back to Home's root.
	        if (Detail == newPage)
	        {
                await newPage.Navigation.PopToRootAsync();
	        }

            Detail = newPage;		
	    }
	}
}
