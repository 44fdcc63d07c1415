/*
 * Fetches a category's articles. ArticleService implements it and wraps the result in a
 * ServiceResponse.
 */
using System.Threading.Tasks;
using TORDALOR.Models;
using TORDALOR.Models.Base;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IArticleService
    {
        Task<ServiceResponse<Article>> GetArticles(string categoryId);
    }
}
