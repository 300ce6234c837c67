/*
 * Shows a modal popup for holding a bill: the constructor binds the given view model, keeps the
 * popup open against background taps and the back button, and focuses the holdText entry.
 * Finishing input in holdText runs the view model's SaveHoldBillCommand, while both button
 * handlers just pop the popup, logging an audit entry on close.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Telerik.XamarinForms.Primitives;
using Lordalia.Portable.ViewModels;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HoldBill : PopupPage
    {
        private FlexiDBController manager;

        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }

        public HoldBill(HoldBillViewModel model)
        {
            try
            {
                AuditController.AuditLog("HoldBill", "Opened  HoldBill popup ", manager);
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // Queued on the main thread so focus is requested after the constructor returns.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    holdText.Focus();
                });
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {

            }
        }
        protected async override void OnAppearing()
        {
            try
            {
                // The short delay lets the popup be shown before focus is set again.
                await Task.Delay(100);
                holdText.Focus();
            }
            catch (Exception ex)
            {

            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back button, so back does not close the popup.
            return true;
        }
        private void SaveItemPopUp(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }

        private void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog("HoldBill", "Closed  HoldBill popup ", manager);
            PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// Relies on BindingContext being the HoldBillViewModel set in the constructor.
        /// </summary>
        private void HoldText_Completed(object sender, EventArgs e)
        {
            (BindingContext as Portable.ViewModels.HoldBillViewModel).SaveHoldBillCommand.Execute(null);
        }
    }
}
