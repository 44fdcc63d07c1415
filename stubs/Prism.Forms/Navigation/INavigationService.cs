// Stands in for Prism.Forms (not the real library): navigation by registered page name.
using System.Threading.Tasks;

namespace Prism.Navigation
{
	public interface INavigationService
	{
		/// <summary>
		/// Opens the page registered under name on top of the page this service belongs to.
		/// </summary>
		Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null);
	}
}
