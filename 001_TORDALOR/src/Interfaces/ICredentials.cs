namespace TORDALOR.Interfaces
{
    /// <summary>
    /// The remembered sign-in of the user.
    /// </summary>
    public interface ICredentials
    {
        void SaveCredentials(string userName, string password);

        bool CheckCredentials();

        string GetStoredUserName();

        string GetStoredPassWord();

        void RemoveStoredCredentials();
    }
}
