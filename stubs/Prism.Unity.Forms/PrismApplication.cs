// Stands in for Prism.Unity.Forms (not the real library): the application base that makes the
// Unity container (the served package Unity 5.11.10), lets the app register its types and then
// starts it.
using Prism.Navigation;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
	public abstract class PrismApplication : Application
	{
		protected PrismApplication()
		{
			Container = new UnityContainer();
			PrismHooks.CreatePage = name => (Page)Container.Resolve<object>(name);
			PrismHooks.CreateViewModel = (type, navigationService) =>
				Container.Resolve(type, new DependencyOverride<INavigationService>(navigationService));

			RegisterTypes();
			OnInitialized();
		}

		public IUnityContainer Container { get; }

		/// <summary>
		/// Runs first: the app registers its services, pages and view models.
		/// </summary>
		protected abstract void RegisterTypes();

		/// <summary>
		/// Runs after RegisterTypes: the app sets its first page.
		/// </summary>
		protected abstract void OnInitialized();
	}
}
