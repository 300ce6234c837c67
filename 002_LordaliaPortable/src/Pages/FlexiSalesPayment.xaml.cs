/*
 * Drives the payment step of a sale: the constructor builds the page, binds it to a
 * FlexiSalesPaymentModel, and runs the model's lot-apply command when the shared promo lot list
 * has entries. Each handler reads the model back from BindingContext. Handlers on list rows also
 * cast the sender's BindingContext to the row's PaymentModeResponse before checking balances,
 * filling totals or opening the payment option popup. Failures inside the handlers are written to
 * the audit log through AuditController instead of being rethrown.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.Response;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlexiSalesPayment : ContentPage
    {
        #region Property
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }

        /// <summary>
        /// Shared alert helper used by ViewItem and PaymentTypeButton_Clicked to show validation
        /// popups.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        #endregion
        #region FlexiSales Payment Constructor
        public FlexiSalesPayment(FlexiSalesPaymentModel model)
        {
            try
            {
                Model = model;
                InitializeComponent();
                // The item template can only be assigned after InitializeComponent, because
                // lstPayment exists only once the XAML is loaded.
                lstPayment.ItemTemplate = CreatePaymentItemTemplate();
                this.BindingContext = Model;

                // promoLotList is a static list on FlexiLocalDBController, shared across pages; if
                // it holds any entry, the lot-apply command runs at once with a null parameter.
                if (FlexiLocalDBController.promoLotList.Count() > 0)
                {
                    model.LotApplyCommand.Execute(null);
                }
                Controller.AuditController.AuditLog("Lordalia Payment", "Payment Page Loaded ", null);


            }
            catch (Exception ex)
            {
                // Any failure here, including one from InitializeComponent, is logged and
                // swallowed, so the constructor still returns a page.
                AuditController.AuditLog("Lordalia Payment", " Exception at FlexiSalesPayment Constructor Method with error : " + ex.Message, null);

            }
        }
        #endregion
        #region Enable/Diable Discounr Grid Event
        //Method:  Discount_Tapped
        //Description: Discount_Tapped Event
        private void Discount_Tapped(System.Object sender, System.EventArgs e)
        {
            // The "as" cast does not throw; if the context is not the model, the null access on
            // the next line fails inside the try and is logged.
            FlexiSalesPaymentModel flexiSalesPaymentModel = this.BindingContext as FlexiSalesPaymentModel;
            try
            {
                // Flips the discount grid: shown becomes hidden and hidden becomes shown on each
                // tap.
                if (flexiSalesPaymentModel.DiscountGridVisibility == true)
                {
                    flexiSalesPaymentModel.DiscountGridVisibility = false;
                }
                else
                {
                    flexiSalesPaymentModel.DiscountGridVisibility = true;
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Payment", " Exception at  Lordalia Payment  Discount_Tapped Event with error : " + ex.Message, null);
            }
        }


        #endregion

        #region Method
        protected async override void OnAppearing()
        {


        }

        //Function: CheckValueCorrectOrNot
        //Description: To Check Value Correct or not
        public bool CheckValueCorrectOrNot(decimal total, decimal EnteredValue)
        {
            // An entered value equal to the total is accepted; for example, a total of 100 with
            // 100 entered returns true, while 100.01 returns false.
            if (EnteredValue > total)
            {
                return false;
            }
            return true;
        }

        //Function: IsNumber
        //Description: To Checking String  Number or not 
        public bool IsNumber(string input)
        {
            // Accepts one or more digits, optionally followed by a dot and up to three digits:
            // "12", "12." and "12.345" match, while "12.3456", ".5" and "-1" do not; a null input
            // makes IsMatch throw.
            Regex regex = new Regex(@"^\d+(?:\.\d{0,3})?$");

            return regex.IsMatch(input);
        }

        //Function: CheckDevimal
        //Description: To Check Decimal or Not 
        public bool CheckDevimal(string strValue)
        {
            Decimal tempVal;
            // Unlike IsNumber, this accepts signs and group separators, and it parses using the
            // current culture.
            if (Decimal.TryParse(strValue, out tempVal))
                return true;
            else
                return false;
        }

        //Function: IsDigit
        //Description: Ito Check  Digit or Not 
        public static bool IsDigit(string strValue)
        {
            return true;
        }

        //Function: IsDecimalFormat
        //Description: TO Check Decimal Format
        private bool IsDecimalFormat(string input)
        {
            Decimal test;
            return Decimal.TryParse(input, out test);
        }

        //Method:  BackButton_Clicked
        //Description: TO Back
        private async void BackButton_Clicked(System.Object sender, System.EventArgs e)
        {
            AuditController.AuditLog("Lordalia Payment", "Back Button ", null);
            // Closes the top modal page on the main page's navigation stack, returning to the page
            // that pushed this one modally.
            await Application.Current.MainPage.Navigation.PopModalAsync();
        }

        //Method:  TapGestureRecognizer_Tapped
        //Description: TapGestureRecognizer_Tapped Event
        private void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            var context = BindingContext;

        }

        //Method : ViewItem
        //Description : Click Event
        public async void ViewItem(System.Object Sender, System.EventArgs args)
        {

            try


            {
                // The tapped ImageButton sits in a payment row, so its BindingContext is that
                // row's PaymentModeResponse; a failed cast is caught and logged.
                PaymentModeResponse currentObj = (PaymentModeResponse)((ImageButton)(Sender)).BindingContext;
                FlexiSalesPaymentModel VM = this.BindingContext as FlexiSalesPaymentModel;
                if (VM.BalanceAmount > 0)
                {
                    // Adds the recorded transactions and this mode's entered total, with a blank
                    // total counted as 0. For example, transactions of 30 and 20 plus "60" give
                    // 110, which exceeds a tender total of 100 and triggers the alert. A
                    // non-numeric amount makes Convert.ToDecimal throw, and that exception is
                    // logged.
                    var result = VM.BillTransactionList.Sum(transaction => Convert.ToDecimal(transaction.Amount)) + (string.IsNullOrWhiteSpace(currentObj.PaymentTypeTotal) ? 0m : Convert.ToDecimal(currentObj.PaymentTypeTotal));
                    if (result > VM.TenderTotalAmount)
                    {
                        pv.PopupAlertMethod("Invalid", "Provided total value is greater than total amount,Please remove one transaction from payment summary and continue", "Return");
                    }
                    else
                    {
                        // The popup gets the mode name, its total ("0" when blank) and the
                        // selected customer's mobile number; a null SelectedCustomer throws into
                        // the catch.
                        await PopupNavigation.Instance.PushAsync(new PaymentOptionPopup(new PaymentOptionPopupModel(currentObj.Name, string.IsNullOrWhiteSpace(currentObj.PaymentTypeTotal) ? "0" : currentObj.PaymentTypeTotal, VM.SelectedCustomer.MobileNo)));
                    }
                }
                else
                {
                    pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                }


            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Payment", " Exception at  Lordalia Payment  ViewItem Event with error : " + ex.Message, null);
            }
        }

        //Method:  LstPayment_ItemTapped
        //Description: LstPayment_ItemTapped Event
        private void LstPayment_ItemTapped(System.Object sender, ItemTappedEventArgs e)
        {
            // The tapped payment mode's row shows below the list.
            (this.BindingContext as FlexiSalesPaymentModel).ChangePaymentItemColor((PaymentModeResponse)e.Item);
        }

        //Method:  DiscountApplyText_Focused
        //Description: DiscountApplyText_Focused Event
        private void DiscountApplyText_Focused(System.Object sender, FocusEventArgs e)
        {
        }

        //Method:  PaymentCustomEntry_UnFocused
        //Description: PaymentCustomEntry_UnFocused Event
        private void PaymentCustomEntry_UnFocused(object sender, FocusEventArgs e)
        {


        }

        //Method:  PaymentCustomEntry_Focused
        //Description: PaymentCustomEntry_Focused Event
        private void PaymentCustomEntry_Focused(object sender, FocusEventArgs e)
        {



        }

        //Method:  PaymentCustomEntry_Completed
        //Description: PaymentCustomEntry_Completed Event
        private void PaymentCustomEntry_Completed(System.Object sender, System.EventArgs e)
        {
            try
            {


                PaymentModeResponse currentObj = (PaymentModeResponse)((Entry)(sender)).BindingContext;
                // Only rows whose pay group is "cash", in any letter case, are handled; a null
                // PayGroup throws and is logged.
                if (currentObj.PayGroup.ToLower() == "cash")
                {
                    // A blank cash total is stored as "0" on the row before the command runs, so
                    // the command never receives a blank amount.
                    currentObj.PaymentTypeTotal = string.IsNullOrWhiteSpace(currentObj.PaymentTypeTotal) ? "0" : currentObj.PaymentTypeTotal;
                    if (!string.IsNullOrWhiteSpace(currentObj.PaymentTypeTotal))
                    {

                        FlexiSalesPaymentModel VM = this.BindingContext as FlexiSalesPaymentModel;
                        // The whole row object is passed as the command parameter.
                        VM.CashCommandDroid.Execute(currentObj);
                    }

                }


            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Payment", " Exception at  Lordalia Payment  PaymentCustomEntry_Completed Event with error : " + ex.Message, null);
            }
        }




        //Method:  PaymentTypeButton_Clicked
        //Description: PaymentTypeButton_Clicked Event
        private void PaymentTypeButton_Clicked(System.Object sender, System.EventArgs e)
        {
            try


            {

                FlexiSalesPaymentModel VM = this.BindingContext as FlexiSalesPaymentModel;
                // When the payment list is disabled, only the alert is shown and no totals change.
                if (!VM.PaymentListEnable)
                {
                    pv.PopupAlertMethod("Info", "Provided total value is greater than total amount,Please remove one transaction from payment summary and continue", "Return");
                }
                else
                {
                    // Every mode's total is zeroed before GroupWiseData runs, so afterwards only
                    // the clicked mode can hold an amount.
                    foreach (var item in VM.PaymentTyeList)
                    {
                        item.PaymentTypeTotal = "0";
                    }
                    VM.GroupWiseData();
                    PaymentModeResponse objItem = (PaymentModeResponse)((Button)sender).BindingContext;

                    if (VM.BalanceAmount > 0)
                    {
                        // Fills the clicked mode with the full remaining balance, for example 45.5
                        // becomes "45.50", using the current culture's decimal separator; with no
                        // positive balance the mode stays at "0".
                        objItem.PaymentTypeTotal = VM.BalanceAmount.ToString("0.00");
                    }
                }

            }
            catch (Exception ex)
            {
                // Cast or model failures in this handler end here and only reach the audit log.
                AuditController.AuditLog("Lordalia Payment", " Exception at  Lordalia Payment  PaymentTypeButton_Clicked Event with error : " + ex.Message, null);
            }
        }
        #endregion



    }
}
