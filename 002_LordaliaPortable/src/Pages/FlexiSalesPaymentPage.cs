/*
 * Handles the tender buttons and entry fields of a sales payment screen. The cash, wallet, card
 * and voucher handlers each check the typed amount and find the selected payment mode by name in
 * FlexiLocalDBController.PaymentModesList. Each then replaces any BillTransactionList line with
 * the same mode code by one new line holding the entered amount plus the removed line's amount.
 * Cash, wallet and card amounts above BalanceAmount go through a popup whose callback adds a line
 * for exactly the balance, while the voucher handler refuses them. The wallet request handler
 * fetches a gateway token and sends a payment request under a new MerchantTransactionId, which the
 * verify handler later reads to query that same transaction. The remaining handlers switch the
 * discount between percentage and value mode and keep text entries numeric.
 */
using Newtonsoft.Json;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Models;
using Lordalia.Portable.Response;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ZXing;
using ZXing.QrCode;
using ZXing.Rendering;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Connectivity;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPaymentPage : ContentPage
    {

        /// <summary>
        /// Adds or merges the cash tender line in this order: view-model check, text checks, mode
        /// lookup, zero guard, then either the capping popup or a merged line. Failures in the body
        /// reach one of two catch blocks, which write to AuditLog and show the user nothing.
        /// </summary>
        private async void btnCashSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                #region Begin initialized of View Model & Null checking
                // The "as" cast yields null when BindingContext is not a FlexiSalesPaymentModel,
                // and the handler then exits without any message.
                FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
                if (PMV == null)
                    return;
                

                // Empty or whitespace text is turned away here with its own alert, before IsNumber
                // sees it.
                if (string.IsNullOrWhiteSpace(txtCashRec.Text) == true)

                {

                    pv.PopupAlertMethod("InValid Amount", "please Enter Valid Amount", "Return");

                    return;

                }

                // IsNumber allows only unsigned digits with at most three decimals, so the
                // Convert.ToDecimal calls further down get parseable text.
                bool isNumber = IsNumber(txtCashRec.Text);

                if (!isNumber)
                {
                    pv.PopupAlertMethod("InValid Amount", "Please Enter Valid Amount", "Return");

                    return;

                }

                #endregion

                #region Declared Value Variable

                BillTransaction billTransactionObj = new BillTransaction();
                decimal payingAmount = 0, balanceAmt = 0;

                #endregion
                

                try
                    {

                        // Names are compared lower-cased. If no mode matches, paymentModelData is
                        // null, the first .Code access below throws, and the inner catch only logs
                        // it.
                        PaymentModeLocal paymentModelData = FlexiLocalDBController.PaymentModesList.
                         Where(a => a.Name.ToLower() == PMV.SelectedPaymentModeResponse.Name.ToLower()).FirstOrDefault();

                        // For cash the zero guard reads PMV.Sum. The wallet and card handlers
                        // guard on WalletAmount and CardAmount instead.
                        if (PMV.Sum == 0)
                        {
                            pv.PopupAlertMethod("Invalid", "Balance Amount Zero", "Return");

                            return;
                        }


                        #region Validation of greater amount & else part

                        // Equality is allowed. With BalanceAmount 150, an entry of "200" takes
                        // this capping branch and "150" takes the else branch.
                        if (Convert.ToDecimal(txtCashRec.Text) > Convert.ToDecimal(PMV.BalanceAmount))
                        {
                            // Any earlier line with this mode code is removed before the popup, so
                            // once the callback adds the capped line only one line of this code
                            // remains.
                            if (PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).Count() > 0)
                            {
                                BillTransaction tenderWithTypeExist = PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower()
                                == paymentModelData.Code.ToLower()).FirstOrDefault();
                                payingAmount = Convert.ToDecimal(tenderWithTypeExist.Amount);
                                PMV.BillTransactionList.Remove(tenderWithTypeExist);
                            }

                            // The list edit happens inside the callback handed to the popup, not
                            // in this branch. This handler awaits the popup before going on.
                            await pv.PopupChangeMethodAsync(Title: "Invalid Amount",
                                       Message: "The Amount You Cannot Exceed The Balance Amount",
                                      a =>
                                      {

                                          BillTransaction InvalidTender = new BillTransaction();
                                          // The line holds the whole BalanceAmount rather than the
                                          // typed amount. With balance 150 and entry 200 it stores
                                          // "150" with TenderChange "0".
                                          InvalidTender.Amount = PMV.BalanceAmount.ToString();
                                          InvalidTender.BillName = "Cash";
                                          InvalidTender.TenderChange = "0";
                                          InvalidTender.BillType = paymentModelData.Code;
                                          // When App.CurrencyType is exactly "LCY" PosCurrency is
                                          // used; any other value selects IntCurrency.
                                          InvalidTender.CurrencyType = App.CurrencyType == "LCY" ? PosCurrency : IntCurrency;
                                          InvalidTender.CurrencyCode = paymentModelData.CurrCode;

                                          InvalidTender.DeleteFontIcon = "\uF014";
                                          PMV.BillTransactionList.Add(InvalidTender);
                                          OnPropertyChanged("btnCashSave_Clicked");

                                          PMV.ChangeOtherItemsColor(InvalidTender);
                                          OnPropertyChanged("BillTransactionList");

                                          // The callback clears the cash entry after the capped
                                          // line has been added.
                                          txtCashRec.Text = "";

                                      });
                        }
                        else
                        {
                            // The existing line's amount is read into payingAmount and the line is
                            // removed. Entering cash twice therefore adds the amounts together
                            // instead of creating two lines.
                            if (PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).Count() > 0)
                            {
                                BillTransaction tenderWithTypeExist = PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).FirstOrDefault();
                                payingAmount = Convert.ToDecimal(tenderWithTypeExist.Amount);
                                PMV.BillTransactionList.Remove(tenderWithTypeExist);
                            }

                            billTransactionObj.BillName = "cash";
                            billTransactionObj.BillType = paymentModelData.Code;
                            billTransactionObj.CurrencyType = App.CurrencyType == "LCY" ? PosCurrency : IntCurrency;
                            billTransactionObj.CurrencyCode = paymentModelData.CurrCode;
                            billTransactionObj.DeleteFontIcon = "\uF014";
                            // For example, an existing cash line of "50" and a new entry of "30"
                            // leave a single line of "80". The sum is stored as a string.
                            billTransactionObj.Amount = (Convert.ToDecimal(txtCashRec.Text) + Convert.ToDecimal(payingAmount)).ToString();
                            billTransactionObj.TenderChange = "0";
                            // This replaces the CurrencyType set a few lines above, so the stored
                            // value is the lower-cased App.CurrencyType, e.g. "lcy".
                            billTransactionObj.CurrencyType = App.CurrencyType.ToLower();
                            PMV.BillTransactionList.Add(billTransactionObj);
                            OnPropertyChanged("BillTransactionList");
                            OnPropertyChanged("btnCashSave_Clicked");
                            // ChangeOtherItemsColor receives the new line only after it has been
                            // added to BillTransactionList.
                            PMV.ChangeOtherItemsColor(billTransactionObj);
                            OnPropertyChanged("BillTransactionList");
                        }


                        #endregion
                        // This runs after both branches. In the capping branch it comes after the
                        // awaited popup and clears the entry a second time.
                        txtCashRec.Text = "";
                    }

                catch (Exception ex)
                {
                    // This inner catch covers the mode lookup and the list edits, and the outer
                    // catch covers the view-model and text checks. Both log with App.StoreId.
                    AuditController.AuditLog(App.StoreId, "Exception at btnCashSave_Clicked Event With Msg :  " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog(App.StoreId, "Exception at btnCashSave_Clicked Event With Msg :  " + ex.Message, null);
            }
        }

        /// <summary>
        /// The pattern is anchored at both ends: one or more digits, then an optional dot followed
        /// by up to three digits. "12", "12." and "12.345" match, while "12.3456", ".5", "-3",
        /// "1,000" and "" do not. Regex.IsMatch throws ArgumentNullException for null input.
        /// </summary>
        public bool IsNumber(string input)
        {
            return Regex.IsMatch(input, @"^\d+(?:\.\d{0,3})?$");
        }

        /// <summary>
        /// Follows the same order as the cash handler for the wallet tender. It guards on
        /// PMV.WalletAmount, matches mode names trimmed as well as lower-cased, and stores a fixed
        /// text label in CardNo.
        /// </summary>
        private async void btnWalletCardSave_Clicked(object sender, EventArgs e)
        {
            try
            {


                #region Begin initialized of View Model & Null checking

                FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;

                if (PMV == null)
                    return;




                if (string.IsNullOrWhiteSpace(txtWalletAmount.Text) == true)

                {
                    pv.PopupAlertMethod("InValid Amount", "please Enter Valid Amount", "Return");

                    return;

                }

                bool isNumber = IsNumber(txtWalletAmount.Text);

                if (!isNumber)
                {

                    pv.PopupAlertMethod("InValid Amount", "Please Enter Valid Amount", "Return");


                    return;

                }

                #endregion

                #region Declared Value Variable

                BillTransaction billTransactionObj = new BillTransaction();
                decimal cardNoInsertAmt = 0, balanceAmt = 0;

                #endregion

                // Both sides are trimmed and lower-cased, so a stored name with stray spaces still
                // matches the selected mode.
                PaymentModeLocal paymentModelData = FlexiLocalDBController.PaymentModesList.
                Where(x => x.Name.Trim().ToLower() == PMV.SelectedPaymentModeResponse.Name.Trim().ToLower()).FirstOrDefault();


                // The guard reads WalletAmount, so a zero wallet amount stops here whatever the
                // entry text holds.
                if (PMV.WalletAmount == 0)
                {
                    pv.PopupAlertMethod("Invalid", "Balance_0", "Return");

                    return;
                }


                #region Validation of greater amount & else part

                // With BalanceAmount 80, an entry of "100" goes to the capping popup, while "80"
                // or less is added directly.
                if (Convert.ToDecimal(txtWalletAmount.Text) > Convert.ToDecimal(PMV.BalanceAmount))
                {
                    // Removing the same-code line before the popup leaves at most one line of this
                    // code once the callback adds the capped one.
                    if (PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).Count() > 0)
                    {
                        BillTransaction tenderWithTypeExist = PMV.BillTransactionList.ToList().
                            Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).FirstOrDefault();
                        cardNoInsertAmt = Convert.ToDecimal(tenderWithTypeExist.Amount);
                        PMV.BillTransactionList.Remove(tenderWithTypeExist);

                    }
                    PMV.OnPropertyChanged("btnWalletCardSave_Clicked");
                    await pv.PopupChangeMethodAsync(Title: "InvalidAmount",
                               Message: "TheAmountYouExceedsTheBalanceAmount",
                              a =>
                              {

                                  BillTransaction InvalidTender = new BillTransaction();
                                  InvalidTender.Amount = PMV.BalanceAmount.ToString();
                                  // Unlike the cash popup, the capped wallet line takes the
                                  // selected payment mode's name as BillName.
                                  InvalidTender.BillName = PMV.SelectedPaymentModeResponse.Name;
                                  InvalidTender.TenderChange = "0";
                                  InvalidTender.BillType = paymentModelData.Code;
                                  InvalidTender.CurrencyType = App.CurrencyType == "LCY" ? PosCurrency : IntCurrency;
                                  InvalidTender.CurrencyCode = paymentModelData.CurrCode;
                                  PMV.OnPropertyChanged("btnWalletCardSave_ClickedPopupChangeMethodAsync");
                                  InvalidTender.DeleteFontIcon = "\uF014";
                                  PMV.BillTransactionList.Add(InvalidTender);
                                  PMV.OnPropertyChanged("BillTransactionList");
                                  PMV.ChangeOtherItemsColor(InvalidTender);
                                  PMV.OnPropertyChanged("BillTransactionList");

                                  // The wallet entry is cleared inside the callback once the
                                  // capped line is in the list.
                                  txtWalletAmount.Text = "";
                              });
                }
                else
                {
                    if (PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).Count() > 0)
                    {
                        // The old line's amount goes into cardNoInsertAmt so that it is added into
                        // the replacement line.
                        BillTransaction tenderWithTypeExist = PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).FirstOrDefault();
                        cardNoInsertAmt = Convert.ToDecimal(tenderWithTypeExist.Amount);
                        PMV.BillTransactionList.Remove(tenderWithTypeExist);
                    }
                    billTransactionObj.BillName = paymentModelData.Name;
                    billTransactionObj.BillType = paymentModelData.Code;
                    billTransactionObj.CurrencyType = App.CurrencyType == "LCY" ? PosCurrency : IntCurrency;
                    billTransactionObj.CurrencyCode = paymentModelData.CurrCode;
                    billTransactionObj.DeleteFontIcon = "\uF014";
                    // CardNo holds a fixed text label here, not a number the user typed.
                    billTransactionObj.CardNo = "Amazon Pay";
                    // For example, an existing wallet line of "40" and an entry of "25" leave one
                    // line of "65".
                    billTransactionObj.Amount = (Convert.ToDecimal(txtWalletAmount.Text) + Convert.ToDecimal(cardNoInsertAmt)).ToString();
                    // This overrides the PosCurrency/IntCurrency choice made above with the
                    // lower-cased App.CurrencyType.
                    billTransactionObj.CurrencyType = App.CurrencyType.ToLower();
                    billTransactionObj.TenderChange = "0";
                    PMV.BillTransactionList.Add(billTransactionObj);
                    PMV.OnPropertyChanged("BillTransactionList");
                    PMV.OnPropertyChanged("btnWalletCardSave_Clicked");
                    PMV.ChangeOtherItemsColor(billTransactionObj);
                    PMV.OnPropertyChanged("BillTransactionList");
                }

                #endregion

                txtWalletAmount.Text = "";
            }
            catch (Exception ex)
            {
                AuditController.AuditLog(App.StoreId, "Exception at btnWalletCardSave_Clicked Event With Msg :  " + ex.Message, null);
            }
        }

        /// <summary>
        /// The card tender follows the same order as the wallet handler. It guards on
        /// PMV.CardAmount and stores the text "Card" in CardNo.
        /// </summary>
        private async void btnCardSave_Clicked(object sender, EventArgs e)
        {
            try
            {


                #region Begin initialized of View Model & Null checking
                FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
                if (PMV == null)
                    return;


                if (string.IsNullOrWhiteSpace(txtCreditCardAmount.Text) == true)

                {

                    pv.PopupAlertMethod("InValid Amount", "please Enter Valid Amount", "Return");

                    return;

                }

                bool isNumber = IsNumber(txtCreditCardAmount.Text);

                if (!isNumber)

                {

                    pv.PopupAlertMethod("InValid Amount", "Please Enter Valid Amount", "Return");

                    return;

                }

                #endregion

                #region Declared Value Variable

                BillTransaction billTransactionObj = new BillTransaction();
                decimal cardNoInsertAmt = 0, balanceAmt = 0;

                #endregion

                // The name match lower-cases both sides but does not trim, unlike the wallet
                // handler.
                PaymentModeLocal paymentModelData = FlexiLocalDBController.PaymentModesList.
                Where(x => x.Name.ToLower() == PMV.SelectedPaymentModeResponse.Name.ToLower().ToLower()).FirstOrDefault();


                // A zero CardAmount stops here before any entry amount is compared or any line is
                // touched.
                if (PMV.CardAmount == 0)
                {
                    pv.PopupAlertMethod("Invalid", "Balance_0", "Return");

                    return;
                }


                #region Validation of greater amount & else part

                // With BalanceAmount 60, an entry of "75" goes to the capping popup, while "60" is
                // added directly.
                if (Convert.ToDecimal(txtCreditCardAmount.Text) > Convert.ToDecimal(PMV.BalanceAmount))
                {
                    if (PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).Count() > 0)
                    {
                        BillTransaction tenderWithTypeExist = PMV.BillTransactionList.ToList().
                            Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).FirstOrDefault();
                        cardNoInsertAmt = Convert.ToDecimal(tenderWithTypeExist.Amount);
                        PMV.BillTransactionList.Remove(tenderWithTypeExist);

                    }

                    PMV.OnPropertyChanged("btnCardSave_Clicked");
                    await pv.PopupChangeMethodAsync(Title: "Invalid Amount",
                               Message: "The Amount You Cannot Exceed The Balance Amount",
                              a =>
                              {

                                  BillTransaction InvalidTender = new BillTransaction();
                                  // The capped line carries the whole balance, e.g. "60" for the
                                  // case above, whatever amount was typed.
                                  InvalidTender.Amount = PMV.BalanceAmount.ToString();
                                  InvalidTender.BillName = PMV.SelectedPaymentModeResponse.Name;
                                  InvalidTender.TenderChange = "0";
                                  InvalidTender.BillType = paymentModelData.Code;
                                  InvalidTender.CurrencyType = App.CurrencyType == "LCY" ? PosCurrency : IntCurrency;
                                  InvalidTender.CurrencyCode = paymentModelData.CurrCode;
                                  PMV.OnPropertyChanged("btnCardSave_ClickedPopupChangeMethodAsync");
                                  InvalidTender.DeleteFontIcon = "\uF014";
                                  PMV.BillTransactionList.Add(InvalidTender);
                                  PMV.OnPropertyChanged("BillTransactionList");
                                  PMV.ChangeOtherItemsColor(InvalidTender);
                                  PMV.OnPropertyChanged("BillTransactionList");

                                  txtCreditCardAmount.Text = "";
                              });
                }
                else
                {
                    if (PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == paymentModelData.Code.ToLower()).Count() > 0)
                    {
                        // The same-code line is found and removed, and its amount is folded into
                        // the new line.
                        BillTransaction tenderWithTypeExist = PMV.BillTransactionList.ToList().Where(a => a.BillType.ToLower()
                                                            == paymentModelData.Code.ToLower()).FirstOrDefault();
                        cardNoInsertAmt = Convert.ToDecimal(tenderWithTypeExist.Amount);
                        PMV.BillTransactionList.Remove(tenderWithTypeExist);
                    }
                    billTransactionObj.BillName = PMV.SelectedPaymentModeResponse.Name;
                    billTransactionObj.BillType = paymentModelData.Code;
                    billTransactionObj.CurrencyType = App.CurrencyType == "LCY" ? PosCurrency : IntCurrency;
                    billTransactionObj.CurrencyCode = paymentModelData.CurrCode;
                    billTransactionObj.DeleteFontIcon = "\uF014";
                    billTransactionObj.CardNo = "Card";
                    // For example, a prior card line of "20" plus an entry of "15" becomes a
                    // single "35" line.
                    billTransactionObj.Amount = (Convert.ToDecimal(txtCreditCardAmount.Text) + Convert.ToDecimal(cardNoInsertAmt)).ToString();
                    // This assignment replaces the currency selection two statements above.
                    billTransactionObj.CurrencyType = App.CurrencyType.ToLower();
                    billTransactionObj.TenderChange = "0";
                    PMV.BillTransactionList.Add(billTransactionObj);
                    PMV.OnPropertyChanged("BillTransactionList");
                    PMV.OnPropertyChanged("btnCardSave_Clicked");
                    PMV.ChangeOtherItemsColor(billTransactionObj);
                    PMV.OnPropertyChanged("BillTransactionList");
                }

                #endregion

                txtCreditCardAmount.Text = "";
            }
            catch (Exception ex)
            {
                AuditController.AuditLog(App.StoreId, "Exception at btnCardSave_Clicked Event With Msg :  " + ex.Message, null);
            }
        }

        /// <summary>
        /// Runs synchronously and never shows a popup with a callback: a voucher above the balance
        /// is refused, not capped. The amount stored comes from the view model's VoucherCardAmount;
        /// the voucher amount text is only format-checked here.
        /// </summary>
        private void btnVoucherSave_Clicked(object sender, EventArgs e)
        {

            try
            {
                // There is no null check. A null view model throws at the Sum read, and the outer
                // catch logs it.
                FlexiSalesPaymentModel viewModelSelect = this.BindingContext as FlexiSalesPaymentModel;


                #region Begin initialized of View Model & Null checking
                // A positive Sum is needed before any voucher check runs. Otherwise the "Balance
                // amount 0" alert is shown.
                if (viewModelSelect.Sum > 0)
                {

                    // isNumber is computed up front but is consulted only when a voucher card
                    // number is present.
                    bool isNumber = IsNumber(txtVoucherAmount.Text);

                    if (string.IsNullOrWhiteSpace(viewModelSelect.VoucherCardNo))
                    {

                        pv.PopupAlertMethod("Required", "Voucher Card number required", "Return");

                    }
                    else if (!isNumber)
                    {
                        #region Alert for Manual Entry -VCM
                        pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");

                        // Invalid text is wiped and the field is refocused so the amount can be
                        // typed again at once.
                        txtVoucherAmount.Text = "";
                        txtVoucherAmount.Focus();
                        #endregion
                    }
                    else
                    {


                        #endregion




                        try
                        {
                            #region Validation of amount & CardLen


                            // Requiring more than three characters guarantees at least four, which
                            // keeps the last-four Substring below in range.
                            if (viewModelSelect.VoucherCardNo.ToString().Length > 3)
                            {
                                if (viewModelSelect.VoucherCardAmount > 0)
                                {
                                    // With BalanceAmount 100, a voucher of 120 is refused and the
                                    // handler returns, while exactly 100 is accepted.
                                    if (viewModelSelect.VoucherCardAmount > viewModelSelect.BalanceAmount)

                                    {
                                        pv.PopupAlertMethod("Invalid", "VoucherCard amount cannot be greater than Bill Amount", "Return");

                                        return;
                                    }

                                    decimal insertAmt = 0;
                                    decimal remainingAmt = 0;
                                    BillTransaction billTransactionObj = new BillTransaction();

                                    PaymentModeLocal varPayData = FlexiLocalDBController.PaymentModesList.
                                        Where(a => a.Name.ToLower() == viewModelSelect.SelectedPaymentModeResponse.Name.ToLower())
                                                             .FirstOrDefault();


                                    // Any earlier voucher line with the same mode code is removed,
                                    // and its amount is added into the new line.
                                    if (viewModelSelect.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).Count() > 0)
                                    {
                                        BillTransaction tenderWithTypeExist = viewModelSelect.BillTransactionList.ToList().Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).FirstOrDefault();
                                        // The null check guards only the amount read. Remove is
                                        // still called with the found item.
                                        if (tenderWithTypeExist != null)
                                            insertAmt = Convert.ToDecimal(tenderWithTypeExist.Amount);
                                        viewModelSelect.BillTransactionList.Remove(tenderWithTypeExist);
                                    }
                                    billTransactionObj.BillName = viewModelSelect.SelectedPaymentModeResponse.Name;
                                    billTransactionObj.BillType = varPayData.Code;
                                    billTransactionObj.CurrencyCode = varPayData.CurrCode;

                                    billTransactionObj.DeleteFontIcon = "\uF014";
                                    // Only the last four characters are stored. For example,
                                    // "VCH123456" gives CardNo "3456".
                                    billTransactionObj.CardNo = viewModelSelect.VoucherCardNo.ToString().Substring(viewModelSelect.VoucherCardNo.ToString().Length - 4);
                                    // For example, an earlier voucher line of "30" plus a
                                    // VoucherCardAmount of 20 gives "50".
                                    billTransactionObj.Amount = (Convert.ToDecimal(insertAmt) + Convert.ToDecimal(viewModelSelect.VoucherCardAmount)).ToString();
                                    // The voucher line takes the lower-cased App.CurrencyType and
                                    // never goes through the PosCurrency/IntCurrency choice.
                                    billTransactionObj.CurrencyType = App.CurrencyType.ToLower();
                                    billTransactionObj.TenderChange = "0";
                                    viewModelSelect.BillTransactionList.Add(billTransactionObj);
                                    OnPropertyChanged("BillTransactionList");
                                    OnPropertyChanged("btnVoucherSave_Clicked");
                                    viewModelSelect.ChangeOtherItemsColor(billTransactionObj);
                                    OnPropertyChanged("BillTransactionList");

                                    // Both voucher entries are cleared only on a successful add.
                                    // Every refusal path leaves them as typed.
                                    txtVoucherNo.Text = "";
                                    txtVoucherAmount.Text = "";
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
                            AuditController.AuditLog("Lordalia Payment", "Exception at btnCardSave_Clicked Event With Msg :  " + ex.Message, null);
                        }
                        #endregion
                    }
                }
                else
                {

                    pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner block, such as a null view model, are logged under
                // a fixed source name instead of App.StoreId.
                AuditController.AuditLog("Lordalia Payment", "Exception at btnVoucherSave_Clicked Event With Msg :  " + ex.Message, null);
            }

        }
        /// <summary>
        /// Clearing on focus makes typing start from an empty field rather than appending to the
        /// earlier total.
        /// </summary>
        private void totalEntry_Focused(object sender, FocusEventArgs e)
        {
            totalEntry.Text = "";
        }

  

        /// <summary>
        /// Selects percentage mode. The Radio pair marks the chosen option and the Circle pair is
        /// set to the opposite values, giving PercentageRadio true, ValueRadio false, ValueCircle
        /// true and PercentageCircle false. IsDiscountofPercentageorValue true stands for
        /// percentage.
        /// </summary>
        private void PercentageRadio_Tapped(object sender, EventArgs e)
        {
            FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
            PMV.PercentageRadio = true;
                PMV.ValueRadio = false;
                PMV.ValueCircle = true;
                PMV.PercentageCircle = false;
            PMV.IsDiscountofPercentageorValue = true;
        }

        /// <summary>
        /// Selects value mode and leaves exactly the reverse of the percentage state:
        /// PercentageRadio false, ValueRadio true, ValueCircle false and PercentageCircle true.
        /// </summary>
        private void ValueRadio_Tapped(object sender, EventArgs e)
        {
            FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
            PMV.PercentageRadio = false;
                PMV.ValueRadio = true;
                PMV.ValueCircle = false;
                PMV.PercentageCircle = true;
            PMV.IsDiscountofPercentageorValue = false;
        }



        /// <summary>
        /// Sets the same state as PercentageRadio_Tapped, so either percentage control yields
        /// identical flags.
        /// </summary>
        private void PercentageCircle_Tapped(object sender, EventArgs e)
        {
            FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
            PMV.PercentageRadio = true;
                PMV.ValueRadio = false;
                PMV.ValueCircle = true;
                PMV.PercentageCircle = false;
            PMV.IsDiscountofPercentageorValue = true;
        }

      

        /// <summary>
        /// Sets the same state as ValueRadio_Tapped, so either value control yields identical
        /// flags.
        /// </summary>
        private void ValueCircle_Tapped(object sender, EventArgs e)
        {
            FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
            PMV.PercentageRadio = false;
                PMV.ValueRadio = true;
                PMV.ValueCircle = false;
                PMV.PercentageCircle = true;
            PMV.IsDiscountofPercentageorValue = false;
        }

      

        private void PercentageRad_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {

        }


        private void ValueRad_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {

        }

        /// <summary>
        /// Uses decimal.TryParse under the current culture and discards the parsed value, returning
        /// only whether parsing worked.
        /// </summary>
        public bool CheckDevimal(string strValue)
        {
            decimal _dummy;
            if (decimal.TryParse(strValue, out _dummy))
                return true;
            return false;
        }
        public static bool IsDigit(string strValue)
        {
            return true;
        }

        /// <summary>
        /// The default TryParse style accepts surrounding white space, a sign and group separators.
        /// Under a culture with ',' grouping, "-1,000.5" passes here although IsNumber rejects it.
        /// </summary>
        private bool IsDecimalFormat(string input)
        {
            decimal _dummy;
            return decimal.TryParse(input, out _dummy);
        }

        /// <summary>
        /// Keeps the cash entry parseable by stripping stray characters after each edit.
        /// </summary>
        private void TxtCashRec_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The work is queued on the main thread and uses e.NewTextValue from this event.
            Device.BeginInvokeOnMainThread(() =>
            {
                string trimRecAmt = txtCashRec.Text.Substring(0);

                // Text that already parses, such as "-5", is left alone. "12a" becomes "12", and
                // "abc" strips to empty and becomes "0".
                if (!IsDecimalFormat(e.NewTextValue))
                {
                    string removeInvalidChar = System.Text.RegularExpressions.Regex.Replace(e.NewTextValue, "[^0-9.]", "");
                    txtCashRec.Text = string.IsNullOrWhiteSpace(removeInvalidChar) ? "0" : removeInvalidChar;
                }
            });
        }

        /// <summary>
        /// Builds a string of decimal digits from a cryptographic generator, one byte per digit. A
        /// length of 0 returns an empty string.
        /// </summary>
        public static string RandomInt(int length)
        {
            const string digits = "0123456789";
            char[] result = new char[length];
            byte[] buffer = new byte[1];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < length; i++)
                {
                    // Bytes 250 to 255 are drawn again so that the 250 accepted values split
                    // evenly, 25 per digit; keeping them would favour 0 to 5. For example, byte
                    // 137 gives digit 7.
                    do
                    {
                        rng.GetBytes(buffer);
                    } while (buffer[0] >= 250);
                    result[i] = digits[buffer[0] % digits.Length];
                }
            }
            return new string(result);
        }


        /// <summary>
        /// Starts a wallet payment: after the phone and connectivity checks it gets a token, then
        /// sends the payment request. The outcome is written into CustomerWalletPhoneNo as
        /// "success" or "Unsuccess".
        /// </summary>
        private async void btnWalletCardRequest_Clicked(object sender, EventArgs e)
        {
            FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
            

            try
            {



                if (!string.IsNullOrEmpty(txtCustomerWalletPhoneNo.Text))
                {
                    // Only the length is checked, so any text of ten or more characters passes to
                    // the network steps.
                    if (txtCustomerWalletPhoneNo.Text.Length >= 10)
                    {
                        PMV.ProcessText = "Checking Internet Available Or not";
                        // There are two steps: the device must report a connection, and then
                        // ReachabilityURL must answer on port 80 within 5000 ms.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            if (await CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000))

                            {

                                try
                                {

                                    // The spinner turns on and the request button turns off. This
                                    // handler never re-enables the button;
                                    // btnWalletCardCancel_Clicked does.
                                    PMV.RunSpinner = true;

                                    PMV.RequestButtonEnableDisable = false;


                                    var TokeApiUri = Constants.PaymentGatewayURL + "/PAYGW/api/GetToken?loccode=Test_Store_ID_1&CorporateID=CUST000000";

                                    // One client serves both the token call and the payment call
                                    // below.
                                    HttpClient clientTokenAPI = new HttpClient();

                                    // ResponseHeadersRead returns once headers arrive. The body is
                                    // read afterwards through .Result, which blocks until it is
                                    // fully read.
                                    HttpResponseMessage responseTokenAPI = await clientTokenAPI.GetAsync(new Uri(TokeApiUri), HttpCompletionOption.ResponseHeadersRead);

                                    if (responseTokenAPI.IsSuccessStatusCode)
                                    {

                                        var TokenKeys = responseTokenAPI.Content.ReadAsStringAsync().Result;
                                        // Token and TokenFile from this response are placed in the
                                        // payment URL.
                                        var TokenDataClass = JsonConvert.DeserializeObject<TokenFileData>(responseTokenAPI.Content.ReadAsStringAsync().Result);

                                        // The id is a fixed prefix plus 15 random digits. It is
                                        // kept in MerchantTransactionId so that the verify handler
                                        // can query the same transaction.
                                        MerchantTransactionId = "CUST000000" + RandomInt(15);
                                        string PhoneNo = txtCustomerWalletPhoneNo.Text;

                                        // The amount is formatted with InvariantCulture, so the
                                        // decimal separator is always '.', e.g. 1234.50 becomes
                                        // "1234.50". datetimes uses local time in the pattern
                                        // "dd/MMM/yyy hh:mm:ss tt".
                                        var AmazonPayUrl =
                                               Constants.PaymentGatewayURL + "/PAYGW/api/AmazonPay?cashierMobileNo=9000000000&storeId=Test_Store_ID_1&storeIdType=MERCHANT_STORE_ID&merchantId&customerIdType=PHONE_NUMBER&customerIdValue=" + PhoneNo +
                                                "&signatureMethod=HmacSHA384&signatureVersion=4&accessKeyId&amount=" + Convert.ToString(PMV.WalletAmount, System.Globalization.CultureInfo.InvariantCulture) + "&currencyCode=INR" +
                                                "&merchantTransactionId=" + MerchantTransactionId + "&Token=" + TokenDataClass.Token + "&TokenFile=" + TokenDataClass.TokenFile + "&CorporateId=CUST000000" +
                                                "&PosNo=2&ServiceType=FP&ApiType=P&datetimes=" + DateTime.Now.ToString("dd/MMM/yyy hh:mm:ss tt");


                                        // The body is parsed whatever the status code; both status
                                        // and parsed code decide the outcome below.
                                        HttpResponseMessage responseAmazonPayAPI = await clientTokenAPI.GetAsync(new Uri(AmazonPayUrl), HttpCompletionOption.ResponseHeadersRead);

                                        var AmazonPayCredentialKeys = responseAmazonPayAPI.Content.ReadAsStringAsync().Result;
                                        var PaysAddressClass = JsonConvert.DeserializeObject<PaymentResult>(responseAmazonPayAPI.Content.ReadAsStringAsync().Result);
                                        // An HTTP error status, a missing code or PAYMENT_UNSUCCESS
                                        // is treated as failure.
                                        if (!responseAmazonPayAPI.IsSuccessStatusCode || PaysAddressClass == null || string.IsNullOrEmpty(PaysAddressClass.code) || PaysAddressClass.code == "PAYMENT_UNSUCCESS")
                                        {
                                            // Assigning "" first makes the final assignment a
                                            // change even when the same status string was set
                                            // before. The status text replaces the typed phone
                                            // number in the view model.
                                            PMV.CustomerWalletPhoneNo = "";
                                            PMV.CustomerWalletPhoneNo = "Unsuccess";
                                        }
                                        else
                                        {
                                            PMV.CustomerWalletPhoneNo = "";
                                            PMV.CustomerWalletPhoneNo = "success";


                                        }



                                    }

                                    // This runs whether or not the token call succeeded. A failed
                                    // token response turns the spinner off without any alert.
                                    PMV.RunSpinner = false;

                                }
                                catch (Exception ex)
                                {
                                    AuditController.AuditLog("Lordalia Payment", "Exception at btnWalletCardRequest_Clicked Event With Msg :  " + ex.Message, null);
                                    PMV.RunSpinner = false;
                                }

                            }
                            else
                            {
                                pv.PopupAlertMethod("Network Error", "Bad internet connectivity", "OK");
                                return;
                            }
                        }
                        else
                        {
                            pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                            PMV.ProcessText = string.Empty;
                            return;
                        }

                    }
                    else
                    {
                        pv.PopupAlertMethod("Info", "Please Enter 10 Digit Mobile Number.", "Return");
                        return;
                    }


                }
                else
                {
                    pv.PopupAlertMethod("Info", "Please Enter Mobile Number.", "Return");

                }



            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage btnWalletCardRequest_Clicked  Event  with error :" + ex.Message, null);

            }
        }


        /// <summary>
        /// Checks a wallet payment. It needs non-empty OTP text, runs the same connectivity and
        /// token steps, then queries the status (ApiType=CS) of the transaction id stored by the
        /// last request.
        /// </summary>
        private async void btnWalletCardVerify_Clicked(object sender, EventArgs e)
        {
            FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;
            if (!string.IsNullOrEmpty(txtCustomerWalletOtp.Text))
            {

                PMV.ProcessText = "Checking Internet Available Or not";
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (await CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000))

                    {

                        try
                        {

                            PMV.RunSpinner = true;

                            // The verify button stays disabled after a success and is re-enabled
                            // only on failure or by the cancel handler.
                            PMV.VerifyButtonEnableDisable = false;


                            var TokeApiUri = Constants.PaymentGatewayURL + "/PAYGW/api/GetToken?loccode=Test_Store_ID_1&CorporateID=CUST000000";

                            HttpClient clientTokenAPI = new HttpClient();

                            HttpResponseMessage responseTokenAPI = await clientTokenAPI.GetAsync(new Uri(TokeApiUri), HttpCompletionOption.ResponseHeadersRead);

                            if (responseTokenAPI.IsSuccessStatusCode)
                            {

                                var TokenDataClass = JsonConvert.DeserializeObject<TokenFileData>(responseTokenAPI.Content.ReadAsStringAsync().Result);


                                string PhoneNo = txtCustomerWalletPhoneNo.Text;


                                // transactionIdType MERCHANT_TXN_ID together with
                                // MerchantTransactionId ties this query to the id created by the
                                // last request. The phone number is taken from the entry as it now
                                // reads.
                                var AmazonPayUrl = Constants.PaymentGatewayURL + "/PAYGW/api/AmazonPay?" +
                                        "transactionIdType=MERCHANT_TXN_ID&transactionId=" + MerchantTransactionId +
                                        "&merchantId&signatureMethod=HmacSHA384&signatureVersion=4&accessKeyId&storeId=Test_Store_ID_1" +
                                        "&storeIdType=MERCHANT_STORE_ID&Token=" + TokenDataClass.Token +
                                        "&TokenFile=" + TokenDataClass.TokenFile + "&CorporateId=CUST000000&PosNo=2" +
                                        "&ServiceType=FP&ApiType=CS&PhoneNo=" + PhoneNo + "&datetimes=" + DateTime.Now.ToString("dd/MMM/yyy hh:mm:ss tt");




                                HttpResponseMessage responseAmazonPayAPI = await clientTokenAPI.GetAsync(new Uri(AmazonPayUrl), HttpCompletionOption.ResponseHeadersRead);

                                var AmazonPayCredentialKeys = responseAmazonPayAPI.Content.ReadAsStringAsync().Result;
                                var PaysAddressClass = JsonConvert.DeserializeObject<PaymentResult>(responseAmazonPayAPI.Content.ReadAsStringAsync().Result);
                                // A failure is decided exactly as in the request handler: a bad
                                // HTTP status, no parsed body, an empty code, or the
                                // PAYMENT_UNSUCCESS code.
                                if (!responseAmazonPayAPI.IsSuccessStatusCode || PaysAddressClass == null || string.IsNullOrEmpty(PaysAddressClass.code) || PaysAddressClass.code == "PAYMENT_UNSUCCESS")
                                {
                                    pv.PopupAlertMethod("UnSuccess", "Verification Failed.Please Try Again ", "OK");





                                    // After a failure, Verify and the wallet Cancel button are
                                    // turned back on so that the user can retry or back out.
                                    PMV.VerifyButtonEnableDisable = true;
                                    PMV.WalletCancelButtonEnableDisable = true;
                                    var paymentMode = FlexiLocalDBController.PaymentModesList.Where(x => x.Name.Trim().ToLower() == "Credit".Trim().ToLower()).FirstOrDefault();

                                }
                                else
                                {
                                    pv.PopupAlertMethod("Success", "Verification success.", "OK");
                                    PaymentDetails test = new PaymentDetails();
                                    test.Amount = txtWalletAmount.Text;
                                    test.OTP = txtCustomerWalletOtp.Text;
                                    test.PhoneNo = txtCustomerWalletPhoneNo.Text;


                                    var paymentMode = FlexiLocalDBController.PaymentModesList.Where(x => x.Name.Trim().ToLower() == "Credit".Trim().ToLower()).FirstOrDefault();
                                }
                            }
                            // The spinner is reset after either outcome and also when the token
                            // call fails. The catch resets it for exceptions.
                            PMV.RunSpinner = false;
                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("Lordalia Payment", "Exception at btnWalletCardVerify_Clicked Event With Msg :  " + ex.Message, null);
                            PMV.RunSpinner = false;
                        }
                    }
                    else
                    {
                        pv.PopupAlertMethod("Network Error", "Bad internet connectivity", "OK");
                        return;
                    }
                }
                else
                {
                    pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                    PMV.ProcessText = string.Empty;
                    return;

                }
            }
            else
            {
                pv.PopupAlertMethod("Info", "Please Enter OTP.", "Return");            }
        }


        /// <summary>
        /// Turns the SalesSummery, Verify and Request flags back on, undoing the disabling done by
        /// the request and verify handlers. Any exception is swallowed.
        /// </summary>
        private void btnWalletCardCancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                FlexiSalesPaymentModel PMV = this.BindingContext as FlexiSalesPaymentModel;

                PMV.SalesSummeryEnableDisable = true;
                PMV.VerifyButtonEnableDisable = true;
                PMV.RequestButtonEnableDisable = true;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Copies the discount text into VM.DiscountApplyText when it is empty or valid.
        /// </summary>
        private void DiscountApplyText_TextChangedEvent(object sender, TextChangedEventArgs e)
        {

            try
            {
                FlexiSalesPaymentModel VM = this.BindingContext as FlexiSalesPaymentModel;
                // IsNumber runs before the empty check, so a null Text throws into the empty catch
                // and VM stays unchanged.
                bool isNumber = IsNumber(DiscountApplyText.Text);
                if (string.IsNullOrEmpty(DiscountApplyText.Text))
                {
                    // Clearing the field sets the discount to 0 instead of keeping the last value.
                    VM.DiscountApplyText = 0;
                }
                else if (!isNumber)
                {

                    pv.PopupAlertMethod("Invalid", "You entered wrong data", "Return");
                }
                else
                {
                    // For example, "12.5" gives 12.5. "12.5%" shows the alert instead and keeps
                    // the previous discount.
                    VM.DiscountApplyText = Convert.ToDecimal(DiscountApplyText.Text);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Copies the credit customer's mobile text into the view model, or resets the lookup state
        /// when the field is emptied.
        /// </summary>
        private void txtCreditCustMobile_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                FlexiSalesPaymentModel VM = this.BindingContext as FlexiSalesPaymentModel;
                bool isNumber = IsNumber(txtCreditCustMobile.Text);
                if (string.IsNullOrEmpty(txtCreditCustMobile.Text))
                {
                    // Emptying the number clears the looked-up name and balance, enables fetching
                    // details again and disables the credit cash button. No earlier customer's
                    // details remain beside an empty number.
                    VM.CreditCustMobileNo = "";
                    VM.GetCreditCustDetailsBtnEnableDisable = true;
                    VM.CreditCustName = "";
                    VM.CreditCustBalance = 0;
                    VM.CreditCashButtonEnableDisable = false;
                }
                else if (!isNumber)
                {

                    pv.PopupAlertMethod("Invalid", "You entered wrong data", "Return");
                }
                else
                {
                    // Only text that passes IsNumber is copied. Invalid text shows an alert and
                    // leaves the previous CreditCustMobileNo in place.
                    VM.CreditCustMobileNo = txtCreditCustMobile.Text;
                }
            }
            catch (Exception ex)
            {

            }
        }


        private void BtnDiscountApply_Clicked(object sender, EventArgs e)
        {

        }
    }


}
