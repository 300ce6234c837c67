// Stands in for the Azure Mobile Apps push errors (MobileServicePushFailedException, PushResult, MobileServiceTableOperationError).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Microsoft.WindowsAzure.MobileServices.Sync
{
    /// <summary>
    /// The Azure enum also has Delete; only these two kinds exist here.
    /// </summary>
    public enum MobileServiceTableOperationKind
    {
        Insert,
        Update
    }

    public class MobileServicePushFailedException : Exception
    {
        public MobileServicePushFailedException(MobileServicePushCompletionResult pushResult)
            : base("Push operation has failed. See the PushResult for details.")
        {
            PushResult = pushResult;
        }

        public MobileServicePushCompletionResult PushResult { get; }
    }

    public class MobileServicePushCompletionResult
    {
        public IReadOnlyCollection<MobileServiceTableOperationError> Errors { get; internal set; }
    }

    /// <summary>
    /// One pending operation the server refused. It stays queued until it is cancelled.
    /// </summary>
    public class MobileServiceTableOperationError
    {
        readonly MobileServiceSQLiteStore store;
        readonly PendingOperation operation;

        internal MobileServiceTableOperationError(MobileServiceSQLiteStore store, PendingOperation operation, JObject result)
        {
            this.store = store;
            this.operation = operation;
            Result = result;
            Item = JObject.Parse(operation.Json);
        }

        public MobileServiceTableOperationKind OperationKind => operation.Kind;
        public string TableName => operation.TableName;
        /// <summary>The server's copy of the row on a conflict, else null.</summary>
        public JObject Result { get; }
        public JObject Item { get; }

        public Task CancelAndUpdateItemAsync(JObject item)
        {
            // The work is done before returning, so the task is always already complete.
            store.Dequeue(operation);
            store.Save(operation.TableName, item);
            return Task.CompletedTask;
        }

        public Task CancelAndDiscardItemAsync()
        {
            store.Dequeue(operation);
            store.Delete(operation.TableName, operation.ItemId);
            return Task.CompletedTask;
        }
    }
}
