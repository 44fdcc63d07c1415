/*
 * Stores Article rows in a local SQLite table reached through the platform ISQLite connection, and
 * merges repeated saves of the same article into one row. SaveArticle first asks GetArticle for a
 * stored row with the same ArticleNumber, Type, Color and Contents, then either inserts or
 * updates. The other methods read by Type or delete. Each method catches every exception and
 * returns 0, an empty list or null instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Interfaces;
using TORDALOR.Models;
using Xamarin.Forms;

namespace TORDALOR.DataServices
{
    public class ArticleDatabaseService : IArticleDatabaseService
    {
        private readonly SQLite.SQLiteAsyncConnection _dbConn;

        public ArticleDatabaseService()
        {
            if (_dbConn != null)
                return;

            _dbConn = DependencyService.Get<ISQLite>().GetConnection();
                      // Waits for the table, so the first queries find it.
                      _dbConn.CreateTableAsync<Article>().Wait();
        }

        /// <summary>
        /// Changes the caller's article: on update it receives the stored row's SqLiteArticleId and
        /// the new quantity. Example: with a stored Quantity of 3 and an incoming 2, the result is
        /// 5 when increase is true and 2 when it is false.
        /// </summary>
        public async Task<int> SaveArticle(Article article, bool increase)
        {
            try
            {
                Article dbarticle = await GetArticle(article);
                // A null also comes back when the lookup itself fails, so a lookup error leads to
                // an insert.
                if (dbarticle == null)
                {
                    return await _dbConn.InsertAsync(article);
                }
                int totalQty = increase ? article.Quantity + dbarticle.Quantity : article.Quantity;

                article.SqLiteArticleId = dbarticle.SqLiteArticleId;
                article.Quantity = totalQty;

                return await _dbConn.UpdateAsync(article);
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// Never returns null: a failing query yields an empty list.
        /// </summary>
        public async Task<List<Article>> GetArticles(int type)
        {
            try
            {
                return await _dbConn.Table<Article>().Where(i => i.Type == type).ToListAsync();
            }

            catch
            {
                return new List<Article>();
            }
        }

        private async Task<Article> GetArticle(Article article)
        {
            try
            {
                return await _dbConn.Table<Article>().Where(x => x.ArticleNumber == article.ArticleNumber && x.Type == article.Type && x.Color == article.Color && x.Contents == article.Contents).FirstOrDefaultAsync();
            }
            catch
            {
                return null;
            }
        }

        public async Task<int> DeleteAllArticles()
        {
            try
            {
                await _dbConn.QueryAsync<Article>("DELETE from Article");
                // Returns 1 once every row of Article is removed, and 0 if the statement throws.
                return 1;
            }
            catch
            {
                return 0;
            }
        }
        public async Task<int> DeleteArticle(Article article)
        {
            try
            {
                return  await _dbConn.DeleteAsync(article);
            }
            catch
            {
                return 0;
            }
        }
    }
}
