/*
 * Runs the end-of-day close for the logged-in user. Row differences are kept current through
 * PropertyChanged handlers on the rows. Saving looks up the user's start-of-day row, writes one
 * EODUserSummary per row tied to that SOD row's UniqueId, marks the SOD row as ended with the
 * notes and times, logs an audit entry, closes every popup and opens Login. ToDecimal is the
 * single parser for every counted amount.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// End of day: the page fills one EODValues row per payment mode; the counted amounts give the
    /// differences, and SAVE writes the EOD summary rows, closes the day's SOD row and returns to
    /// Login.
    /// </summary>
    public class EODViewModel : ViewModelBase
    {
        /// <summary>
        /// The shared alert helper, used for the missing start-of-day row and for save failures.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        ObservableCollection<EODValues> eodList = new ObservableCollection<EODValues>();
        string userName, dateStart, creditCounter, eodNotesText;
        decimal creditSales, creditDifference;
        bool buttonEnDB, runSpinnerED, creditAmountVisisbility, displaySalesHeader, cashierCreditAmt;

        public ObservableCollection<EODValues> EodList
        {
            get { return eodList; }
            set
            {
                // Handlers are attached only to the rows already in the assigned collection; a row
                // added to it afterwards gets no difference updates.
                eodList = value;
                // A counted amount gives its row's difference, counted minus system sales.
                foreach (var row in eodList)
                {
                    row.PropertyChanged += (sender, e) =>
                    {
                        // Only a Counter change recomputes the difference; changing Sales
                        // afterwards leaves Difference as it was.
                        if (e.PropertyName == "Counter")
                            row.Difference = ToDecimal(row.Counter) - row.Sales;
                    };
                }
                OnPropertyChanged("EodList");
            }
        }
        public string UserName { get { return userName; } set { userName = value; OnPropertyChanged("UserName"); } }
        public string DateStart { get { return dateStart; } set { dateStart = value; OnPropertyChanged("DateStart"); } }
        public decimal CreditSales { get { return creditSales; } set { creditSales = value; OnPropertyChanged("CreditSales"); } }
        public string CreditCounter
        {
            get { return creditCounter; }
            // CreditDifference uses CreditSales as it is at that moment, so CreditSales has to be
            // set first. For example, "1200" against credit sales of 1000 gives 200.
            set { creditCounter = value; CreditDifference = ToDecimal(value) - CreditSales; OnPropertyChanged("CreditCounter"); }
        }
        public decimal CreditDifference { get { return creditDifference; } set { creditDifference = value; OnPropertyChanged("CreditDifference"); } }
        public string EODNotesText { get { return eodNotesText; } set { eodNotesText = value; OnPropertyChanged("EODNotesText"); } }
        public bool ButtonEnDB { get { return buttonEnDB; } set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); } }
        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public bool CreditAmountVisisbility { get { return creditAmountVisisbility; } set { creditAmountVisisbility = value; OnPropertyChanged("CreditAmountVisisbility"); } }
        public bool DisplaySalesHeader { get { return displaySalesHeader; } set { displaySalesHeader = value; OnPropertyChanged("DisplaySalesHeader"); } }
        public bool CashierCreditAmt { get { return cashierCreditAmt; } set { cashierCreditAmt = value; OnPropertyChanged("CashierCreditAmt"); } }
        public ICommand EODSaveCommand { get; set; }

        public EODViewModel()
        {
            ButtonEnDB = true;
            RunSpinnerED = !ButtonEnDB;
            CashierCreditAmt = true;
            // A null user name becomes an empty string before upper-casing.
            UserName = (FlexiLocalDBController.UserInfo.UserName ?? "").ToUpper();
            // The current local time as text, fixed when the model is built.
            DateStart = DateTime.Now.ToString();

            EODSaveCommand = new Command(async () =>
            {
                var manager = FlexiDBController.DefaultManager;
                var userInfo = FlexiLocalDBController.UserInfo;
                // The button is disabled for the whole save and re-enabled on every path,
                // including the missing-SOD return.
                ButtonEnDB = false;
                RunSpinnerED = !ButtonEnDB;
                try
                {
                    var sod = await manager.SODUserSummaryDetail(userInfo.LocCode, userInfo.UserId, userInfo.POSNo);
                    // Without a start-of-day row there is no UniqueId to attach the summary to, so
                    // nothing is written.
                    if (sod == null)
                    {
                        pv.PopupAlertMethod("Oops", "Start of day not yet started please re-login", "Return");
                        ButtonEnDB = true;
                        RunSpinnerED = !ButtonEnDB;
                        return;
                    }
                    // The credit receipt count (CreditCounter) has no EODUserSummary payment code; it is not saved.
                    var rows = EodList.Select(e => new EODUserSummary
                    {
                        TenantId = userInfo.TenantID,
                        LocCode = userInfo.LocCode,
                        PosNo = userInfo.POSNo,
                        UserId = userInfo.UserId,
                        UniqueId = sod.UniqueId,
                        PaymentCode = e.PaymentCode,
                        Denomition = e.DisplayDenomination,
                        SaleSystem = e.Sales,
                        SaleValue = ToDecimal(e.Counter),
                        SaleDifference = ToDecimal(e.Counter) - e.Sales,
                        CreatedDate = DateTime.Now,
                        ModifiedDate = DateTime.Now
                    }).ToList();
                    // The summary rows are written before the SOD row is closed. If this write
                    // throws, the SOD row stays open and the catch shows the error.
                    await manager.EODUserSummaryInsertUpdateList(rows);

                    // The EOD time and the logout time are both set to now, and the notes are
                    // saved as typed, null included.
                    sod.EODEnd = true;
                    sod.EODTime = DateTime.Now;
                    sod.LogoutTime = DateTime.Now;
                    sod.UserEODNotes = EODNotesText;
                    await manager.SODUserSummaryInsertUpdate(sod);
                    AuditController.AuditLog("EOD", "EOD saved for POS " + userInfo.POSNo, manager);

                    // All popups close first, then Login opens modally over the current page.
                    await PopupNavigation.Instance.PopAllAsync(true);
                    await Application.Current.MainPage.Navigation.PushModalAsync(new Login(new LoginViewModel()));
                }
                catch (Exception ex)
                {
                    // The error is both logged and shown, and the button is re-enabled below, so
                    // the save can be run again.
                    AuditController.AuditLog("EOD Error", "Unable to save EOD due to " + ex.Message, manager);
                    pv.PopupAlertMethod("Failed", "Unable Save due to " + ex.Message, "Return");
                }
                ButtonEnDB = true;
                RunSpinnerED = !ButtonEnDB;
            });
        }

        /// <summary>
        /// Parses with decimal.TryParse in the current culture. Null, empty or non-numeric text
        /// gives 0, so a blank counter saves a difference equal to minus the system sales.
        /// </summary>
        static decimal ToDecimal(string value)
        {
            decimal result;
            return decimal.TryParse(value, out result) ? result : 0;
        }
    }
}
