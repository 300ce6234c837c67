/*
 * Shows and saves the weighing scale's port from the tenant record. TEST listens for the
 * "WeighnData" message and puts each weight that arrives in QtyentryStr, and Save stores the port,
 * stops listening and closes the popups.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Rg.Plugins.Popup.Services;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Weighing machine settings: the scale's port, saved in the tenant record, and a test read
    /// that shows the next weight the scale sends ("WeighnData" from the App).
    /// </summary>
    public class WeignMachineViewModel : ViewModelBase
    {
        string selectedPort, qtyentryStr;

        public string SelectedPort { get { return selectedPort; } set { selectedPort = value; OnPropertyChanged("SelectedPort"); } }
        public string QtyentryStr { get { return qtyentryStr; } set { qtyentryStr = value; OnPropertyChanged("QtyentryStr"); } }
        public ICommand TestPortCommand { get; set; }
        public ICommand SavePortCommand { get; set; }

        public WeignMachineViewModel()
        {
            SelectedPort = FlexiLocalDBController.Instance.GetTenantAPIURLInfo().Port;

            TestPortCommand = new Command(() =>
            {
                QtyentryStr = "";
                // Unsubscribing first keeps repeated taps on TEST down to one subscription.
                MessagingCenter.Unsubscribe<App, string>(this, "WeighnData");
                MessagingCenter.Subscribe<App, string>(this, "WeighnData", (sender, arg) =>
                {
                    // Posted to the main thread, which then updates the bound entry.
                    Device.BeginInvokeOnMainThread(() => { QtyentryStr = arg; });
                });
            });

            SavePortCommand = new Command(async () =>
            {
                try
                {
                    var tenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    tenantInfo.Port = SelectedPort;
                    FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(tenantInfo);
                    // Stops the test readings once the settings are saved; without it this view
                    // model would keep receiving weights.
                    MessagingCenter.Unsubscribe<App, string>(this, "WeighnData");
                    await PopupNavigation.Instance.PopAllAsync(true);
                }
                catch (Exception ex)
                {
                    // On failure the popups stay open and only the audit log records it.
                    AuditController.AuditLog("WeighMachineSettings", "Unable to save port due to " + ex.Message);
                }
            });
        }
    }
}
