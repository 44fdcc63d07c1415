/*
 * Returns the SQLiteAsyncConnection that database code works through.
 */
using SQLite;

namespace TORDALOR.Interfaces
{
    public interface ISQLite
    {
        SQLiteAsyncConnection GetConnection();
    }
}
