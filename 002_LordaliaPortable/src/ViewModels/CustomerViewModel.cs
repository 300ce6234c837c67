using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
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
        bool boolCreateButtoon, runSpinnerED;

        public bool BoolCreateButtoon { get { return boolCreateButtoon; } set { boolCreateButtoon = value; OnPropertyChanged("BoolCreateButtoon"); } }
        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public Command CreateCustomerCommand { get; set; }

        public CustomerViewModel(string strMobileNo, string strMode)
        {
            MobileNo = strMobileNo;
            BoolCreateButtoon = true;
            CreateCustomerCommand = new Command(async () =>
            {
                try
                {
                    BoolCreateButtoon = false;
                    RunSpinnerED = !BoolCreateButtoon;
                    // [customer]: the customer code and the checks of the fields; the server's copy
                    // (FlexiDBController.CustomerMasterTaskAsync).
                    CustomerMasterLocal customer = new CustomerMasterLocal { CustCode = MobileNo, FirstName = FirstName, LastName = LastName, MobileNo = MobileNo, EmailId = EmailId, LocCode = FlexiLocalDBController.UserInfo.LocCode };
                    await FlexiLocalDBController.Instance.UpdateCustomerListUpdateAsync(new List<CustomerMasterLocal> { customer });
                    AuditController.AuditLog("Customer", "Created customer " + MobileNo);
                    if (strMode == "sales")
                    {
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
                BoolCreateButtoon = true;
                RunSpinnerED = !BoolCreateButtoon;
            });
        }
    }
}
