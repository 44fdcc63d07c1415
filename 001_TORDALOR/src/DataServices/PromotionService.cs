/*
 * Loads promotions by posting one Query to PromotionsRequest through the shared IRequestProvider.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TORDALOR.Constants;
using TORDALOR.DataServices.Base;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Models.Base;
using TORDALOR.Models.Queries;

namespace TORDALOR.DataServices
{
    public class PromotionService : IPromotionService
    {
        private readonly IRequestProvider _requestProvider;

        public PromotionService(IRequestProvider requestProvider)
        {
            _requestProvider = requestProvider;
        }

        public async Task<ResponseModel<Promotion>> GetPromotions()
        {
            // The query carries no filters, only two Include projections that name ArticleGtin and
            // Id as the fields the request asks for.
            var query = new Query
            {
                Projections = new List<Projection>
                {
                    new Projection
                    {
                        Name = "ArticleGtin",
                        Type = "String",
                        Operator = "Include"
                    },
                    new Projection
                    {
                        Name = "Id",
                        Type = "String",
                        Operator = "Include"
                    }
                }
            };

            // Returns the provider's result directly; any error handling belongs to
            // IRequestProvider or to the caller.
            return await _requestProvider.PostAsync<Query, ResponseModel<Promotion>>(ApplicationConstants.RootUri + ApplicationConstants.PromotionsRequest, query);
        }
    }
}
