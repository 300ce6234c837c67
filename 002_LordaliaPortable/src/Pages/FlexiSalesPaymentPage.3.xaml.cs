using Lordalia.Portable.DB;
using Lordalia.Portable.DBModels;
using Lordalia.Portable.Pages.PopupPages;
using Lordalia.Portable.Request;
using Lordalia.Portable.Response;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.Controllers;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DAL;
using Lordalia.Portable.Model;
using Lordalia.DAL;
using Lordalia.Portable.HelpersLordalia;
using Telerik.XamarinForms.DataControls.ListView;
using Lordalia.Portable.Token;
using Telerik.XamarinForms.Common.Primitives;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlexiSalesPaymentPage : ContentPage
    {
        public FlexiSalesPaymentPage()
        {

            InitializeComponent();

            Init();

            return;

        }

        private void Init()
        {


            return;

        }

        async void PaymentModeSelected(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                var context = this.BindingContext as FlexiSalesPaymentModel;
                // Any mode whose name contains "cash" in any letter case opens the cash panel.
                // Every other mode, wallet included, opens the card panel.
                if ((e.Item as PaymentModeResponse).Name.ToLower().Contains("cash"))
                {
                    // The panel opens only when CheckValueCorrectOrNot accepts the entered total
                    // against Sum. Otherwise the mode list stays visible and an alert is shown.
                    if (CheckValueCorrectOrNot(context.Sum, context.TotalEnterValue))
                    {
                        context.PaymentTypesVisible = false;
                        context.CashDIVVisiblesable = true;
                        // The cash panel starts with the entered total, and received and change
                        // are reset to zero. This keeps a previous tender's values from showing in
                        // the new panel.
                        context.CashAmount = context.TotalEnterValue;
                        context.CashReceived = 0;
                        context.ChangeBalance = 0;
                    }
                    else
                    {
                        // Exceptions in this handler are swallowed with no log, so a tap with an
                        // unbound context or a null item just does nothing.
                        pv.PopupAlertMethod("Invalid", "Invalid Entry,Please check.Entered amount should less than sum", "Return");
                    }
                }
                else
                {
                    if (CheckValueCorrectOrNot(context.Sum, context.TotalEnterValue))
                    {
                        context.PaymentTypesVisible = false;
                        context.CardDIVVisiblesable = true;
                        // Only the card amount is prefilled here. Card number and wallet fields
                        // keep whatever they held before.
                        context.CardAmount = context.TotalEnterValue;
                    }
                    else
                    {
                        pv.PopupAlertMethod("Invalid", "Invalid Entry,Please check.Entered amount should less than sum", "Return");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

       
        public async void btnCashSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                var context = this.BindingContext as FlexiSalesPaymentModel;
                // A tender is recorded only while Sum is positive. A zero or negative Sum goes
                // straight to the "Balance amount 0" alert.
                if (context.Sum > 0)
                {
                    // Empty or whitespace input and a lone "." are rejected before the numeric
                    // check. A lone "." also clears the box.
                    if (string.IsNullOrWhiteSpace(txtCashRec.Text))
                    {
                        pv.PopupAlertMethod("Alert", "Cash received amout required", "Return");
                        txtCashRec.Focus();
                        return;

                    }
                    else if (txtCashRec.Text == ".")
                    {
                        pv.PopupAlertMethod("Alert", "Only Dot Not Allowed", "Return");
                        txtCashRec.Focus();
                        txtCashRec.Text = null;
                        return;
                    }

                    if (context.BalanceAmount <= 0)
                    {
                        pv.PopupAlertMethod("Invalid", "Balance amount less than 0", "Return");
                    }

                    // An input that is not a number is rejected before Convert.ToDecimal runs on
                    // it. The box is cleared and refocused.
                    if (!IsNumber(txtCashRec.Text))
                    {
                        pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");
                        txtCashRec.Text = "";
                        txtCashRec.Focus();
                        return;
                    }
                    else if (Convert.ToDecimal(txtCashRec.Text) <= 0)
                    {
                        pv.PopupAlertMethod("Invalid", "Cash  Required", "Return");
                    }
                    else
                    {
                        decimal existingCash = 0;
                        context.CashButtonEnableDisable = true;
                        // The cash mode is looked up by an exact, case-insensitive name of "cash",
                        // which is stricter than the Contains test used when the mode is picked.
                        // Its Code is the key used to merge tenders.
                        var varPayData = FlexiLocalDBController.PaymentModesList.Where(x => x.Name.ToLower() == "cash").FirstOrDefault();
                        // The list keeps at most one row per BillType. An earlier cash row is
                        // removed and its amount carried into the new row, so repeated cash saves
                        // add up. For example, an existing 200 plus 150 received gives one row of
                        // 350.
                        if (context.BillTransactionList != null && context.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).Count() > 0)
                        {
                            Lordalia.Portable.ViewModels.BillTransaction obj = context.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).FirstOrDefault();
                            if (obj != null)
                            {
                                existingCash = Convert.ToDecimal(obj.Amount);
                            }
                            context.BillTransactionList.Remove(obj);
                        }

                        // The new row is built from CashReceived, not from the text box. Unlike
                        // the card and wallet rows, CurrencyType is stored here without
                        // lowercasing.
                        var data = new BillTransaction
                        {
                            BillType = varPayData.Code,
                            BillName = "Cash",
                            CurrencyCode = varPayData.CurrCode,
                            CardNo = "0",
                            DeleteFontIcon = "\xF014",
                            Amount = (Convert.ToDecimal(existingCash) + Convert.ToDecimal(context.CashReceived)).ToString(),
                            CurrencyType = App.CurrencyType
                        };

                        // change stuff
                        decimal changes = context.BalanceAmount - context.CashReceived;
                        // Change is the remaining balance minus this receipt only, not the merged
                        // total. For example, balance 80 and received 100 gives -20, so
                        // TenderChange is "20" and the change amount is shown. A balance of 100
                        // and received 60 gives 40, so TenderChange is "0" and the change amount
                        // is hidden.
                        if (changes < 0)
                        {
                            data.TenderChange = System.Convert.ToString(System.Math.Abs(changes));
                            context.ChangeAmountVisible = true;
                        }
                        else
                        {
                            data.TenderChange = "0";
                            context.ChangeAmountVisible = false;
                        }

                        // The row is re-added at the end of the list, so a merged tender moves to
                        // the bottom.
                        context.BillTransactionList.Add(data);
                        OnPropertyChanged("BillTransactionList");
               
                        OnPropertyChanged(nameof(btnCashSave_Clicked));
                        OnPropertyChanged("BillTransactionList");
                        context.ChangeOtherItemsColor(data);
                        OnPropertyChanged("BillTransactionList");
                        // CashReceived is cleared so the next save does not add the same receipt
                        // again.
                        context.CashReceived= 0;

                    }
                }
                else
                {
                    pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the exception message only. No alert is shown to the
                // cashier.
                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage" + " " + "btnCashSave_Clicked" + " " + " Event  with error :" + ex.Message, null);
            }
        }

        async void btnWalletCardSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                var context = this.BindingContext as FlexiSalesPaymentModel;
                if (context.Sum > 0)
                {
                    // Phone and OTP are checked only for being blank, and in that order. The
                    // amount text is checked next, and the phone length after that.
                    if ((string.IsNullOrWhiteSpace(context.CustomerWalletPhoneNo)))
                    {
                        pv.PopupAlertMethod("Required", "Phone number required", "Return");

                    }
                    else if ((string.IsNullOrWhiteSpace(context.WalletOTP)))
                    {
                        pv.PopupAlertMethod("Required", "OTP number required", "Return");
                    }

                    else if (!IsNumber(txtWalletCardAmount.Text))
                    {
                        pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");
                        txtWalletCardAmount.Text = "";
                        txtWalletCardAmount.Focus();
                        return;
                    }
                    else if (context.CustomerWalletPhoneNo.ToString().Length >= 10)
                    {

                        if (context.WalletCardAmount > 0)
                        {
                            // A wallet tender may not exceed the remaining balance, so it never
                            // produces change, and TenderChange is always "0".
                            if (context.WalletCardAmount > context.BalanceAmount)
                            {
                                pv.PopupAlertMethod("Invalid", "Card amount cannot be greater than Bill Amount", "Return");
                                
                            }
                            else
                            {
                                decimal exitingamt = 0;

                                // The mode is resolved from the selected mode's name, and its Code
                                // is the merge key. Wallet and card saves therefore merge only
                                // with earlier rows of that same mode.
                                var varPayData = FlexiLocalDBController.PaymentModesList.Where(x => x.Name.ToLower() == context.SelectedPaymentModeResponse.Name.ToLower()).FirstOrDefault();
                                if (context.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).Count() > 0)
                                {
                                    Lordalia.Portable.ViewModels.BillTransaction obj = context.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).FirstOrDefault();
                                    if (obj != null)
                                    {
                                        exitingamt = Convert.ToDecimal(obj.Amount);

                                    }
                                    context.BillTransactionList.Remove(obj);

                                }

                                var data = new BillTransaction();
                                data.BillName = context.SelectedPaymentModeResponse.Name;
                                data.BillType = varPayData.Code;
                                data.CurrencyCode = varPayData.CurrCode;
                                data.DeleteFontIcon = "\xF014";
                                data.CardNo = "0";
                                // A merged wallet row adds the earlier amount to the new one. For
                                // example, 300 already recorded plus 200 gives 500.
                                data.Amount = (Convert.ToDecimal(exitingamt) + Convert.ToDecimal(context.WalletCardAmount)).ToString();
                                data.CurrencyType = App.CurrencyType.ToLower();
                                data.TenderChange = "0";
                                context.BillTransactionList.Add(data);
                                OnPropertyChanged("BillTransactionList");

                                OnPropertyChanged(nameof(btnWalletCardSave_Clicked));
                                context.ChangeOtherItemsColor(data);

                                OnPropertyChanged("BillTransactionList");

                            }
                        }
                        else
                        {
                            pv.PopupAlertMethod("Invalid", "Invalid Amount", "Return");
                        }
                    }
                    else
                    {

                        pv.PopupAlertMethod("Invalid", "Invalid Phone Number,Phone number should be more than 10 digits", "Return");
                    }
                }
                else
                {
                    pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Payment", "Exception at btnWalletCardSave_Clicked Event With Msg :  " + ex.Message, null);

            }

        }

        async void btnCardSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                var context = this.BindingContext as FlexiSalesPaymentModel;
                if (context.Sum > 0)
                {

                    // The amount text is validated up front, but the values actually recorded are
                    // CardNo and CardAmount from the binding context.
                    bool numberValid = IsNumber(txtCardAmount.Text);
                    if (string.IsNullOrWhiteSpace(context.CardNo))
                    {
                        pv.PopupAlertMethod("Required", "Card number required", "Return");

                    }
                    else if (!numberValid)
                    {
                        pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");
                        txtCardAmount.Text = "";
                        txtCardAmount.Focus();
                        return;
                    }
                    else
                    {
                        try
                        {
                            // More than 3 characters are required so that the last-four Substring
                            // below never gets a negative start index.
                            if (context.CardNo.ToString().Length > 3)
                            {
                                if (context.CardAmount > 0)
                                {
                                    // A card tender may not exceed the remaining balance, so card
                                    // rows always carry zero change.
                                    if (context.CardAmount > context.BalanceAmount)
                                    {
                                        pv.PopupAlertMethod("Invalid", "Card amount cannot be greater than Bill Amount", "Return");
                                    }
                                    else
                                    {
                                        decimal exitingamt = 0;

                                        var data = new BillTransaction();
                                        var varPayData = FlexiLocalDBController.PaymentModesList.Where(x => x.Name.ToLower() == context.SelectedPaymentModeResponse.Name.ToLower()).FirstOrDefault();
                                        if (context.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).Count() > 0)
                                        {
                                            Lordalia.Portable.ViewModels.BillTransaction obj = context.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).FirstOrDefault();
                                            if (obj != null)
                                            {
                                                exitingamt = Convert.ToDecimal(obj.Amount);

                                            }
                                            context.BillTransactionList.Remove(obj);
                                        }
                                        data.BillName = context.SelectedPaymentModeResponse.Name;
                                        data.BillType = varPayData.Code;
                                        data.CurrencyCode = varPayData.CurrCode;
                                        // Only the last four characters of the card number are
                                        // stored on the row. For example, "4111111111111111" is
                                        // stored as "1111".
                                        data.CardNo = context.CardNo.ToString().Substring(context.CardNo.ToString().Length - 4);
                                        data.DeleteFontIcon = "\xF014";
                                        // Merging works as for cash. An earlier row of this mode
                                        // is removed and its amount added, for example 250 plus
                                        // 100 gives 350. The stored card digits are those of the
                                        // latest entry.
                                        data.Amount = (Convert.ToDecimal(exitingamt) + Convert.ToDecimal(context.CardAmount)).ToString();
                                        data.CurrencyType = App.CurrencyType.ToLower();
                                        data.TenderChange = "0";
                                        context.BillTransactionList.Add(data);
                                        OnPropertyChanged("BillTransactionList");                                       
                                        OnPropertyChanged(nameof(btnCardSave_Clicked));

                                        context.ChangeOtherItemsColor(data);
                                        OnPropertyChanged("BillTransactionList");
                                        // The card fields are cleared only after a successful
                                        // save. On a validation alert the entry stays for
                                        // correction.
                                        txtCardNo.Text = "";
                                        txtCardAmount.Text = "";
                                    }
                                }
                                else
                                {
                                    pv.PopupAlertMethod("Invalid", "Invalid Amount", "Return");
                                }
                            }
                            else
                            {
                                pv.PopupAlertMethod("Invalid", "Invalid Card Number,Card number should be more than 3 digits", "Return");
                            }
                        }
                        catch (Exception ex)
                        {
                            // The inner handler logs failures from the nested checks and save. The
                            // outer handler covers failures before that, such as an unbound
                            // context.
                            AuditController.AuditLog("Lordalia Payment", "Exception at btnCardSave_Clicked Event With Msg :  " + ex.Message, null);
                        }
                    }
                }
                else
                {
                    pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                }

            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Payment", "Exception at btnCardSave_Clicked Event With Msg :  " + ex.Message, null);

            }
        }
    }
}
