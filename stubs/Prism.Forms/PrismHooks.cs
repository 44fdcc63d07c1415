// Stands in for Prism.Forms (not the real library): the link from Prism.Forms to the container of
// Prism.Unity.Forms, which PrismApplication sets when it is created.
using System;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism
{
	internal static class PrismHooks
	{
		/// <summary>
		/// Builds the page registered for navigation under a name.
		/// </summary>
		internal static Func<string, Page> CreatePage;

		/// <summary>
		/// Builds a view model of the given type, handing it the given navigation service.
		/// </summary>
		internal static Func<Type, INavigationService, object> CreateViewModel;
	}
}
