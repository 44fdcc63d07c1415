// Stands in for Prism.Unity.Forms (not the real library): registering pages for navigation in the
// Unity container.
using Prism.Mvvm;
using Unity;
using Xamarin.Forms;

namespace Prism.Unity
{
	public static class UnityExtensions
	{
		/// <summary>
		/// Registers the page under its type name, and TViewModel as the view model it gets.
		/// </summary>
		public static void RegisterTypeForNavigation<TView, TViewModel>(this IUnityContainer container) where TView : Page
		{
			ViewModelLocator.ViewModelTypes[typeof(TView)] = typeof(TViewModel);
			container.RegisterTypeForNavigation<TView>();
		}

		/// <summary>
		/// Registers the page under its type name; a view model registered for it before stays.
		/// </summary>
		public static void RegisterTypeForNavigation<TView>(this IUnityContainer container) where TView : Page
		{
			container.RegisterType<object, TView>(typeof(TView).Name);
		}
	}
}
