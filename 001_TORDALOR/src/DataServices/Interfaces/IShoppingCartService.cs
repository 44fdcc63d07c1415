/*
 * Submits a PostShoppingCart and returns the result as a string.
 */
using System.Threading.Tasks;
using TORDALOR.Models;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IShoppingCartService
    {
        Task<string> PostShoppingCart(PostShoppingCart data);
    }
}
