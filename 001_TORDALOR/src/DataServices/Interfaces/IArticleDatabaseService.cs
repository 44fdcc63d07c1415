using System.Collections.Generic;
using System.Threading.Tasks;
using TORDALOR.Models;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IArticleDatabaseService
    {
        Task<int> SaveArticle(Article article, bool increase);

        Task<List<Article>> GetArticles(int type);

        Task<int> DeleteAllArticles();

        Task<int> DeleteArticle(Article article);
    }
}
