using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using TORDALOR.Constants;
using TORDALOR.Controls;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Interfaces;
using TORDALOR.Resx;
using TORDALOR.ViewModels.Base;
using TORDALOR.Views;
using TORDALOR.Views.Android;
using TORDALOR.Views.iOS;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    /// <summary>
    /// Decides the first real page: the update page when the service lists a newer version than
    /// this one, the home page when remembered credentials still sign in, and the login page
    /// otherwise.
    /// </summary>
    public class LoadingPageViewModel : BaseViewModel
    {
        private readonly IInfoService _infoService;
        private readonly IAuthenticationService _authenticationService;
        private ICommand _loadViewModelCommand;

        public LoadingPageViewModel(IInfoService infoService, IAuthenticationService authenticationService)
        {
            _infoService = infoService;
            _authenticationService = authenticationService;
        }

        public ICommand LoadViewModelCommand => _loadViewModelCommand ?? (_loadViewModelCommand = new Command(async () => await LoadViewModel()));

        private async Task LoadViewModel()
        {
            if (await IsUpdateAvailable())
            {
                Application.Current.MainPage = new UpdatePage();
                return;
            }

            var credentials = DependencyService.Get<ICredentials>();

            if (credentials.CheckCredentials())
            {
                UserDialogs.Instance.ShowLoading(AppResources.Loading);

                bool authenticated;
                try
                {
                    authenticated = await _authenticationService.Authenticate(credentials.GetStoredUserName(), credentials.GetStoredPassWord());
                }
                catch (Exception)
                {
                    authenticated = false;
                }

                if (authenticated)
                {
                    NavigateToHomePage();
                    return;
                }

                UserDialogs.Instance.HideLoading();
            }

            Application.Current.MainPage = new LoginPage();
        }

        /// <summary>
        /// A version list that cannot be read counts as no update, so the app still starts.
        /// </summary>
        private async Task<bool> IsUpdateAvailable()
        {
            try
            {
                var currentVersion = new Version(ApplicationConstants.VersionNumber);
                var versions = await _infoService.GetVersionInfo();

                return versions.Any(x => new Version(x.Version) > currentVersion);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// As LoginViewModel does: the platform root page replaces this page, then the loading
        /// dialog is hidden.
        /// </summary>
        private void NavigateToHomePage()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                Application.Current.MainPage = new MyNavigationPage(new RootPageiOS());
            }
            else
            {
                Application.Current.MainPage = new RootPageAndroid();
            }

            UserDialogs.Instance.HideLoading();
        }
    }
}
