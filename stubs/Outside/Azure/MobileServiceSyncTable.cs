// Stands in for the Azure Mobile Apps offline sync (MobileServiceSyncContext, IMobileServiceSyncTable): local rows in the SQLite store, pushed and pulled over HTTP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.WindowsAzure.MobileServices.Sync
{
    public class MobileServiceSyncContext
    {
        internal MobileServiceSQLiteStore Store { get; private set; }

        public Task InitializeAsync(MobileServiceSQLiteStore store)
        {
            Store = store;
            try
            {
                store.Open();
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }
        }
    }

    public interface IMobileServiceSyncTable<T>
    {
        Task InsertAsync(T item);
        Task UpdateAsync(T item);
        IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);
        IMobileServiceTableQuery<T> CreateQuery();
        Task<IEnumerable<T>> ToEnumerableAsync();
        Task PullAsync(string queryId, IMobileServiceTableQuery<T> query);
    }

    class MobileServiceSyncTable<T> : IMobileServiceSyncTable<T>
    {
        static readonly HttpMethod Patch = new HttpMethod("PATCH");
        readonly MobileServiceSyncContext context;
        readonly MobileServiceTable<T> remote;
        readonly string name = typeof(T).Name;

        internal MobileServiceSyncTable(MobileServiceSyncContext context, MobileServiceTable<T> remote)
        {
            this.context = context;
            this.remote = remote;
        }

        public Task InsertAsync(T item)
        {
            var id = typeof(T).GetProperty("Id");
            if (string.IsNullOrEmpty((string)id.GetValue(item)))
            {
                id.SetValue(item, Guid.NewGuid().ToString());
            }
            return Write(MobileServiceTableOperationKind.Insert, item);
        }

        public Task UpdateAsync(T item)
        {
            return Write(MobileServiceTableOperationKind.Update, item);
        }

        Task Write(MobileServiceTableOperationKind kind, T item)
        {
            var row = JObject.FromObject(item);
            context.Store.Save(name, row);
            context.Store.Enqueue(new PendingOperation { TableName = name, Kind = kind, ItemId = MobileServiceSQLiteStore.IdOf(row), Json = row.ToString(Formatting.None) });
            return Task.CompletedTask;
        }

        public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            return new MobileServiceTableQuery<T>(this, predicate);
        }

        public IMobileServiceTableQuery<T> CreateQuery()
        {
            return new MobileServiceTableQuery<T>(this, null);
        }

        public Task<IEnumerable<T>> ToEnumerableAsync()
        {
            return Task.FromResult<IEnumerable<T>>(context.Store.Rows(name).Select(JsonConvert.DeserializeObject<T>).ToList());
        }

        /// <summary>
        /// Pushes this table's pending operations, then fetches the server's rows for the query's
        /// parameters into the local store. The query id names the pull only.
        /// </summary>
        public async Task PullAsync(string queryId, IMobileServiceTableQuery<T> query)
        {
            // Only this table's pending operations are pushed here, whereas the SDK's implicit
            // push, made before pulling a table with pending changes, pushes every table in the
            // sync context.
            await PushAsync();
            var parameters = ((MobileServiceTableQuery<T>)query).Parameters ?? new Dictionary<string, string>();
            var search = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
            // Only the query's parameters reach the server here, in one unpaged GET; the SDK turns
            // the query's Where filter into an OData $filter and pages through the results with
            // $skip and $top.
            var response = await remote.SendAsync(HttpMethod.Get, search.Length == 0 ? "" : "?" + search, null);
            if (response.Status != 200)
            {
                throw new MobileServiceInvalidOperationException($"Pull of {name} failed: HTTP {response.Status} {response.Body}");
            }
            foreach (JObject row in JArray.Parse(response.Body))
            {
                context.Store.Save(name, row);
            }
        }

        async Task PushAsync()
        {
            var errors = new List<MobileServiceTableOperationError>();
            foreach (var operation in context.Store.Pending(name))
            {
                var response = operation.Kind == MobileServiceTableOperationKind.Insert
                    ? await remote.SendAsync(HttpMethod.Post, "", operation.Json)
                    : await remote.SendAsync(Patch, "/" + Uri.EscapeDataString(operation.ItemId), operation.Json);
                if (response.Status == 200)
                {
                    context.Store.Save(name, JObject.Parse(response.Body));
                    context.Store.Dequeue(operation);
                }
                else
                {
                    var serverRow = response.Status == 409 || response.Status == 412 ? JObject.Parse(response.Body) : null;
                    errors.Add(new MobileServiceTableOperationError(context.Store, operation, serverRow));
                }
            }
            if (errors.Count > 0)
            {
                throw new MobileServicePushFailedException(new MobileServicePushCompletionResult { Errors = errors });
            }
        }
    }
}
