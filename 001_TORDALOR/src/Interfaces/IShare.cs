/*
 * Shares an article given a uri and file type, asynchronously.
 */
using System.Threading.Tasks;
using TORDALOR.Models;

namespace TORDALOR.Interfaces
{
    public interface IShare
    {
        Task ShareArticle(Article article, string uri, string fileType);
    }
}
