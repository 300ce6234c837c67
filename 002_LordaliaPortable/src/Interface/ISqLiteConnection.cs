using SQLite;

namespace Lordalia.Portable.Interface
{
    /// <summary>
    /// The platform's SQLite database file (SQLite_Android on Android).
    /// </summary>
    public interface ISqLiteConnection
    {
        SQLiteConnection GetConnection();
        SQLiteAsyncConnection GetAsyncConnection();
    }
}
