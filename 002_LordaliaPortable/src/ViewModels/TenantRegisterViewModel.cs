/*
 * Takes the tenant id the user entered, fetches that tenant's record from the registration URL,
 * and on success stores it locally, points the app's API base at the tenant's URL, logs the event
 * and opens the store list. ProcessText carries each outcome to the page, while TenantEnabled and
 * RunSpinner mark a registration in progress.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// First-run registration: reads the tenant's record from the registration service, stores it
    /// and opens the store list.
    /// </summary>
    public class TenantRegisterViewModel : ViewModelBase
    {
        string tenantId, processText;
        bool tenantEnabled, runSpinner;

        public string TenantId { get { return tenantId; } set { tenantId = value; OnPropertyChanged("TenantId"); } }
        public string ProcessText { get { return processText; } set { processText = value; OnPropertyChanged("ProcessText"); } }
        public bool TenantEnabled { get { return tenantEnabled; } set { tenantEnabled = value; OnPropertyChanged("TenantEnabled"); } }
        public bool RunSpinner { get { return runSpinner; } set { runSpinner = value; OnPropertyChanged("RunSpinner"); } }
        public ICommand TenantRegisterCommand { get; set; }

        public TenantRegisterViewModel()
        {
            // Starts enabled; the command turns it off while it runs.
            TenantEnabled = true;
            TenantRegisterCommand = new Command(async () =>
            {
                // The Enter key and the entry's Completed both run this; one registration at a time.
                if (!TenantEnabled)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(TenantId))
                {
                    ProcessText = "Please Enter Tenant ID";
                    return;
                }
                // Cleared before the first await so a second trigger returns at the guard above.
                TenantEnabled = false;
                RunSpinner = true;
                ProcessText = "Verifying Tenant ID";
                try
                {
                    var client = new HttpClient();
                    // The id is trimmed and escaped before it becomes the last path segment.
                    var response = await client.GetAsync(new Uri(Constants.TenantReadURL + "/" + Uri.EscapeDataString(TenantId.Trim())));
                    // A non-success status is treated like an empty reply.
                    var tenant = response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<TenantAPIURLInfo>(await response.Content.ReadAsStringAsync()) : null;
                    // A record without an API URL is rejected, since that URL becomes the app's
                    // API base below.
                    if (tenant == null || string.IsNullOrWhiteSpace(tenant.TenantAPIUrl))
                    {
                        ProcessText = "Invalid Tenant ID";
                    }
                    else
                    {
                        // Stored before the URL is switched, so the local record and the running
                        // app agree.
                        FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(tenant);
                        // Set before the store list is built: it and the Azure client read it.
                        Constants.ApplicationURL = tenant.TenantAPIUrl;
                        AuditController.AuditLog("Tenant Registration", "Registered tenant " + tenant.TenantId);
                        ProcessText = "";
                        await PopupNavigation.Instance.PushAsync(new StoreList(new StoreListViewModel()));
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures of the request and of reading or storing the reply alike;
                    // the user sees one message.
                    ProcessText = "Unable to reach the registration service";
                }
                // Reached on every path, so the entry and button come back after a failure.
                RunSpinner = false;
                TenantEnabled = true;
            });
        }
    }
}
