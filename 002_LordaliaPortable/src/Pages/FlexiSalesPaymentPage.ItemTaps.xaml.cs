/*
 * Handles taps on the payment-mode list and on the wallet sub-list of the sales payment page. Each
 * tap switches which payment panel the bound FlexiSalesPaymentModel shows and fills in its
 * amounts. A main-list tap is routed by the lowercased payment name to a credit, cash, card,
 * wallet or voucher branch. Each branch sets one panel flag true and the others false, copies
 * TotalEnterValue into that mode's amount fields and, when exactly one sub-mode belongs to the
 * group, selects it. A wallet sub-list tap then picks a specific wallet, and the page's
 * PaymentGatewayStatus decides between the plain wallet button and the gateway button. Both
 * handlers log through AuditController and catch every exception after logging it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.Response;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Timers;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPaymentPage : ContentPage
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this page rather than held per page.
        /// </summary>
        public static string MerchantTransactionId = string.Empty;
        /// <summary>
        /// A single Random instance, shared by all page instances through the static field.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// Handles a tap on the top-level payment-mode list. The branches are tested in the order
        /// credit, cash, card, wallet, voucher, using Contains on the lowercased name, so the first
        /// match wins: a mode named "Credit Card" goes to the credit branch, never to card. A name
        /// that matches none of the five changes nothing beyond the audit entry.
        /// </summary>
        private async void PaymentListItem_ItemTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                // The as-cast gives null for any other BindingContext type, and the first member
                // access below then throws into the catch block.
                var viewModel = this.BindingContext as FlexiSalesPaymentModel;
                var varData = e.Item as PaymentModeResponse;


                // A payment mode can be chosen only while an amount is outstanding; at zero or
                // below, the user gets an alert and no panel changes.
                if (viewModel.TotalEnterValue > 0)
                {
                    AuditController.AuditLog("Lordalia Payment", "Payment " + varData.Name + " Selected ");
                    if (varData.Name.ToLower().Contains("credit"))
                    {
                        // Shows the credit panel and hides the other four; every other branch
                        // follows the same pattern of one flag true and the rest negated from it.
                        viewModel.CreditCustDIVVisiblesable = true;
                        viewModel.CashDIVVisiblesable = !viewModel.CreditCustDIVVisiblesable;
                        viewModel.CardDIVVisiblesable = !viewModel.CreditCustDIVVisiblesable;
                        viewModel.WalletDIVVisiblesable = !viewModel.CreditCustDIVVisiblesable;


                        viewModel.VoucherDIVVisiblesable = !viewModel.CreditCustDIVVisiblesable;
                        // The button is switched off here and back on further down, after the
                        // customer lookup and the credit reversal have run.
                        viewModel.CreditCashButtonEnableDisable = false;
                        viewModel.CashAmount = viewModel.TotalEnterValue;
                        viewModel.CashReceived = viewModel.TotalEnterValue;

                        // With a mobile number already entered, the customer's details are
                        // fetched; otherwise name and balance are reset so an earlier customer's
                        // data is not left on screen.
                        if (viewModel.CreditCustMobileNo != null)
                        {
                            viewModel.GetCreditCustomerDetails();
                        }
                        else
                        {
                            viewModel.CreditCustName = null;
                            viewModel.CreditCustBalance = 0.00M;
                        }


                        decimal billReverseAmount = 0.00M;
                        viewModel.CreditCashButtonEnableDisable = true;
                        // Finds the Credit mode in the locally cached list by trimmed,
                        // case-insensitive name; its Code is the value that bill transactions
                        // carry in BillType.
                        var varPayData = FlexiLocalDBController.PaymentModesList.Where(x => x.Name.Trim().ToLower() == "Credit".Trim().ToLower()).FirstOrDefault();
                        // An earlier credit entry in BillTransactionList is added back to the
                        // amount to pay and removed, so picking credit again starts from the full
                        // amount. Example: TotalEnterValue 300 with a credit bill of 200 becomes
                        // 500, and CashAmount, CashReceived and BalanceAmount all become 500.
                        if (viewModel.BillTransactionList != null && viewModel.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).Count() > 0)
                        {
                            // Only the first matching credit entry is reversed on each tap.
                            var billList = viewModel.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).FirstOrDefault();
                            if (billList != null)
                            {
                                billReverseAmount = Convert.ToDecimal(billList.Amount);
                                viewModel.TotalEnterValue = viewModel.TotalEnterValue + billReverseAmount;
                                viewModel.CashAmount = viewModel.TotalEnterValue;
                                viewModel.CashReceived = viewModel.TotalEnterValue;
                                viewModel.BalanceAmount = viewModel.TotalEnterValue;

                            }
                            viewModel.BillTransactionList.Remove(billList);
                        }
                    }
                    else if (varData.Name.ToLower().Contains("cash"))
                    {
                        // Cash copies the whole outstanding value into both cash fields; like the
                        // card, wallet and voucher branches, it passes the tapped mode to
                        // ChangePaymentItemColor.
                        viewModel.CashDIVVisiblesable = Boolean.Parse("True");
                        viewModel.CardDIVVisiblesable = !viewModel.CashDIVVisiblesable;
                        viewModel.WalletDIVVisiblesable = !viewModel.CashDIVVisiblesable;
                        viewModel.CreditCustDIVVisiblesable = !viewModel.CashDIVVisiblesable;
                        viewModel.VoucherDIVVisiblesable = !viewModel.CashDIVVisiblesable;
                        viewModel.CashAmount = viewModel.TotalEnterValue;
                        viewModel.CashReceived = viewModel.TotalEnterValue;
                        viewModel.ChangePaymentItemColor(varData);
                    }
                    else if (varData.Name.ToLower().Contains("card"))
                    {
                        viewModel.CardDIVVisiblesable = Boolean.Parse("True");
                        viewModel.CashDIVVisiblesable = !viewModel.CardDIVVisiblesable;
                        viewModel.WalletDIVVisiblesable = !viewModel.CardDIVVisiblesable;
                        viewModel.CreditCustDIVVisiblesable = !viewModel.CardDIVVisiblesable;
                        viewModel.VoucherDIVVisiblesable = !viewModel.CardDIVVisiblesable;
                        // CashAmount and CardAmount both receive the full outstanding value.
                        viewModel.CashAmount = viewModel.TotalEnterValue;
                        viewModel.CardAmount = viewModel.TotalEnterValue;
                        viewModel.ChangePaymentItemColor(varData);
                        viewModel.CardButtonEnableDisable = true;
                        // Card sub-modes are matched where PayGroup equals the tapped name,
                        // ignoring case. With more than one match the sub panel is hidden. With
                        // exactly one, that mode is selected, the sub panel is shown and the label
                        // becomes its name plus " Payment". With none, the sub-panel flag and the
                        // selection keep their earlier values.
                        var data = viewModel.PaymentTyeListFilterCard.Where(a => a.PayGroup.ToLower() == varData.Name.ToLower());
                        if (data != null)
                        {
                            if (data.Count() > 1)
                            {
                                viewModel.CardDIVVisiblesableSub = false;
                            }
                            else
                            {
                                // Runs the same filter again to fetch the single match.
                                var crd = viewModel.PaymentTyeListFilterCard.Where(a => a.PayGroup.ToLower() == varData.Name.ToLower()).FirstOrDefault();
                                if (crd != null)
                                {
                                    viewModel.CardDIVVisiblesableSub = Boolean.Parse("True");
                                    viewModel.SelectedPaymentModeResponse = crd;
                                    viewModel.CardPaymentText = crd.Name + " Payment";
                                }
                            }

                        }

                    }
                    else if (varData.Name.ToLower().Contains("wallet"))
                    {
                        viewModel.WalletDIVVisiblesable = Boolean.Parse("True");
                        viewModel.CashDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                        viewModel.CardDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                        viewModel.CreditCustDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                        viewModel.VoucherDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                        viewModel.CashAmount = viewModel.TotalEnterValue;
                        viewModel.WalletCardAmount = viewModel.TotalEnterValue;
                        viewModel.ChangePaymentItemColor(varData);
                        // Without the payment gateway, the plain wallet button is shown and
                        // enabled; with it, only the gateway button is visible.
                        if (!this.PaymentGatewayStatus)
                        {
                            viewModel.WalletCardButtonEnableDisable = true;
                            viewModel.WalletCardButtonVisibility = true;
                            viewModel.WalletPayGatewayCardButtonVisibility = false;

                        }
                        else
                        {
                            viewModel.WalletCardButtonEnableDisable = false;
                            viewModel.WalletCardButtonVisibility = false;
                            viewModel.WalletPayGatewayCardButtonVisibility = true;
                           
                        }

                            // Applies the same one-versus-many sub-mode rule as for cards, using
                            // the wallet list and WalletSubDivVisibleDisable.
                            var data = viewModel.PaymentTyeListFilterWallet.Where(a => a.PayGroup.ToLower() == varData.Name.ToLower());
                        if (data != null)
                        {
                            if (data.Count() > 1)
                            {
                                viewModel.WalletSubDivVisibleDisable = false;
                            }
                            else
                            {
                                var crd = viewModel.PaymentTyeListFilterWallet.Where(a => a.PayGroup.ToLower() == varData.Name.ToLower()).FirstOrDefault();
                                if (crd != null)
                                {
                                    viewModel.WalletSubDivVisibleDisable = Boolean.Parse("True");
                                    viewModel.SelectedPaymentModeResponse = crd;
                                    // The wallet and voucher branches also write CardPaymentText,
                                    // so one label property serves all three panels.
                                    viewModel.CardPaymentText = crd.Name + " Payment";
                                }
                            }

                        }
                    }
                    else if (varData.Name.ToLower().Contains("voucher"))
                    {
                        viewModel.VoucherDIVVisiblesable = Boolean.Parse("True");
                        viewModel.CardDIVVisiblesable = !viewModel.VoucherDIVVisiblesable;
                        viewModel.CashDIVVisiblesable = !viewModel.VoucherDIVVisiblesable;
                        viewModel.WalletDIVVisiblesable = !viewModel.VoucherDIVVisiblesable;
                        viewModel.CreditCustDIVVisiblesable = !viewModel.VoucherDIVVisiblesable;
                        viewModel.CashAmount = viewModel.TotalEnterValue;
                        viewModel.VoucherCardAmount = viewModel.TotalEnterValue;
                        viewModel.ChangePaymentItemColor(varData);
                        viewModel.VoucherButtonEnableDisable = true;
                        // Applies the same sub-mode rule with the voucher list and
                        // VoucherDIVVisiblesableSub.
                        var data = viewModel.PaymentTyeListFilterVoucher.Where(a => a.PayGroup.ToLower() == varData.Name.ToLower());
                        if (data != null)
                        {
                            if (data.Count() > 1)
                            {
                                viewModel.VoucherDIVVisiblesableSub = false;
                            }
                            else
                            {
                                var crd = viewModel.PaymentTyeListFilterVoucher.Where(a => a.PayGroup.ToLower() == varData.Name.ToLower()).FirstOrDefault();
                                if (crd != null)
                                {
                                    viewModel.VoucherDIVVisiblesableSub = Boolean.Parse("True");
                                    viewModel.SelectedPaymentModeResponse = crd;
                                    viewModel.CardPaymentText = crd.Name + " Payment";
                                }
                            }

                        }
                    }
                }
                else
                {
                    // Reached when TotalEnterValue is zero or negative.
                    this.pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                }

            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The user sees no alert, and any view-model
                // fields set before the failure keep their new values.
                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage PaymentListItem_ItemTapped  Event  with error :" + ex.Message);
            }
        }

        /// <summary>
        /// Handles a tap on the wallet sub-mode list and makes the tapped item the selected payment
        /// mode.
        /// </summary>
        private async void Wallet_ItemTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                var viewModel = this.BindingContext as FlexiSalesPaymentModel;
                // With the gateway off, any wallet sub-mode is accepted. The wallet panel is
                // shown, cash, card and the voucher sub panel are hidden, and the phone number and
                // OTP are cleared so each wallet payment starts empty.
                if(!this.PaymentGatewayStatus)
                {
                    viewModel.WalletDIVVisiblesable = Boolean.Parse("True");
                    viewModel.CashDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                    viewModel.CardDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                    viewModel.VoucherDIVVisiblesableSub = !viewModel.WalletDIVVisiblesable;
                    viewModel.WalletCardButtonVisibility = true;
                    // The wallet amount is reset to the full outstanding value on every sub-mode
                    // tap.
                    viewModel.WalletCardAmount = viewModel.TotalEnterValue;
                    viewModel.CustomerWalletPhoneNo = string.Empty;
                    viewModel.WalletOTP = string.Empty;                    
                    viewModel.WalletSubDivVisibleDisable = true;
                    var varData = e.Item as PaymentModeResponse;
                    viewModel.SelectedPaymentModeResponse = varData;
                    viewModel.CardPaymentText = varData.Name + " Payment";
                }
                else
                {

                    // With the gateway on, the tapped item is selected and labelled before the
                    // check below, so a rejected wallet still remains in
                    // SelectedPaymentModeResponse and CardPaymentText.
                    var varData = e.Item as PaymentModeResponse;
                    viewModel.SelectedPaymentModeResponse = varData;
                    viewModel.CardPaymentText = varData.Name + " Payment";
                    // An exact, case-sensitive match on the composed label: only this one wallet
                    // name opens the panel with the gateway button, and every other name gets an
                    // informational alert.
                    if (viewModel.CardPaymentText == "AMAZONPAY Payment")
                    {
                        viewModel.WalletDIVVisiblesable = Boolean.Parse("True");
                        viewModel.CashDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                        viewModel.CardDIVVisiblesable = !viewModel.WalletDIVVisiblesable;
                        viewModel.WalletCardAmount = viewModel.TotalEnterValue;
                        viewModel.CustomerWalletPhoneNo = string.Empty;
                        viewModel.WalletOTP = string.Empty;
                        viewModel.WalletSubDivVisibleDisable = true;
                        viewModel.WalletCardButtonVisibility = false;
                        viewModel.WalletPayGatewayCardButtonVisibility = true;
                    }
                    else
                    {
                        this.pv.PopupAlertMethod("Info", "As Of Now "+viewModel.CardPaymentText+" Service Not Implemented.", "Return");
                    }

                }
                
            }
            catch (Exception ex)
            {
                // Follows the same pattern as the main list: the message is logged and the user
                // gets no alert.
                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage Wallet_ItemTapped  Event  with error :" + ex.Message);
            }
        }
    }
}
