/*
 * Checks a username and password, answering true or false asynchronously.
 */
using System.Threading.Tasks;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IAuthenticationService
    {
        Task<bool> Authenticate(string username, string password);
    }
}
