/*
 * The favourites API. Reads return ResponseModel<Favourite>, either all favourites or those of one
 * article number. Posting and deleting return the raw HttpResponseMessage for the caller to check.
 */
using System.Net.Http;
using System.Threading.Tasks;
using TORDALOR.Models;
using TORDALOR.Models.Base;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IFavouriteService
    {
        Task<ResponseModel<Favourite>> GetFavourites();

        Task<ResponseModel<Favourite>> GetFavourite(string artNr);

        Task<HttpResponseMessage> PostFavourite(FavouritePost favourite);

        Task<HttpResponseMessage> DeleteFavourite(string id);
    }
}
