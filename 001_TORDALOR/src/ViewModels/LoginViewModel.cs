/*
 * Backs the login screen. It checks that a username and password were entered and asks the
 * authentication service to verify them. It then saves or clears stored credentials according to
 * Remember and replaces the application's main page with the platform's root page. The guest path
 * fills fixed credentials and reuses the same flow. After the empty-field check, any exception or
 * rejected login leads to one error dialog and restores the API root address that may have been
 * switched for a particular user name.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Controls;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using TORDALOR.ViewModels.Base;
using TORDALOR.Views.Android;
using TORDALOR.Views.iOS;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IAuthenticationService _authenticationService;
        #region Properties

        public bool Remember
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string Username
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Password
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        #endregion

        #region Constructors

        public LoginViewModel(
            IDialogService dialogService, IAuthenticationService authenticationService)
        {
            _dialogService = dialogService;
            _authenticationService = authenticationService;
        }

        #endregion

        #region commands

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so every
        /// binding gets the same instance.
        /// </summary>
        private ICommand _rememberCredentialsCommand;
        public ICommand RememberCredentialsCommand => _rememberCredentialsCommand ?? (_rememberCredentialsCommand = new Command<Image>(async (image) => await RememberCredentials(image)));

        private ICommand _loginCommand;
        public ICommand LoginCommand => _loginCommand ?? (_loginCommand = new Command(async () => await Login()));

        private ICommand _logoutCommand;
        public ICommand LogoutCommand => _logoutCommand ?? (_logoutCommand = new Command(Logout));

        private ICommand _skipLoginCommand;
        public ICommand SkipLoginCommand => _skipLoginCommand ?? (_skipLoginCommand = new Command(async () => await SkipLogin()));

        #endregion

        private void Logout()
        {
            UserManager.LogOut();
        }

        /// <summary>
        /// Guest login overwrites Username and Password with the guest account values and then goes
        /// through the normal Login path, including the Remember handling.
        /// </summary>
        private async Task SkipLogin()
        {
            Username = ApplicationConstants.WebApiGuestAuthenticationUsername;
            Password = "mobileapp";
            await Login();
        }

        private async Task Login()
        {
            // Declared outside the try so the catch block can write the previous root address
            // back.
            var currentRootUri = string.Empty;

            try
            {
                // Null or empty fields stop here with their own message, before the loading
                // indicator is shown, so there is nothing to hide.
                if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
                {
                    await _dialogService.ShowErrorDialogAsync(AppResources.LoginUsernamePassword);
                    return;
                }

                currentRootUri = ApplicationConstants.RootUri;

                // On iOS only, the user name "apple" in any letter case switches the shared
                // ApplicationConstants.RootUri to another server before authenticating. On success
                // the switch stays in place for later requests.
                if (Username.ToLower() == "apple" && Device.RuntimePlatform == Device.iOS)
                {
                    ApplicationConstants.RootUri = "https://api-appserver.example";
                }

                // Hidden again either by NavigateToHomePage on success or in the catch block on
                // failure.
                UserDialogs.Instance.ShowLoading(AppResources.Loading);

                // A false result becomes an exception, so rejected credentials and thrown errors
                // share the same catch path.
                if (!await _authenticationService.Authenticate(Username, Password))
                {
                    throw new Exception();
                }

                // Saving happens only after a successful login, so unchecking Remember removes
                // earlier stored credentials on the next successful login, not at the moment it is
                // unchecked.
                if (Remember == true)
                {
                    DependencyService.Get<ICredentials>().SaveCredentials(Username, Password);
                }

                else
                {
                    DependencyService.Get<ICredentials>().RemoveStoredCredentials();
                }

                NavigateToHomePage();
           }

            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                // Set the Uri back on the default uri.
                ApplicationConstants.RootUri = currentRootUri;
                await _dialogService.ShowErrorDialogAsync(AppResources.LoginError);
            }
        }

        /// <summary>
        /// Assigns MainPage instead of navigating, so the login page is not left underneath. iOS
        /// wraps its root page in MyNavigationPage, while Android sets its root page directly.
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

        /// <summary>
        /// Flips Remember and swaps the checkbox icon with a 250 ms fade-out and fade-in. IsBusy
        /// ignores taps while an animation runs. The current size is pinned as HeightRequest and
        /// WidthRequest so the image keeps its size when the source changes. Remember is flipped
        /// before animating, so an ignored exception keeps the new value.
        /// </summary>
        private async Task RememberCredentials(Image image)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                Remember = !Remember;
                if (Remember == false)
                {
                    image.HeightRequest = image.Height;
                    image.WidthRequest = image.Width;
                    await image.FadeTo(0, 250);
                    image.Source = "ic_check_box_outline_blank_white_24dp.png";
                    await image.FadeTo(1, 250);
                }

                else
                {
                    await image.FadeTo(0, 250);
                    image.HeightRequest = image.Height;
                    image.WidthRequest = image.Width;
                    image.Source = "ic_check_box_white_24dp.png";
                    await image.FadeTo(1, 250);
                }
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
