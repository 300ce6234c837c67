/*
 * Runs a popup where the user picks a credit customer and enters a receipt payment. On appearing,
 * the page loads customers from the local database into a list and keeps the full set in
 * CustomerList, which the search box filters by mobile number. Tapping a customer copies its
 * details into the bound CreditReceiptViewModel, awaits that model's credit lookup, then resets
 * the payment fields. Each amount, card and wallet entry checks itself on every keystroke with
 * IsNumber and clears itself when the check fails.
 */
using Plugin.Connectivity;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditReceiptPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        FlexiDBController manager;

        public ObservableCollection<CustomerMasterLocal> CustomerList;

        public INotifyPropertyChanged Model { get; set; }

        /// <summary>
        /// Exceptions during setup are swallowed, so a failure in InitializeComponent leaves a
        /// popup with no controls and no log entry.
        /// </summary>
        public CreditReceiptPage(CreditReceiptViewModel model)
        {
            try
            {
                manager = FlexiDBController.DefaultManager;
                AuditController.AuditLog(" Flex Payment", $"Opened Credit Receipt Popup ");
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // Tapping outside the popup does not dismiss it; ClosePopUp closes it through
                // PopupNavigation.
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception err)
            {
            }
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The short delay runs before the local query, so the list is filled after the
                // page has begun to appear.
                await Task.Delay(100);
                var list1 = DB.FlexiLocalDBController.Instance.CreditReceiptCustomersDataFromLocal().ToObservableCollection();
                list.ItemsSource = list1;
                // The unfiltered collection is kept here because SearchBar_TextChanged restores it
                // when the search text is emptied.
                CustomerList = list1;
                AddCustmerSearchTxt.Focus();
            }
            catch (Exception err)
            {
            }
        }

        async void CustomerSelect(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var vm = BindingContext as CreditReceiptViewModel;
                CustomerMasterLocal selectedCustomer = e.Item as CustomerMasterLocal;
                AuditController.AuditLog("Customer Select", $"Selected an {selectedCustomer.MobileNo} item from auto complete");

                vm.CustomersListVisibility = false;
                // This evaluates to true, so the customer panel replaces the list.
                vm.CustomerInfoVisibility = !vm.CustomersListVisibility;
                // If both names are null the result is a single space.
                vm.CustomerName = selectedCustomer.FirstName?.ToUpper() + " " + selectedCustomer.LastName?.ToUpper();
                vm.MobileNo = selectedCustomer.MobileNo;
                vm.Email = selectedCustomer.EmailId;

                // The payment reset below waits for the lookup. An empty PaymentTyeList makes the
                // index throw, and the catch block logs that exception.
                await vm.GetCreditCustomerDetails(vm.MobileNo);

                vm.SelectedPayment = vm.PaymentTyeList[0];
                vm.Amount = 0M;
                TxtCashAmt.Focus();

                // CustomersListVisibility was set false above, so this clears the search only if
                // it is true again after the awaited lookup.
                if (vm.CustomersListVisibility)
                {
                    AddCustmerSearchTxt.Text = string.Empty;
                    AddCustmerSearchTxt.Focus();
                }
            }
            catch (Exception err)
            {
                AuditController.AuditLog("Lordalia CreditReceipt", $"Exception at CreditReceipt CustomerSelect method with error msg :{err.Message}");
            }
        }

        async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {
            }
        }

        void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Clearing the box shows the full list again instead of an empty filter result.
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    list.ItemsSource = CustomerList;
                }
                else
                {
                    // The match is an ordinal, case-sensitive substring test anywhere in the
                    // number, so "98" matches both "9812345678" and "7798000000". If CustomerList
                    // has not been loaded yet, Where throws, and the catch block logs it.
                    list.ItemsSource = (CustomerList).Where(x => x.MobileNo.Contains(e.NewTextValue));
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia CreditReceipt", $"Exception at CreditReceipt SearchBar_TextChanged method with error msg :{ex.Message}");
            }
        }

        void PaymentList_ItemTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
        }

        /// <summary>
        /// The input must be one or more digits, optionally followed by a dot and at most three
        /// digits. "12", "12." and "12.345" pass, while "12.3456", ".5" and "-1" fail.
        /// </summary>
        public bool IsNumber(string input)
        {
            return Regex.IsMatch(input, @"^\d+(?:\.\d{0,3})?$");
        }


        private void TxtCashAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The alert is not awaited, so the text is cleared at once. Setting Text to ""
                // raises TextChanged again, but an empty value skips this branch, so there is no
                // loop. The whole entry is wiped: typing a fourth decimal turns "12.345" into "".
                if (IsNumber(TxtCashAmt.Text) == false && !string.IsNullOrEmpty(TxtCashAmt.Text))
                {
                    Application.Current.MainPage.DisplayAlert("Alert", "Entered Invalid Data( " + TxtCashAmt.Text + " ).Check Once", "Return");
                    TxtCashAmt.Text = "";
                    TxtCashAmt.Focus();
                }
            }
            catch (Exception)
            {
            }
        }

        private void txtCardNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The decimal pattern applies here too, so an entry such as "1234.5" is accepted.
                if (IsNumber(txtCardNo.Text) == false && !string.IsNullOrEmpty(txtCardNo.Text))
                {
                    Application.Current.MainPage.DisplayAlert("Alert", "Entered Invalid Data( " + txtCardNo.Text + " ).Check Once", "Return");
                    txtCardNo.Text = "";
                    txtCardNo.Focus();
                }
            }
            catch (Exception)
            {
            }
        }


        private void txtCardAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (IsNumber(txtCardAmount.Text) == false && !string.IsNullOrEmpty(txtCardAmount.Text))
                {
                    Application.Current.MainPage.DisplayAlert("Alert", "Entered Invalid Data( " + txtCardAmount.Text + " ).Check Once", "Return");
                    txtCardAmount.Text = "";
                    txtCardAmount.Focus();
                }
            }
            catch (Exception)
            {
            }
        }
        private void txtWalletPhno_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // A phone entry passes when it holds only digits, with an optional dot and up to
                // three digits after it.
                if (IsNumber(txtWalletPhno.Text) == false && !string.IsNullOrEmpty(txtWalletPhno.Text))
                {
                    Application.Current.MainPage.DisplayAlert("Alert", "Entered Invalid Data( " + txtWalletPhno.Text + " ).Check Once", "Return");
                    txtWalletPhno.Text = "";
                    txtWalletPhno.Focus();
                }
            }
            catch (Exception)
            {
            }
        }
        private void txtWalletOTP_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // OTP input goes through the same check, so leading zeros such as "0042" are kept.
                if (IsNumber(txtWalletOTP.Text) == false && !string.IsNullOrEmpty(txtWalletOTP.Text))
                {
                    Application.Current.MainPage.DisplayAlert("Alert", "Entered Invalid Data( " + txtWalletOTP.Text + " ).Check Once", "Return");
                    txtWalletOTP.Text = "";
                    txtWalletOTP.Focus();
                }
            }
            catch (Exception)
            {
            }
        }

        private void txtWalletAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // This behaves like the cash amount check: a dot with up to three decimals is
                // allowed.
                if (IsNumber(txtWalletAmount.Text) == false && !string.IsNullOrEmpty(txtWalletAmount.Text))
                {
                    Application.Current.MainPage.DisplayAlert("Alert", "Entered Invalid Data( " + txtWalletAmount.Text + " ).Check Once", "Return");
                    txtWalletAmount.Text = "";
                    txtWalletAmount.Focus();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
