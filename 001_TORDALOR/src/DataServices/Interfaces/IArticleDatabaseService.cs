/*
 * The contract for storing and removing an Article; SaveArticle also takes an increase flag, and
 * both calls return an int.
 */
using System.Threading.Tasks;
using TORDALOR.Models;

namespace TORDALOR.DataServices.Interfaces
{
    public interface IArticleDatabaseService
    {
        Task<int> SaveArticle(Article article, bool increase);

        Task<int> DeleteArticle(Article article);
    }
}
