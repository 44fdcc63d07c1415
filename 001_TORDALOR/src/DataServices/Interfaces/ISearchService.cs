/*
 * Search calls. One gets the filter properties for a search text and its refinements within a
 * group, and one gets the articles matching the same inputs. The rest look up articles by article
 * number, by parent article number or by EAN. Every call returns a ResponseModel.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using TORDALOR.Models;
using TORDALOR.Models.Base;
using TORDALOR.Models.Queries;

namespace TORDALOR.DataServices.Interfaces
{
    public interface ISearchService
    {
        Task<ResponseModel<Property>> GetFilter(string searchString, ObservableCollection<Refinement> refinements, string group);

        Task<ResponseModel<Article>> GetFilterResults(string searchString, ObservableCollection<Refinement> refinements);

        Task<ResponseModel<Article>> GetArticleByArticleNumber(string articleNumber);

        Task<ResponseModel<Article>> GetArticlesByParentArticleNumber(string parentArticleNumber);

        Task<ResponseModel<Article>> GetArticleByEan(string ean);
    }
}
