/*
 * Holds the list, selection and busy flags of a bill cancellation screen; its command checks that
 * a bill is picked, writes an audit entry and broadcasts the bill number through MessagingCenter,
 * so the loading is done by whatever subscribes.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Lists the bills that can be cancelled; the picked bill goes to the sales screen as
    /// "BillCancel", which loads it in cancel mode.
    /// </summary>
    public class BillCancellationViewModel : ViewModelBase
    {
        BillCancelModel selectedBillItem;
        ObservableCollection<BillCancelModel> billItems;
        bool runSpinnerED;
        bool buttonEnDB;
        bool cancelBillButtonVisibility;
        /// <summary>
        /// Popup helper used for the no-selection alert.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();

        public BillCancelModel SelectedBillItem { get { return selectedBillItem; } set { selectedBillItem = value; OnPropertyChanged("SelectedBillItem"); } }
        public ObservableCollection<BillCancelModel> BillItems { get { return billItems; } set { billItems = value; OnPropertyChanged("BillItems"); } }
        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public bool ButtonEnDB { get { return buttonEnDB; } set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); } }
        public bool CancelBillButtonVisibility { get { return cancelBillButtonVisibility; } set { cancelBillButtonVisibility = value; OnPropertyChanged("CancelBillButtonVisibility"); } }
        public Command BillCancelCommand { get; set; }

        /// <summary>
        /// BillItems starts as an empty collection and ButtonEnDB as true, so the bound list shows
        /// nothing until items are added to it.
        /// </summary>
        public BillCancellationViewModel(CustomerMasterLocal customer)
        {
            ButtonEnDB = true;
            BillItems = new ObservableCollection<BillCancelModel>();
            BillCancelCommand = new Command(async () =>
            {
                // With no bill picked, an alert is raised and nothing is logged or sent.
                if (SelectedBillItem == null)
                {
                    pv.PopupAlertMethod("Required", "Please select one item from the list", "Return");
                    return;
                }
                await GetBillCancelDataWithBillNo(SelectedBillItem.BillNo);
            });
        }

        /// <summary>
        /// Runs synchronously and returns an already finished task, so the await in the command
        /// adds no delay.
        /// </summary>
        public Task GetBillCancelDataWithBillNo(string strBillNo)
        {
            try
            {
                AuditController.AuditLog("Bill Cancellation", "Selected bill " + strBillNo + " for cancellation");
                // The sender is the string "LORDALIA", so a subscriber must register for a string
                // sender with a string argument to receive the bill number.
                MessagingCenter.Send<string, string>("LORDALIA", "BillCancel", strBillNo);
            }
            catch (Exception ex)
            {
                // An exception from the log call or the send is itself logged instead of faulting
                // the returned task.
                AuditController.AuditLog("Bill Cancellation", "Exception at GetBillCancelDataWithBillNo with error Msg : " + ex.Message);
            }
            return Task.CompletedTask;
        }
    }
}
