/*
 * Builds the iOS tab bar by filling the tabbed page's children once, in the constructor. Home,
 * filter, scanner and paint-calculator tabs always come first. The remaining tabs depend on login
 * state and device idiom, both read only at construction.
 */
using Xamarin.Forms;
using TORDALOR.Controls;
using TORDALOR.Views.Filter;
using TORDALOR.Views.PaintCalculator;
using TORDALOR.Managers;

namespace TORDALOR.Views.iOS
{
    public class RootPageiOS : MyTabbedPage
    {
        public RootPageiOS()
        {
            // Turns off the navigation bar for the tabbed page itself; tabs wrapped in
            // MyNavigationPage supply their own.
            MyNavigationPage.SetHasNavigationBar(this, false);
            this.Children.Add(new MyNavigationPage(new HomePage()));
			this.Children.Add(new MyNavigationPage(new FilterCategoryPage()));
			this.Children.Add(new MyNavigationPage(new ScannerPage()));
			this.Children.Add(new MyNavigationPage(new PaintCalculatorPage()));
            // Logged-in users also get cart and favourites tabs, which are wrapped in navigation
            // pages only on tablets.
            if (UserManager.LoggedIn)
            {
				if (Device.Idiom == TargetIdiom.Tablet)
				{
					this.Children.Add(new MyNavigationPage(new ShoppingCartPage()));
					this.Children.Add(new MyNavigationPage(new FavouritesPage()));
				}
				else
				{
					this.Children.Add(new ShoppingCartPage());
					this.Children.Add(new FavouritesPage());
				}
				this.Children.Add(new ShopsPage());
                this.Children.Add(new SettingsPage());
                this.Children.Add(new MyNavigationPage(new IosLoginPage()));
            }
            else
            {
				// In both branches the login page is wrapped in a navigation page, but settings is
				// wrapped only on tablets.
				this.Children.Add(new ShopsPage());
				if (Device.Idiom == TargetIdiom.Tablet)
				{
					this.Children.Add(new MyNavigationPage(new SettingsPage()));
					this.Children.Add(new MyNavigationPage(new IosLoginPage()));
				}
				else
				{
					this.Children.Add(new SettingsPage());
					this.Children.Add(new MyNavigationPage(new IosLoginPage()));
				}
            }
		}
    }
}
