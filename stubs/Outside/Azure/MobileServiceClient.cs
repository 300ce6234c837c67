// Stands in for the Azure Mobile Apps client (MobileServiceClient, its remote tables and errors), talking to the Server's /tables routes.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.Sync;

namespace Microsoft.WindowsAzure.MobileServices
{
    public class MobileServiceClient
    {
        readonly HttpClient http = new HttpClient();
        readonly string url;

        public MobileServiceClient(string applicationUrl)
        {
            url = (applicationUrl ?? "").TrimEnd('/');
            SyncContext = new MobileServiceSyncContext();
        }

        public MobileServiceSyncContext SyncContext { get; }

        public IMobileServiceSyncTable<T> GetSyncTable<T>()
        {
            return new MobileServiceSyncTable<T>(SyncContext, new MobileServiceTable<T>(this));
        }

        public IMobileServiceTable<T> GetTable<T>()
        {
            return new MobileServiceTable<T>(this);
        }

        internal async Task<(int Status, string Body)> SendAsync(HttpMethod method, string path, string json)
        {
            var request = new HttpRequestMessage(method, url + path);
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            using (var response = await http.SendAsync(request))
            {
                return ((int)response.StatusCode, await response.Content.ReadAsStringAsync());
            }
        }
    }

    /// <summary>
    /// Empty here: unlike the Azure client's remote table, it offers the app no read, insert or
    /// update calls.
    /// </summary>
    public interface IMobileServiceTable<T>
    {
    }

    /// <summary>
    /// The server's copy of one table: {url}/tables/{type name}.
    /// </summary>
    class MobileServiceTable<T> : IMobileServiceTable<T>
    {
        readonly MobileServiceClient client;

        internal MobileServiceTable(MobileServiceClient client)
        {
            this.client = client;
        }

        internal Task<(int Status, string Body)> SendAsync(HttpMethod method, string suffix, string json)
        {
            return client.SendAsync(method, "/tables/" + typeof(T).Name + suffix, json);
        }
    }

    public class MobileServiceInvalidOperationException : Exception
    {
        public MobileServiceInvalidOperationException(string message) : base(message)
        {
        }
    }
}
