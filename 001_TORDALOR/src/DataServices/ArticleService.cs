/*
 * Fetches a category's articles by posting a one-filter query through the injected request
 * provider. The reply's model list, or an error message, goes back in a ServiceResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TORDALOR.Constants;
using TORDALOR.DataServices.Base;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Models.Base;
using TORDALOR.Models.Queries;
using TORDALOR.Resx;

namespace TORDALOR.DataServices
{
    public class ArticleService : IArticleService
    {
        private readonly IRequestProvider _requestProvider;

        public ArticleService(IRequestProvider requestProvider)
        {
            _requestProvider = requestProvider;
        }

        /// <summary>
        /// The articles of a category. A request that throws or a reply with an empty body gives
        /// Success false with a message to show.
        /// </summary>
        public async Task<ServiceResponse<Article>> GetArticles(string categoryId)
        {
            try
            {
                // For categoryId "12", this sends one filter with Type string, Name CategoryId,
                // Operator EQ and Value "12". A null id is passed into Value unchanged.
                var query = new Query
                {
                    Filters = new List<Filter>
                    {
                        new Filter
                        {
                            Type = "string",
                            Name = "CategoryId",
                            Operator = "EQ",
                            Value = categoryId
                        }
                    }
                };

                // The address is RootUri and ArticlesRequest joined with no separator, so the two
                // constants must join correctly on their own.
                var response = await _requestProvider.PostAsync<Query, ResponseModel<Article>>(ApplicationConstants.RootUri + ApplicationConstants.ArticlesRequest, query);
                if (response != null)
                {
                    // Data takes response.Model exactly as sent, so an empty list still counts as
                    // a reply here.
                    return new ServiceResponse<Article> { Data = response.Model };
                }
            }
            catch (Exception)
            {
            }
            // This line is reached both after any exception and after a null reply, so callers
            // never see a throw from this method.
            return new ServiceResponse<Article> { Message = AppResources.ErrorLoadMessages };
        }
    }
}
