/*
 * Builds article search requests and posts them through the shared IRequestProvider. GetFilter and
 * GetFilterResults wrap the search text and the chosen refinements in a SearchQuery. The first
 * posts to FilterRequest for Property results, and the second posts to FilterResultRequest for
 * matching articles, sorted by name and limited to four projected fields. The four article lookups
 * each send a plain Query with a single filter. GetFilterResults reads the article group from
 * UserManager, so that selection must be set before results are fetched.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using TORDALOR.Constants;
using TORDALOR.DataServices.Base;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;
using TORDALOR.Models.Base;
using TORDALOR.Models.Queries;

namespace TORDALOR.DataServices
{
    public class SearchService : ISearchService
    {
        private readonly IRequestProvider _requestProvider;

        public SearchService(IRequestProvider requestProvider)
        {
            _requestProvider = requestProvider;
        }

        public async Task<ResponseModel<Property>> GetFilter(string searchString, ObservableCollection<Refinement> refinements, string group)
        {
            {
                // Here the caller supplies the group; GetFilterResults takes it from
                // UserManager.SelectedArticleGroup instead.
                var query = new SearchQuery
                {
                    RefinementFilter = new RefinementFilter
                    {
                        Query = searchString,
                        Group = group,
                        Refinements = refinements
                    }
                };

                // Deserializes into Property items rather than articles; the results call below
                // uses a separate endpoint.
                return await _requestProvider.PostAsync<SearchQuery, ResponseModel<Property>>(
                    ApplicationConstants.RootUri + ApplicationConstants.FilterRequest, query);
            }
        }

        public async Task<ResponseModel<Article>> GetFilterResults(string searchString, ObservableCollection<Refinement> refinements)
        {
            {
                var query = new SearchQuery
                {
                    RefinementFilter = new RefinementFilter
                    {
                        Query = searchString,
                        Refinements = refinements,
                        Group = UserManager.SelectedArticleGroup
                    },
                    Sorts = new List<Sort>()
                    {
                        new Sort
                        {
                            // Asks for ascending order on ArticleName.
                            Name = "ArticleName",
                            Type = "string",
                            Operator = "ASC"
                        }
                    },
                    Projections = new List<Projection>
                    {
                        new Projection
                        {
                            // The four Include projections name ArticleName, Description,
                            // ArticleNumber and PackshotLink; no other Article field is requested.
                            Name = "ArticleName",
                            Type = "string",
                            Operator = "Include"
                        },
                        new Projection
                        {
                            Name = "Description",
                            Type = "string",
                            Operator = "Include"
                        },
                        new Projection
                        {
                            Name = "ArticleNumber",
                            Type = "string",
                            Operator = "Include"
                        },
                        new Projection
                        {
                            Name = "PackshotLink",
                            Type = "string",
                            Operator = "Include"
                        }
                    }
                };

                return await _requestProvider.PostAsync<SearchQuery, ResponseModel<Article>>(
                    ApplicationConstants.RootUri + ApplicationConstants.FilterResultRequest, query);
            }
        }


        /// <summary>
        /// These four lookups share one query endpoint and differ only in the single filter sent.
        /// </summary>
        public async Task<ResponseModel<Article>> GetArticleByArticleNumber(string articleNumber)
        {
            var query = new Query
            {
                Filters = new List<Filter>()
                {
                    new Filter
                    {
                        Type = "string",
                        Name = "ArticleNumber",
                        Operator = "EQ",
                        Value = articleNumber
                    }
                }
            };

            return await _requestProvider.PostAsync<Query, ResponseModel<Article>>(ApplicationConstants.RootUri + ApplicationConstants.ArticlesRequest, query);
        }

        /// <summary>
        /// Same shape as the number lookup, but the filter is on ParentArticleNumber, so any
        /// article sharing that parent can match.
        /// </summary>
        public async Task<ResponseModel<Article>> GetArticlesByParentArticleNumber(string parentArticleNumber)
        {
            var query = new Query
            {
                Filters = new List<Filter>()
                {
                    new Filter
                    {
                        Type = "string",
                        Name = "ParentArticleNumber",
                        Operator = "EQ",
                        Value = parentArticleNumber
                    }
                }
            };

            return await _requestProvider.PostAsync<Query, ResponseModel<Article>>(ApplicationConstants.RootUri + ApplicationConstants.ArticlesRequest, query);
        }

        public async Task<ResponseModel<Article>> GetArticleByEan(string ean)
        {
            var query = new Query
            {
                Filters = new List<Filter>()
                {
                    new Filter
                    {
                        // Differs from the other lookups: the field is typed array and the
                        // operator is CT rather than EQ, so the scanned EAN is tested against an
                        // array field rather than compared with a single string.
                        Type = "array",
                        Name = "ArticleScannableEanNumber",
                        Operator = "CT",
                        Value = ean
                    }
                }
            };

            return await _requestProvider.PostAsync<Query, ResponseModel<Article>>(ApplicationConstants.RootUri + ApplicationConstants.ArticlesRequest, query);

        }

        public async Task<ResponseModel<Article>> GetArticleById(string id)
        {
            // Looks an article up by its Id field with EQ, the last of the four single-filter
            // variants.
            var query = new Query
            {
                Filters = new List<Filter>()
                {
                    new Filter
                    {
                        Type = "string",
                        Name = "Id",
                        Operator = "EQ",
                        Value = id
                    }
                }
            };

            return await _requestProvider.PostAsync<Query, ResponseModel<Article>>(ApplicationConstants.RootUri + ApplicationConstants.ArticlesRequest, query);


        }
    }
}
