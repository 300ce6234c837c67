/*
 * Takes a repayment against a credit customer's balance. GetCreditCustomerDetails asks the server
 * for the customer of a mobile number and keeps that customer's code and available balance.
 * UpdateCommand then checks the entered amount against that balance, posts a CreditReceipt to the
 * server, stores the same receipt locally and adds the amount to the user's start-of-day credit
 * total. CancelCommand returns the popup to the customer list and zeroes the amount and balance,
 * and UpdateCommand calls it after a successful receipt. The customer code is kept only in a
 * private field, so a lookup has to run before UpdateCommand.
 */
using Plugin.Connectivity;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Credit receipt popup: a customer picked from the list, the server's balance for them, and
    /// the amount paid by cash, card or wallet.
    /// </summary>
    public class CreditReceiptViewModel : ViewModelBase
    {
        /// <summary>
        /// Visibility flags the page binds to. The customer list and the customer info panel are
        /// swapped against each other, the three payment panels follow SelectedPayment, and
        /// RunSpinnerED drives the busy indicator during the server lookup.
        /// </summary>
        bool customersListVisibility, customerInfoVisibility, cashDivVisibility, cardDivVisibility, walletDivVisibility, runSpinnerED, buttonEnDB;
        /// <summary>
        /// customerCode has no public property: GetCreditCustomerDetails writes it and
        /// UpdateCommand copies it into the receipt's Cust_Code.
        /// </summary>
        string customerName, mobileNo, email, cardNo, phoneNo, walletOTP, selectedPayment, customerCode;
        decimal amount, creditAmount, utilisedAmount, availableBalance;
        /// <summary>
        /// The shared alert helper; every validation and network message of this model goes through
        /// it.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();

        public bool CustomersListVisibility { get { return customersListVisibility; } set { customersListVisibility = value; OnPropertyChanged("CustomersListVisibility"); } }
        public bool CustomerInfoVisibility { get { return customerInfoVisibility; } set { customerInfoVisibility = value; OnPropertyChanged("CustomerInfoVisibility"); } }
        public bool CashDivVisibility { get { return cashDivVisibility; } set { cashDivVisibility = value; OnPropertyChanged("CashDivVisibility"); } }
        public bool CardDivVisibility { get { return cardDivVisibility; } set { cardDivVisibility = value; OnPropertyChanged("CardDivVisibility"); } }
        public bool WalletDivVisibility { get { return walletDivVisibility; } set { walletDivVisibility = value; OnPropertyChanged("WalletDivVisibility"); } }
        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public bool ButtonEnDB { get { return buttonEnDB; } set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); } }
        public string CustomerName { get { return customerName; } set { customerName = value; OnPropertyChanged("CustomerName"); } }
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; OnPropertyChanged("MobileNo"); } }
        public string Email { get { return email; } set { email = value; OnPropertyChanged("Email"); } }
        public string CardNo { get { return cardNo; } set { cardNo = value; OnPropertyChanged("CardNo"); } }
        public string PhoneNo { get { return phoneNo; } set { phoneNo = value; OnPropertyChanged("PhoneNo"); } }
        public string WalletOTP { get { return walletOTP; } set { walletOTP = value; OnPropertyChanged("WalletOTP"); } }
        public decimal Amount { get { return amount; } set { amount = value; OnPropertyChanged("Amount"); } }
        public decimal CreditAmount { get { return creditAmount; } set { creditAmount = value; OnPropertyChanged("CreditAmount"); } }
        public decimal UtilisedAmount { get { return utilisedAmount; } set { utilisedAmount = value; OnPropertyChanged("UtilisedAmount"); } }
        public decimal AvailableBalance { get { return availableBalance; } set { availableBalance = value; OnPropertyChanged("AvailableBalance"); } }
        /// <summary>
        /// The three entries must match the comparisons in the SelectedPayment setter exactly, case
        /// included, or no payment panel shows for them.
        /// </summary>
        public List<string> PaymentTyeList { get; set; }

        /// <summary>
        /// "Cash", "Card" or "Wallet": shows that payment's fields only.
        /// </summary>
        public string SelectedPayment
        {
            get { return selectedPayment; }
            set
            {
                selectedPayment = value;
                OnPropertyChanged("SelectedPayment");
                // Each flag is a plain equality test, so any other value, null included, hides all
                // three panels.
                CashDivVisibility = value == "Cash";
                CardDivVisibility = value == "Card";
                WalletDivVisibility = value == "Wallet";
            }
        }
        public Command UpdateCommand { get; set; }
        public Command CancelCommand { get; set; }

        public CreditReceiptViewModel()
        {
            ButtonEnDB = true;
            CustomersListVisibility = true;
            PaymentTyeList = new List<string> { "Cash", "Card", "Wallet" };
            UpdateCommand = new Command(async () =>
            {
                // An amount of zero, or one above the looked-up balance, only raises an alert.
                // With AvailableBalance 500, Amount 600 is refused and 500 is accepted.
                if (Amount == 0 || Amount > AvailableBalance)
                {
                    pv.PopupAlertMethod("Alert", Amount == 0 ? "The amount should not be equal to zero" : "The amount is higher than the available balance of " + AvailableBalance, "Return");
                    return;
                }
                try
                {
                    var user = FlexiLocalDBController.UserInfo;
                    // The receipt records the balance before and after. With AvailableBalance 500
                    // and Amount 200, CreditAmount is 500, UtilisedAmount and PaidAmount are 200,
                    // and AvailableBalance is 300. Convert.ToInt32 throws on a POSNo that is not a
                    // whole number, which lands in the catch below before anything is posted.
                    var receipt = new CreditReceipt
                    {
                        Id = Guid.NewGuid().ToString(), Cust_Code = customerCode, CreditAmount = AvailableBalance, UtilisedAmount = Amount, AvailableBalance = AvailableBalance - Amount,
                        PaidAmount = Amount, PaymentCode = SelectedPayment, Userid = user.UserId, PosMachineNo = Convert.ToInt32(user.POSNo), LocCode = user.LocCode, CreatedAt = DateTime.Now
                    };
                    // The server's CreditReceipt table: the customer's balance there drops by the receipt.
                    (await new HttpClient().PostAsync(new Uri(Constants.ApplicationURL + "/tables/CreditReceipt"), new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(receipt), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
                    // Reached only after the server accepted the receipt, because
                    // EnsureSuccessStatusCode throws on any non-success status and so skips the
                    // local insert, the SOD update and the reset.
                    FlexiLocalDBController.Instance.CreditReceiptLocalInsert(receipt);
                    // The start-of-day row of this user, location and POS carries a running credit
                    // amount; the receipt amount is added to it and written back.
                    var sod = await FlexiDBController.DefaultManager.SODUserSummaryDetail(user.LocCode, user.UserId, user.POSNo);
                    sod.CreditAmount += Amount;
                    await FlexiDBController.DefaultManager.InsertUpdateCreditAmtInSODUserSummary(sod);
                    AuditController.AuditLog("Credit Receipt", "Update for " + MobileNo + " with amount " + Amount);
                    // CancelCommand is assigned after this lambda is built, but the lambda reads
                    // it only when it runs, and by then the constructor has finished.
                    CancelCommand.Execute(null);
                }
                catch (Exception ex)
                {
                    // A failure is only logged: no alert is shown, and the popup keeps its
                    // customer and amount.
                    AuditController.AuditLog("Lordalia CreditReceipt", "Exception at UpdateCommand with error msg :" + ex.Message);
                }
            });
            // Returns to the customer list. Amount and AvailableBalance go to zero, so
            // UpdateCommand refuses every amount until a new lookup sets a balance.
            CancelCommand = new Command(() =>
            {
                CustomerInfoVisibility = false;
                CustomersListVisibility = true;
                Amount = 0;
                AvailableBalance = 0;
            });
        }

        /// <summary>
        /// The customer's credit balance from the server; the customer list comes back when there
        /// is none.
        /// </summary>
        public async Task GetCreditCustomerDetails(string strMobileNo)
        {
            try
            {
                // The spinner is cleared on every path: on success just before the early return,
                // otherwise by the lines after the catch.
                RunSpinnerED = true;
                // Being offline and the server being unreachable get different messages;
                // reachability is tried on port 80 with a 5000 ms timeout.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                }
                else if (!await CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000))
                {
                    pv.PopupAlertMethod("Network Error", "Bad internet connectivity", "OK");
                }
                else
                {
                    FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    // The mobile number goes into the query string as given.
                    HttpResponseMessage response = await new HttpClient().GetAsync(new Uri(Constants.ApplicationURL + "/api/CustomerAPI/Get?zumo-api-version=2.0.0&MobileNo=" + strMobileNo));
                    // The body is a JSON string whose text is itself JSON, so it is unwrapped to a
                    // plain string here and parsed into a list below.
                    string outputMessage = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync());
                    // An empty result arrives as the text "[]". That case and a failed status both
                    // show the invalid-number alert and then reach the reset below.
                    if (response.IsSuccessStatusCode && outputMessage != "[]")
                    {
                        CustomerDetails customerDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CustomerDetails>>(outputMessage).FirstOrDefault();
                        customerCode = customerDetails.CustCode;
                        // Only the first customer of the list is used, and its balance becomes the
                        // ceiling that UpdateCommand checks amounts against.
                        AvailableBalance = customerDetails.AvailableBalance;
                        // The early return skips the reset below, so the list and info visibility
                        // stay as they were.
                        RunSpinnerED = false;
                        return;
                    }
                    pv.PopupAlertMethod("Info", "Please Enter Valid Mobile Number.", "Return");
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia CreditReceipt", "Exception at GetCreditCustomerDetails with error msg :" + ex.Message);
            }
            // Failed lookups, network errors and caught exceptions all end here: spinner off,
            // customer info hidden, customer list shown.
            RunSpinnerED = false;
            CustomerInfoVisibility = false;
            CustomersListVisibility = true;
        }
    }
}
