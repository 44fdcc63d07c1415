using TORDALOR.Constants;
using TORDALOR.Models;

namespace TORDALOR.Managers
{
    /// <summary>
    /// Keeps the signed-in user for the whole app. The guest also signs in and holds a token, but
    /// does not count as logged in.
    /// </summary>
    public static class UserManager
    {
        /// <summary>
        /// Null until someone signs in and after LogOut.
        /// </summary>
        public static AuthenticationResponse CurrentUser { get; private set; }

        public static bool LoggedIn => CurrentUser != null && CurrentUser.Username != ApplicationConstants.WebApiGuestAuthenticationUsername;

        /// <summary>
        /// The article group (a category's AppId) that filter results are scoped to.
        /// </summary>
        public static string SelectedArticleGroup { get; private set; }

        public static void SetLoggedInUser(string username, AuthenticationResponse authenticationResponse)
        {
            authenticationResponse.Username = username;
            CurrentUser = authenticationResponse;
        }

        public static void SetSelectedArticleGroup(string articleGroup)
        {
            SelectedArticleGroup = articleGroup;
        }

        public static void LogOut()
        {
            CurrentUser = null;
        }
    }
}
