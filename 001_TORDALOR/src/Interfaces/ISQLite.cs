using SQLite;

namespace TORDALOR.Interfaces
{
    public interface ISQLite
    {
        string GetDbPath(string filename);

        SQLiteAsyncConnection GetArticleDbConnection();

        SQLiteAsyncConnection GetConnection();
    }
}
