/*
 * Shows a payment summary popup bound to the given PaymentSummaryModel and lets the user delete
 * listed bill transactions. A delete tap asks for confirmation and reads the transaction from the
 * tapped label or image. Rows whose bill type contains "total" are refused. Other rows are removed
 * through the model and then broadcast via MessagingCenter. Opening, closing and delete attempts
 * are written to the audit log.
 */
using System;
using System.ComponentModel;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentSummary : PopupPage
    {

        /// <summary>
        /// Taken from FlexiDBController.DefaultManager in the constructor and passed to the audit
        /// calls.
        /// </summary>
        FlexiDBController manager;
        public INotifyPropertyChanged Model { get; set; }
        public PaymentSummary(PaymentSummaryModel model)
        {
            try {
                AuditController.AuditLog("Payment Summery", $"Opened Payment Summary popup  ", manager);

                manager = FlexiDBController.DefaultManager;

                Model = model;
                InitializeComponent();
                this.BindingContext = Model;
                // A background tap does not dismiss the popup, so it closes through ClosePopUp.
                CloseWhenBackgroundIsClicked = false;
            } catch (Exception ex) {
                 
            }
        }

        /// <summary>
        /// Shows the "Invalid Selection" alert when a total row is picked for deletion.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        // The resource templates TemplateA and TemplateB of PaymentSummary.xaml, which no list of the
        // page shows, name these taps; they have nothing to do here.
        void OnTapMoodItemSizeButton(object sender, EventArgs e) { }
        void OnTapMoodSizeButton(object sender, EventArgs e) { }
        void OnTapGratitudeItemSizeButton(object sender, EventArgs e) { }
        void OnTapGratitudeSizeButton(object sender, EventArgs e) { }
        void OnTapSpiritualSizeButton(object sender, EventArgs e) { }

        /// <summary>
        /// Logs the close, then pops the top popup from the popup navigation stack with animation.
        /// </summary>
        async void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog("Payment Summary", $"Closed Payment Summary popup  ", manager);

            await PopupNavigation.Instance.PopAsync(true);
        }

        async void SUmmaryOnDeleteButtonClicked(object sender, EventArgs eventArgs)
        {
            try
            {
                AuditController.AuditLog("Lordalia Payment", $"Attempting to delete Payment item from list ", null);

                // DisplayAlert yields true only for "Ok"; choosing "Return" leaves the list
                // unchanged.
                if (await this.DisplayAlert("Delete Confirmation Required", "Are you sure? Do you want to delete", "Ok", "Return"))
                {

                    BillTransaction billTransaction;

                    // Checks the sender's type name: a Label is read as a Label, and anything else
                    // is cast as an Image. Either way, the row's BillTransaction comes from its
                    // binding context.
                    if (sender.ToString().Contains("Label"))
                    {
                        billTransaction = (BillTransaction)(sender as Label).BindingContext;
                    }
                    else
                    {
                        billTransaction = (BillTransaction)(sender as Image).BindingContext;
                    }

                    // The check ignores case. For example, a bill type of "Grand Total" lowercases
                    // to "grand total", contains "total", and is rejected before the model is
                    // touched.
                    if (billTransaction.BillType.ToLower().Contains("total"))
                    {
                        pv.PopupAlertMethod("Invalid", "Invalid Selection", "Return");
                        return;
                    }

                    (this.BindingContext as PaymentSummaryModel).OnDelete(billTransaction);

                    // This is sent only after the model delete, so subscribers see the list as it
                    // now stands. They must use the same "LORDALIA" sender and
                    // "UpdateTransactionList" key.
                    MessagingCenter.Send<string, BillTransaction>("LORDALIA", "UpdateTransactionList", billTransaction);
                }
            }
            catch (Exception ex)
            {
                 
            }
        }
    }
}
