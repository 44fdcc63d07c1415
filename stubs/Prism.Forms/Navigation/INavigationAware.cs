// Stands in for Prism.Forms (not the real library): what a view model hears when its page is
// left or shown.
namespace Prism.Navigation
{
	public interface INavigationAware
	{
		void OnNavigatedFrom(NavigationParameters parameters);

		void OnNavigatedTo(NavigationParameters parameters);
	}
}
