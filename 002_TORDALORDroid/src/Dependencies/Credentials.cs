/*
 * Stores, reads and deletes the app's login through Xamarin.Auth's AccountStore, keyed by
 * ApplicationConstants.AppName. Each method opens a fresh store from Forms.Context. The readers,
 * the existence check and the remover act only on the first account found for that service.
 */
using System.Linq;
using Xamarin.Auth;
using Xamarin.Forms;
using TORDALOR.Constants;
using TORDALOR.Interfaces;
using TORDALOR.Droid.Dependencies;

namespace TORDALOR.Droid.Dependencies
{
    /// <summary>
    /// Keeps a single login under the "TORDALOR" service in the platform account store, with the
    /// password as an account property.
    /// </summary>
    public class Credentials : ICredentials
    {
        public void SaveCredentials(string userName, string password)
        {
            // Blank or whitespace input returns without saving anything, so any login stored
            // earlier stays as it was.
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(password))
            {
                return;
            }

            var account = new Account
            { Username = userName };
            account.Properties.Add("Password", password);
            AccountStore.Create(Forms.Context).Save(account, ApplicationConstants.AppName);
        }

        public bool CheckCredentials()
        {
            // Returns true as soon as any account exists for the service; the stored password is
            // not checked here.
            return AccountStore.Create(Forms.Context).FindAccountsForService(ApplicationConstants.AppName).FirstOrDefault() != null;
        }

        public string GetStoredUserName()
        {
            // The null-conditional access returns null when no account is stored.
            return AccountStore.Create(Forms.Context).FindAccountsForService(ApplicationConstants.AppName).FirstOrDefault()?.Username;
        }

        public string GetStoredPassWord()
        {
            return AccountStore.Create(Forms.Context).FindAccountsForService(ApplicationConstants.AppName).FirstOrDefault()?.Properties["Password"];
        }

        public void RemoveStoredCredentials()
        {
            // The account is looked up first because Delete needs the stored Account object, not
            // just the service name.
            var account = AccountStore.Create(Forms.Context).FindAccountsForService(ApplicationConstants.AppName).FirstOrDefault();

            if (account != null)
            {
                AccountStore.Create(Forms.Context).Delete(account, ApplicationConstants.AppName);
            }
        }
    }
}
