/*
 * Loads the shop list by posting a Query to ShopsRequest through the shared IRequestProvider and
 * returns the provider's result unchanged.
 */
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
    public class ShopService : IShopService
    {
        private readonly IRequestProvider _requestProvider;

        public ShopService(IRequestProvider requestProvider)
        {
            _requestProvider = requestProvider;
        }

        public async Task<ResponseModel<Shop>> GetShops()
        {
            // Limit 0 is the only setting; it matches the value SettingsService sends for contact
            // info, and no filters or projections are set.
            var query = new Query
            {
               Limit = 0
            };
            return await _requestProvider.PostAsync<Query, ResponseModel<Shop>>(ApplicationConstants.RootUri + ApplicationConstants.ShopsRequest, query);
        }

       
    }
}
