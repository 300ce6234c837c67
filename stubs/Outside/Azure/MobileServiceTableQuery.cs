// Stands in for the Azure Mobile Apps client's table query (IMobileServiceTableQuery): a filter on the local rows plus the parameters a pull sends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.Sync;

namespace Microsoft.WindowsAzure.MobileServices
{
    public interface IMobileServiceTableQuery<T>
    {
        IMobileServiceTableQuery<T> WithParameters(IDictionary<string, string> parameters);
        Task<IEnumerable<T>> ToEnumerableAsync();
    }

    class MobileServiceTableQuery<T> : IMobileServiceTableQuery<T>
    {
        readonly MobileServiceSyncTable<T> table;
        readonly Func<T, bool> predicate;

        internal MobileServiceTableQuery(MobileServiceSyncTable<T> table, Expression<Func<T, bool>> predicate)
        {
            this.table = table;
            this.predicate = predicate?.Compile();
        }

        internal IDictionary<string, string> Parameters { get; private set; }

        public IMobileServiceTableQuery<T> WithParameters(IDictionary<string, string> parameters)
        {
            // This replaces the whole parameter set and changes this query itself, whereas the SDK
            // adds these keys to any parameters already set on the query.
            Parameters = parameters;
            return this;
        }

        public async Task<IEnumerable<T>> ToEnumerableAsync()
        {
            var rows = await table.ToEnumerableAsync();
            return predicate == null ? rows : rows.Where(predicate).ToList();
        }
    }
}
