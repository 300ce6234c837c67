/*
 * Backs a bill refund screen: it keeps the list, selection and busy flags, and its command, after
 * a selection check, logs the choice, clears the status text and broadcasts the bill number for
 * subscribers to act on.
 */
using Lordalia.Portable.Controller;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Lists the bills that can be refunded; the picked bill goes to the sales screen as
    /// "BillRefund", which opens refund mode on it.
    /// </summary>
    public class BillRefundViewModel : ViewModelBase
    {
        BillCancelModel selectedBillItem;
        ObservableCollection<BillCancelModel> billItems;
        bool runSpinnerED;
        bool buttonEnDB;
        /// <summary>
        /// BillsListEnability is set true in the constructor, so the list is usable at once;
        /// ProcessText is emptied each time a refund is requested.
        /// </summary>
        bool billsListEnability;
        string processText;
        Popup_ViewModel pv = new Popup_ViewModel();

        public BillCancelModel SelectedBillItem { get { return selectedBillItem; } set { selectedBillItem = value; OnPropertyChanged("SelectedBillItem"); } }
        public ObservableCollection<BillCancelModel> BillItems { get { return billItems; } set { billItems = value; OnPropertyChanged("BillItems"); } }
        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public bool ButtonEnDB { get { return buttonEnDB; } set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); } }
        public bool BillsListEnability { get { return billsListEnability; } set { billsListEnability = value; OnPropertyChanged("BillsListEnability"); } }
        public string ProcessText { get { return processText; } set { processText = value; OnPropertyChanged("ProcessText"); } }
        public Command BillRefundCommand { get; set; }

        public BillRefundViewModel()
        {
            ButtonEnDB = true;
            BillsListEnability = true;
            BillItems = new ObservableCollection<BillCancelModel>();
            BillRefundCommand = new Command(async () =>
            {
                // No selection means an alert and an early return, with no audit entry and no
                // message.
                if (SelectedBillItem == null)
                {
                    pv.PopupAlertMethod("Required", "Please select one item from the list", "Return");
                    return;
                }
                await GetBillRefundDataWithBillNo(SelectedBillItem.BillNo);
            });
        }

        public Task GetBillRefundDataWithBillNo(string strBillNo)
        {
            try
            {
                AuditController.AuditLog("Bill Refund", "Selected bill " + strBillNo + " for refund");
                // Cleared before the send, so status text from an earlier refund is gone before
                // subscribers start handling this one.
                ProcessText = string.Empty;
                // MessagingCenter invokes subscribers synchronously within Send, so this returns
                // only after the synchronous part of each refund handler has run.
                MessagingCenter.Send<string, string>("LORDALIA", "BillRefund", strBillNo);
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, and a completed task is returned either
                // way, so an awaiting caller never sees a failure.
                AuditController.AuditLog("Bill Refund", "Exception at GetBillRefundDataWithBillNo with error Msg : " + ex.Message);
            }
            return Task.CompletedTask;
        }
    }
}
