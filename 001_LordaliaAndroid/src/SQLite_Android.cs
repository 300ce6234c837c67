/*
 * Supplies SQLite connections on Android to one database file in the app's personal documents
 * folder, and can delete that file. GetConnection and GetAsyncConnection open a new connection on
 * every call.
 */
using System;
using System.IO;
using Lordalia.Portable.Interface;
using SQLite;

namespace Lordalia.Android
{
    public class SQLite_Android: ISqLiteConnection
    {
        private SQLiteConnectionWithLock _conn;

        public SQLite_Android()
        {

        } 
        public SQLiteConnection GetConnection()
        {  
                const string sqliteFilename = "PRANADB.db3";
                // The true argument makes sqlite-net store DateTime values as ticks.
                var conn = new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), sqliteFilename), true);
                return conn;
        }

        /// <summary>
        /// Same path that GetConnection and GetAsyncConnection build inline.
        /// </summary>
        private static string GetDatabasePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "PRANADB.db3");
        }

        public SQLiteAsyncConnection GetAsyncConnection()
        {
            return new SQLiteAsyncConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "PRANADB.db3"), true);
        }

        public void DeleteDatabase()
        {
            var dbFilePath = GetDatabasePath();

            // Closing first releases the file before deletion; a failing close is ignored so the
            // delete still runs.
            try
            {
                // Close the connection if it's open
                if (_conn != null)
                {
                    _conn.Close();
                }
            }
            catch
            {

            }

            // Delete the actual physical database file
            if (File.Exists(dbFilePath))
            {
                File.Delete(dbFilePath);
            }

            // Reset the connection so next time it connects we get a new fresh database
            _conn = null;
        }

        public void CloseConnection()
        {
            if (_conn != null)
            {
                _conn.Close();
                _conn.Dispose();
                _conn = null;
                // Forcing a collection and waiting on finalizers lets unreferenced connection
                // objects release their native handles now.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            } 
        }
    }
}
