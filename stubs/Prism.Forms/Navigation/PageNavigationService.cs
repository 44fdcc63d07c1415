// Stands in for Prism.Forms (not the real library): the navigation service a view model gets,
// bound to the page that view model belongs to.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
	internal class PageNavigationService : INavigationService
	{
		/// <summary>
		/// The navigation pages whose pops are already followed.
		/// </summary>
		static readonly ConditionalWeakTable<NavigationPage, object> Followed = new ConditionalWeakTable<NavigationPage, object>();

		readonly Page _page;

		internal PageNavigationService(Page page)
		{
			_page = page;
		}

		/// <summary>
		/// Pushes the page registered under name on the navigation page this service's page sits in
		/// (every page the app navigates from sits in one; the callers never ask for a modal page). The
		/// view model left hears OnNavigatedFrom, the new one OnNavigatedTo, both with the same
		/// parameters (empty when none are given).
		/// </summary>
		public async Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null)
		{
			var page = PrismHooks.CreatePage(name);
			// Pages without the AutowireViewModel flag get their view model here.
			if (page.BindingContext == null)
				ViewModelLocator.Autowire(page);

			if (parameters == null)
				parameters = new NavigationParameters();

			var navigationPage = FindNavigationPage(_page);
			Follow(navigationPage);
			await navigationPage.PushAsync(page);

			(_page.BindingContext as INavigationAware)?.OnNavigatedFrom(parameters);
			(page.BindingContext as INavigationAware)?.OnNavigatedTo(parameters);
		}

		/// <summary>
		/// The nearest navigation page that holds the page (a tab or a master-detail's detail
		/// inside one counts).
		/// </summary>
		static NavigationPage FindNavigationPage(Element element)
		{
			while (element != null && !(element is NavigationPage))
				element = element.Parent;
			return (NavigationPage)element;
		}

		/// <summary>
		/// After a pop (back, or back to the root) the page shown again hears OnNavigatedTo.
		/// </summary>
		static void Follow(NavigationPage navigationPage)
		{
			if (Followed.TryGetValue(navigationPage, out _))
				return;
			Followed.Add(navigationPage, null);
			EventHandler<NavigationEventArgs> shownAgain = (sender, e) =>
				(navigationPage.CurrentPage.BindingContext as INavigationAware)?.OnNavigatedTo(new NavigationParameters());
			navigationPage.Popped += shownAgain;
			navigationPage.PoppedToRoot += shownAgain;
		}
	}
}
