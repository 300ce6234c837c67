/*
 * Adds the customer typed into CustomerPage. After a length check on the mobile number, it writes
 * a short local record, then sends the full record to the server. It then either hands the new
 * customer to the sales screen by message and closes all popups, or closes the modal page. The
 * create button and the spinner are kept opposite to each other and are reset after each attempt,
 * whatever its outcome.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Interface;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Creates a customer from CustomerPage's fields; from the sales screen ("sales") the new
    /// customer is handed to the sale.
    /// </summary>
    public class CustomerViewModel : CustomerMasterVM
    {
        /// <summary>
        /// RunSpinnerED is only ever set as the inverse of boolCreateButtoon.
        /// </summary>
        bool boolCreateButtoon, runSpinnerED;

        public bool BoolCreateButtoon { get { return boolCreateButtoon; } set { boolCreateButtoon = value; OnPropertyChanged("BoolCreateButtoon"); } }
        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public Command CreateCustomerCommand { get; set; }

        /// <summary>
        /// strMobileNo pre-fills the number. strMode decides where control returns after saving;
        /// "sales" is the only value treated specially.
        /// </summary>
        public CustomerViewModel(string strMobileNo, string strMode)
        {
            MobileNo = strMobileNo;
            BoolCreateButtoon = true;
            CreateCustomerCommand = new Command(async () =>
            {
                try
                {
                    // The mobile number is the customer's code; the payment takes 10 to 12 digits.
                    if (string.IsNullOrEmpty(MobileNo) || MobileNo.Length < 10 || MobileNo.Length > 12)
                    {
                        // A toast rather than a popup, and the button stays enabled, since nothing
                        // has been disabled yet.
                        DependencyService.Get<ToastMessage>().LongAlert("Invalid Phone Number");
                        return;
                    }
                    // The button is disabled before the first await and stays disabled until the
                    // save ends.
                    BoolCreateButtoon = false;
                    RunSpinnerED = !BoolCreateButtoon;
                    // The local record keeps only code, names, number, e-mail and location; the
                    // rest of the form reaches only the server record below.
                    CustomerMasterLocal customer = new CustomerMasterLocal { CustCode = MobileNo, FirstName = FirstName, LastName = LastName, MobileNo = MobileNo, EmailId = EmailId, LocCode = FlexiLocalDBController.UserInfo.LocCode };
                    // The local write comes first. If the server call then throws, the local
                    // customer stays, the exception is logged and the page stays open.
                    await FlexiLocalDBController.Instance.UpdateCustomerListUpdateAsync(new List<CustomerMasterLocal> { customer });
                    // The server's copy goes up with the next pull of the customer table (masters download).
                    await FlexiDBController.DefaultManager.CustomerMasterTaskAsync(new CustomerMaster
                    {
                        TenantId = FlexiLocalDBController.UserInfo.TenantID, Cust_Code = MobileNo, LocCode = customer.LocCode, CardNo = CardNo, Cust_SurName = LastName, Cust_Name = FirstName,
                        DateOfBirth = DOB.ToString("yyyy-MM-dd"), Address1 = Address1, Address2 = Address2, City = City, State = State, Country = Country, PostCode = PostalCode,
                        MobileNumber = MobileNo, ContactNo2 = ContactNo2, ContactNo3 = ContactNo3, Email = EmailId, CustomerActivate = BoolCustomerActive, ModifiedDate = DateTime.Now
                    });
                    AuditController.AuditLog("Customer", "Created customer " + MobileNo);
                    // An exact, case-sensitive match; any other mode closes the modal page
                    // instead.
                    if (strMode == "sales")
                    {
                        // The receiver gets the local record, whose CustCode is the mobile number.
                        MessagingCenter.Send<string, CustomerMasterLocal>("LORDALIA", "SendCustomerData", customer);
                        await PopupNavigation.Instance.PopAllAsync();
                    }
                    else
                    {
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                    }
                }
                catch (Exception ex)
                {
                    AuditController.AuditLog("Customer", "Exception at CreateCustomerCommand with error Msg : " + ex.Message);
                }
                // Runs after a success and after a logged failure alike. The early return on a bad
                // number skips it, but nothing had been disabled by then.
                BoolCreateButtoon = true;
                RunSpinnerED = !BoolCreateButtoon;
            });
        }
    }
}
