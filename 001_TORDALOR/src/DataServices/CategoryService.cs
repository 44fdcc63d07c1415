/*
 * Loads categories by posting a query with a single filter to the categories endpoint. The two
 * public overloads differ only in the filter they build: Depth equal to 1 for the top level, or
 * ParentId equal to a given id for its children. Both hand that filter to the private overload,
 * which sends it and turns a failure into a message.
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
    public class CategoryService : ICategoryService
    {
        private readonly IRequestProvider _requestProvider;

        public CategoryService(IRequestProvider requestProvider)
        {
            _requestProvider = requestProvider;
        }

        /// <summary>
        /// The top categories, those of depth 1.
        /// </summary>
        public async Task<ServiceResponse<Category>> GetCategories()
        {
            // The number travels as the text "1", and Type int marks how it is to be compared.
            return await GetCategories(new Filter
            {
                Type = "int",
                Name = "Depth",
                Operator = "EQ",
                Value = "1"
            });
        }

        /// <summary>
        /// The subcategories of the category with the given id.
        /// </summary>
        public async Task<ServiceResponse<Category>> GetCategories(string parentId)
        {
            // Type string with the given id; a null parentId goes into Value unchanged.
            return await GetCategories(new Filter
            {
                Type = "string",
                Name = "ParentId",
                Operator = "EQ",
                Value = parentId
            });
        }

        /// <summary>
        /// A request that throws or a reply with an empty body gives Success false with a message
        /// to show.
        /// </summary>
        private async Task<ServiceResponse<Category>> GetCategories(Filter filter)
        {
            try
            {
                // Every query carries exactly the one filter passed in, so the two public calls
                // never combine their conditions.
                var query = new Query
                {
                    Filters = new List<Filter> { filter }
                };

                // The address is RootUri and CategoriesRequest joined with no separator added
                // here.
                var response = await _requestProvider.PostAsync<Query, ResponseModel<Category>>(ApplicationConstants.RootUri + ApplicationConstants.CategoriesRequest, query);
                if (response != null)
                {
                    return new ServiceResponse<Category> { Data = response.Model };
                }
            }
            catch (Exception)
            {
            }
            // Both an exception and a null reply end here with the same message and no Data.
            return new ServiceResponse<Category> { Message = AppResources.ErrorLoadMessages };
        }
    }
}
