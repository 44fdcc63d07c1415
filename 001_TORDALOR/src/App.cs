/*
 * Boots a Prism application on Xamarin.Forms with a Unity container. RegisterTypes maps each
 * service interface to its implementation and binds pages to view models for navigation.
 * OnInitialized loads the XAML resources, creates a shared article database and shows the loading
 * page. The static Database and ScreenHeight properties let any code read these values without
 * going through the container.
 */
using Microsoft.Practices.Unity;
using Prism.Unity;
using Xamarin.Forms;

using Prism;

using TORDALOR.DataServices;
using TORDALOR.DataServices.Base;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Services;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels;
using TORDALOR.ViewModels.Base;
using TORDALOR.Views;
using TORDALOR.ViewModels.PaintCalculator;
using TORDALOR.Views.PaintCalculator;
using TORDALOR.ViewModels.Filter;
using TORDALOR.Views.Filter;
using TORDALOR.Views.iOS;



namespace TORDALOR
{
	public partial class App : PrismApplication
	{
		/// <summary>
		/// Created in OnInitialized and readable anywhere through App, but only this class can
		/// replace it. The container keeps its own single IArticleDatabaseService instance, so
		/// resolving that interface gives a different object from this property.
		/// </summary>
		public static ArticleDatabaseService Database { get; private set; }

		/// <summary>
		/// Nothing in this class assigns it, so it stays 0 until other code sets it.
		/// </summary>
		public static double ScreenHeight { get; set; }

		protected override void OnInitialized()
		{
			InitializeComponent();


			// Set before MainPage is assigned, so the database exists before the loading page is
			// constructed.
			Database = new ArticleDatabaseService();

			// Assigned directly rather than through Prism navigation, so no navigation parameters
			// reach the loading page.
			MainPage = new LoadingPage();
		}

		protected override void RegisterTypes()
		{
			// RegisterType with no lifetime manager creates a new instance on each resolve, so
			// view models do not share these service objects.
			Container.RegisterType<IRequestProvider, RequestProvider>();
			Container.RegisterType<ICategoryService, CategoryService>();
			Container.RegisterType<IArticleService, ArticleService>();
			Container.RegisterType<IAuthenticationService, AuthenticationService>();
			Container.RegisterType<ISearchService, SearchService>();
			Container.RegisterType<IInfoService, InfoService>();
			Container.RegisterType<IFavouriteService, FavouriteService>();
			Container.RegisterType<IShopService, ShopService>();
			Container.RegisterType<IPromotionService, PromotionService>();
            Container.RegisterType<IShoppingCartService, ShoppingCartService>();
			Container.RegisterType<ISettingsService, SettingsService>();
			// ContainerControlledLifetimeManager makes the container return one instance of this
			// service for every resolve.
			Container.RegisterType<IArticleDatabaseService, ArticleDatabaseService>(new ContainerControlledLifetimeManager());

			Container.RegisterType<IAlertService, AlertService>();
			Container.RegisterType<IDialogService, DialogService>();


            Container.RegisterType<SearchBaseViewModel>();

			// Each call binds a page to its view model, and the page's type name becomes the
			// navigation key.
			Container.RegisterTypeForNavigation<BrowsingCategoryPage, BrowsingCategoryViewModel>();
			Container.RegisterTypeForNavigation<BrowsingArticlesPage, BrowsingArticlesViewModel>();
			Container.RegisterTypeForNavigation<ArticlePage, ArticleViewModel>();
			Container.RegisterTypeForNavigation<LoginPage, LoginViewModel>();


			Container.RegisterTypeForNavigation<PaintCalculatorPage, PaintCalculatorViewModel>();
			Container.RegisterTypeForNavigation<SelectPaintPage, SelectPaintViewModel>();
			Container.RegisterTypeForNavigation<ShoppingCartPage, ShoppingCartViewModel>();

			Container.RegisterTypeForNavigation<FilterPage, FilterRefinementViewModel>();
			Container.RegisterTypeForNavigation<HomePage, HomeViewModel>();
            Container.RegisterTypeForNavigation<ColorClickerPage, ColorClickerViewModel>();
			Container.RegisterTypeForNavigation<WebPage, WebPageViewModel>();
            Container.RegisterTypeForNavigation<ScannerPage, ScannerPageViewModel>();
            Container.RegisterTypeForNavigation<FavouritesPage, FavouritesViewModel>();


			Container.RegisterTypeForNavigation<LoadingPage, LoadingPageViewModel>();
			// The iOS login page reuses LoginViewModel, so one view model serves both login pages.
			Container.RegisterTypeForNavigation<IosLoginPage, LoginViewModel>();
			
			Container.RegisterTypeForNavigation<SelectCategoryPage, SelectCategoryViewModel>();

			Container.RegisterTypeForNavigation<ShopLocatorPage, ShopLocatorViewModel>();


			// Filter Stack View Model
			Container.RegisterTypeForNavigation<FilterHomePage, FilterCategoryViewModel>();
			// FilterHomePage and FilterCategoryPage both use FilterCategoryViewModel.
			// FilterRefinementViewModel also backs FilterPage above.
			Container.RegisterTypeForNavigation<FilterCategoryPage, FilterCategoryViewModel>();
			Container.RegisterTypeForNavigation<FilterRefinementPage, FilterRefinementViewModel>();
			Container.RegisterTypeForNavigation<FilterResultPage, FilterResultViewModel>();

			Container.RegisterTypeForNavigation<ShopDetailPage, ShopDetailViewModel>();
			Container.RegisterTypeForNavigation<ShopListPage, ShopListViewModel>();

			Container.RegisterTypeForNavigation<ShopsPage, ShopsViewModel>();

			Container.RegisterTypeForNavigation<DeliveryTimePage, DeliveryTimeViewModel>();

			Container.RegisterTypeForNavigation<DeliveryConditionsPage, DeliveryConditionsViewModel>();

			Container.RegisterTypeForNavigation<SettingsPage, SettingsViewModel>();
			Container.RegisterTypeForNavigation<AboutPage, AboutViewModel>();
			Container.RegisterTypeForNavigation<UpdatePage, UpdateViewModel>();

			Container.RegisterTypeForNavigation<SettingsPage>();
		}

		protected override void OnStart()
		{
			// Handle when your app starts
		}

		protected override void OnSleep()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume()
		{
			// Handle when your app resumes
		}
	}
}
