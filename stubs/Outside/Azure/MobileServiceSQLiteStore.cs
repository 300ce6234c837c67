// Stands in for the Azure Mobile Apps offline store (MobileServiceSQLiteStore): a sqlite-net file with one Id/Json table per defined type and a queue of pending operations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;

namespace Microsoft.WindowsAzure.MobileServices.Sync
{
    public class MobileServiceSQLiteStore
    {
        readonly string path;
        readonly List<string> tables = new List<string>();
        SQLiteConnection db;

        /// <summary>
        /// A relative path is taken in the app's data folder, where the Android head keeps its
        /// other SQLite files.
        /// </summary>
        public MobileServiceSQLiteStore(string path)
        {
            this.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), path);
        }

        public void DefineTable<T>()
        {
            // Tables are only created in Open, so one defined later gets none; the Azure store
            // throws when a table is defined after initialization.
            tables.Add(typeof(T).Name);
        }

        internal void Open()
        {
            db = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
            db.CreateTable<PendingOperation>();
            foreach (var table in tables)
            {
                // Each row is kept whole as JSON under its Id, where the Azure store gives each
                // property its own column.
                db.Execute($"CREATE TABLE IF NOT EXISTS \"{table}\" (Id TEXT PRIMARY KEY NOT NULL, Json TEXT NOT NULL)");
            }
        }

        internal static string IdOf(JObject row)
        {
            return (string)row.GetValue("Id", StringComparison.OrdinalIgnoreCase);
        }

        internal List<string> Rows(string table)
        {
            return db.Query<StoredRow>($"SELECT Id, Json FROM \"{table}\"").Select(r => r.Json).ToList();
        }

        internal void Save(string table, JObject row)
        {
            db.Execute($"INSERT OR REPLACE INTO \"{table}\" (Id, Json) VALUES (?, ?)", IdOf(row), row.ToString(Formatting.None));
        }

        internal void Delete(string table, string id)
        {
            db.Execute($"DELETE FROM \"{table}\" WHERE Id = ?", id);
        }

        internal void Enqueue(PendingOperation operation)
        {
            db.Insert(operation);
        }

        internal List<PendingOperation> Pending(string table)
        {
            return db.Table<PendingOperation>().Where(o => o.TableName == table).OrderBy(o => o.Seq).ToList();
        }

        internal void Dequeue(PendingOperation operation)
        {
            db.Delete(operation);
        }
    }

    class StoredRow
    {
        public string Id { get; set; }
        public string Json { get; set; }
    }

    class PendingOperation
    {
        [PrimaryKey, AutoIncrement]
        public int Seq { get; set; }
        public string TableName { get; set; }
        public MobileServiceTableOperationKind Kind { get; set; }
        public string ItemId { get; set; }
        public string Json { get; set; }
    }
}
