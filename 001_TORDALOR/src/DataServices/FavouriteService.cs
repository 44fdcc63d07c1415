/*
 * Reads and changes the user's favourites through the shared IRequestProvider, and every call is a
 * POST to an endpoint under RootUri. The two reads share FavouritesRequest and differ only in the
 * query: GetFavourites sends an empty Query, and GetFavourite sends one ArticleNumber equality
 * filter. The create and delete calls return the raw HttpResponseMessage, so checking its status
 * is left to the caller.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using TORDALOR.Constants;
using TORDALOR.DataServices.Base;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Models.Base;
using TORDALOR.Models.Queries;

namespace TORDALOR.DataServices
{
    public class FavouriteService : IFavouriteService
    {
        private readonly IRequestProvider _requestProvider;

        public FavouriteService(IRequestProvider requestProvider)
        {
            _requestProvider = requestProvider;
        }

        public async Task<ResponseModel<Favourite>> GetFavourites()
        {
            var query = new Query();
            
            return await _requestProvider.PostAsync<Query, ResponseModel<Favourite>>(ApplicationConstants.RootUri + ApplicationConstants.FavouritesRequest,
                query);
        }

        public async Task<ResponseModel<Favourite>> GetFavourite(string artNr)
        {
            var query = new Query
            {
                Filters = new List<Filter>
                {
                    new Filter
                    {
                        Name = "ArticleNumber",
                        Type = "String",
                        Operator = "EQ",
                        Value = artNr
                    }
                }
            };

            return await _requestProvider.PostAsync<Query, ResponseModel<Favourite>>(ApplicationConstants.RootUri + ApplicationConstants.FavouritesRequest,
                query);
        }

        public async Task<HttpResponseMessage> PostFavourite(FavouritePost favourite)
        {
            // Sends the FavouritePost model to a separate create endpoint rather than to
            // FavouritesRequest.
            return await _requestProvider.PostAsync(ApplicationConstants.RootUri + ApplicationConstants.CreateFavouriteRequest, favourite);
        }

        public async Task<HttpResponseMessage> DeleteFavourite(string id)
        {
            // The id string itself is the request body; no query or model object wraps it.
            return await _requestProvider.PostAsync(ApplicationConstants.RootUri + ApplicationConstants.DeleteFavouriteRequest, id);
        }
    }
}
