/*
 * Handles the sales tab's pay button, from the first checks to the hand-off of the cart to a
 * tender path. It rejects the tap if a payment is already under way, if the bill is a
 * cancellation, or, when the user settings require a customer, if no customer or no valid mobile
 * number is set. It then awaits the promotion check and, for a positive total, takes one of three
 * paths. These are a direct-pay popup, an immediate cash tender built in code, or a modal payment
 * page chosen by platform. The bound view model's PaymentButtonEnableDisable flag guards against
 * repeated taps. The busy indicator and main grid visibility are switched around each tender path.
 */
using Newtonsoft.Json;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Models;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// Async void click handler, so the outer catch logs any exception and re-enables the
        /// button. Nothing is left to escape to the caller.
        /// </summary>
        async void Payment_Clicked(object sender, EventArgs e)
        {
            // Every later cast of BindingContext (tempModel, vm and the inline casts) yields this
            // same view model instance, so their writes share one state.
            FlexiSalesMainNewModel model = BindingContext as FlexiSalesMainNewModel;
            // While the flag is false, the tap only shows a wait popup and leaves all state
            // untouched. This is what makes the handler refuse a second payment started before the
            // first one finishes.
            if (!model.PaymentButtonEnableDisable)
            {
                pv.PopupAlertMethod("Wait", "Please wait....", "OK"); return;
            }

            try
            {
                // Focus leaves the scan entry before any alert, popup or navigation below.
                scanEntry.Unfocus();
                // A positive BillCancelNo means the sale is in bill-cancel mode, where tendering
                // is refused outright.
                if ((BindingContext as FlexiSalesMainNewModel).BillCancelNo > 0)
                {
                    pv.PopupAlertMethod("No Access", "You donot have a permission to Tender at Bill Cancel", "Return");
                    return;
                }

                // The setting is stored as text and compared after lowering, so "True" and "TRUE"
                // also select this branch. Any other value, including an empty string, takes the
                // branch at the final else.
                if (FlexiLocalDBController.UserInfo.CustomerRequired.ToLower() == "true")
                {

                    // A blank customer code stops payment and enables the add-customer control so
                    // one can be entered. The button flag is still true from the guard, so the
                    // user can retry.
                    if (string.IsNullOrWhiteSpace(model.SelectedCustomer.CustCode))
                    {
                        pv.PopupAlertMethod("Required", "Customer details required", "Return");
                        (BindingContext as FlexiSalesMainNewModel).AddCustomerenabled = true;
                        return;
                    }

                    else if (model.SelectedCustomer.MobileNo.Length < 10 || model.SelectedCustomer.MobileNo.Length > 12)
                    {
                        // Reached when MobileNo is shorter than 10 or longer than 12 characters.
                        // For example, a 9-character number is rejected, while lengths 10, 11 and
                        // 12 pass through.
                        pv.PopupAlertMethod("Alert", "Invalid Phone Number", "Return");
                        return;
                    }

                    AuditController.AuditLog("Lordalia Sale", "Pay button clicked", null);
      
                    // Visible number buttons mean a quantity entry is still open, and payment
                    // waits until it is finished.
                    if (model.BoolNumberButtonVisible == true)
                    {
                        pv.PopupAlertMethod("Alert", "Please Select Quantity", "Return");
                        return;
                    }

                    #region  Direct Pay and Change Popup                     
                    try
                    {
                        var tempModel = BindingContext as FlexiSalesMainNewModel;

                        // A false result from the promotion logic ends the attempt at the else
                        // below, with the button re-enabled and nothing tendered.
                        bool check4Promo = await BogoandDiscountPromoLogic(tempModel.ItemsSelected, tempModel.TotalSum);

                        scanEntry.Unfocus();

                        if (check4Promo is true)
                        {
                            // The total is converted to decimal. Zero or negative totals show the
                            // "Total cart value is 0" alert; for example, 0 is refused and 12.50
                            // proceeds.
                            if (Convert.ToDecimal(tempModel.TotalSum) > decimal.Zero)
                            {
                                // The button is locked, the grid hidden and the busy indicator
                                // shown before any awaited navigation, so a tap during the await
                                // hits the guard at the top.
                                model.PaymentButtonEnableDisable = false;
                                tempModel.BoolMainGrid = false; tempModel.PaymentButtonEnableDisable = false; bzIndicatorPayment.IsVisible = true;
                                bzIndicatorPayment.IsBusy = true; tempModel.BoolMainListVisible = true; tempModel.BoolNumberButtonVisible = false;
                                AuditController.AuditLog("Lordalia Sale", "Navigating to payment page", null);
                                // DirectTender chooses between tendering from this tab and opening
                                // the full payment page. Inside it, DirectTenderWithChange chooses
                                // between the popup and an automatic cash tender.
                                if (FlexiLocalDBController.UserInfo.DirectTender is true)
                                {
                                    if (FlexiLocalDBController.UserInfo.DirectTenderWithChange)
                                    {
                                        AuditController.AuditLog("Lordalia Sale", "Opening  DirectPay Change  popup", null);
                                        // The popup receives the total as a string plus the
                                        // selected items, voided items and customer.
                                        await PopupNavigation.Instance.PushAsync(new DirectPayPopup(new DirectPayPopupModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer)), true);

                                        model.PaymentButtonEnableDisable = false;
                                        tempModel.BoolMainGrid = false; tempModel.PaymentButtonEnableDisable = false; bzIndicatorPayment.IsVisible = true;
                                        bzIndicatorPayment.IsBusy = true; tempModel.BoolMainListVisible = true; tempModel.BoolNumberButtonVisible = false;

                                        #region CustomerMobile No appear and Clearing       

                                        // The customer display is refreshed: a non-empty mobile
                                        // number is shown with a coloured icon, and an empty one
                                        // clears the text and whitens the icon.
                                        var vm = BindingContext as FlexiSalesMainNewModel;
                                        if (!string.IsNullOrEmpty(vm.SelectedCustomer.MobileNo))
                                        {
                                            vm.CustomerFontIconColor = "#3b578f";
                                            vm.CustMobileNo = vm.SelectedCustomer.MobileNo;
                                        }
                                        else
                                        {
                                            vm.CustomerFontIconColor = "#FFFFFF";
                                            vm.CustMobileNo = "";
                                        }
                                        #endregion                                                   
                                        // The button is re-enabled after the popup push, then the
                                        // item price and name display on the tab is cleared.
                                        model.PaymentButtonEnableDisable = true;
                                       (BindingContext as FlexiSalesMainNewModel).EraseItemprice_name();
                                        
                                    }
                                    else
                                    {
                                        // Cash-only direct tender: a payment model is built
                                        // without showing its page. It gets a single cash
                                        // transaction for the whole total, and its TenderCommand
                                        // runs directly.
                                        var temp = new FlexiSalesPaymentModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer);
                                        // The cash mode is found by a case-insensitive name match,
                                        // and the first match supplies the transaction's type code
                                        // and currency.
                                        var paymentMode = FlexiLocalDBController.PaymentModesList.Where(a => a.Name.ToLower() == "cash").FirstOrDefault();
                                        // Balance is zero because the single cash row below covers
                                        // the full total.
                                        temp.BalanceAmount = 0;
                                        BillTransaction list = new BillTransaction();
                                        list.BillType = paymentMode.Code;
                                        list.BillName = "Cash";
                                        list.CurrencyCode = paymentMode.CurrCode;
                                        // A fixed card number and delete-icon glyph fill the
                                        // remaining fields of the tender row.
                                        list.CardNo = "0";
                                        list.DeleteFontIcon = "\uF014";
                                        // The amount is the full cart total. For example, a total
                                        // of 250 gives one cash row of 250 and a balance of 0.
                                        list.Amount = tempModel.TotalSum.ToString();
                                        temp.BillTransactionList.Add(list);
                                        model.PaymentButtonEnableDisable = false;
                                        // Executing the command with a null parameter performs the
                                        // tender on the model just built, with no page involved.
                                        temp.TenderCommand.Execute(null);
                                        #region CustomerMobile No appear and Clearing       

                                        var vm = BindingContext as FlexiSalesMainNewModel;
                                        if (!string.IsNullOrEmpty(vm.SelectedCustomer.MobileNo))
                                        {
                                            vm.CustomerFontIconColor = "#3b578f";
                                            vm.CustMobileNo = vm.SelectedCustomer.MobileNo;
                                        }
                                        else
                                        {
                                            vm.CustomerFontIconColor = "#FFFFFF";
                                            vm.CustMobileNo = "";
                                        }
                                        #endregion
                                        (BindingContext as FlexiSalesMainNewModel).EraseItemprice_name();
                                    }
                                }
                                else if (Device.OS == TargetPlatform.Windows)
                                {
                                    // On Windows the payment page type is FlexiSalesPaymentPage.
                                    // Other platforms, in the else branch, get FlexiSalesPayment,
                                    // and both receive a new payment model built from the same
                                    // four values.
                                    AuditController.AuditLog("Lordalia Sale", "Navigating to FlexiSalesPaymentPage(UWP) with Pos" + FlexiLocalDBController.UserInfo.POSNo + " and User " + FlexiLocalDBController.UserInfo.UserName, null);
                                    await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesPaymentPage(new FlexiSalesPaymentModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer)), true);
                                }
                                else
                                {
                                    AuditController.AuditLog("Lordalia Sale", "Navigating to FlexiSalesPayment(Android&IOS) with Pos" + FlexiLocalDBController.UserInfo.POSNo + " and User " + FlexiLocalDBController.UserInfo.UserName, null);

                                    await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesPayment(new FlexiSalesPaymentModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer)), true);

                                }

                                // After the chosen tender path returns, the main grid comes back
                                // and the busy indicator is hidden.
                                tempModel.BoolMainGrid = true;
                                bzIndicatorPayment.IsVisible = false;
                                bzIndicatorPayment.IsBusy = false;
                            }
                            else
                            {
                                // Reached for a total of zero or less. The button is re-enabled so
                                // the user can add items and try again.
                                pv.PopupAlertMethod("Oops", "Total cart value is 0", "Return");
                                model.PaymentButtonEnableDisable = true;
                            }
                        }
                        else
                        {
                            model.PaymentButtonEnableDisable = true;
                        }
                    }
                    #endregion
                    catch (Exception ex)
                    {
                        // The inner catch logs the POS number, user and message, then restores the
                        // grid, indicator and button. Errors from the tender paths therefore stop
                        // here rather than reaching the outer catch.
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Lordalia Sales with Pos:" + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName + "error Msg :" + ex.Message, null);
                        model.BoolMainGrid = true;
                        bzIndicatorPayment.IsVisible = false;
                        bzIndicatorPayment.IsBusy = false;
                        model.PaymentButtonEnableDisable = true;
                    }

                }

                else
                {
                    // In the branch without a required customer, the button is locked before any
                    // check. The quantity check below must therefore unlock it again before
                    // returning.
                    model.PaymentButtonEnableDisable = false;

                    if (model.BoolNumberButtonVisible == true)
                    {
                        model.PaymentButtonEnableDisable = true;
                        pv.PopupAlertMethod("Alert", "Please Select Quantity", "Return");
                        return;

                    }
                    try
                    {
                        // The pay-click audit entry is written only after the quantity check
                        // passes.
                        AuditController.AuditLog("Lordalia Sale", "Pay button clicked", null);
                       
                        #region  Direct Pay and Change Popup                     
                        var tempModel = BindingContext as FlexiSalesMainNewModel;
                        // The same promotion check as in the customer branch applies, with a false
                        // result leading to the re-enabling else below.
                        bool check4Promo = await BogoandDiscountPromoLogic(tempModel.ItemsSelected, tempModel.TotalSum);
                        if (check4Promo)
                        {
                            // Zero or negative totals lead to the alert in the else branch.
                            if (Convert.ToDecimal(tempModel.TotalSum) > decimal.Zero)
                            {
                                // Busy state is set the same way as in the customer branch before
                                // any awaited navigation.
                                tempModel.BoolMainGrid = false; tempModel.PaymentButtonEnableDisable = false; bzIndicatorPayment.IsVisible = true;
                                bzIndicatorPayment.IsBusy = true; tempModel.BoolMainListVisible = true; tempModel.BoolNumberButtonVisible = false;
                                AuditController.AuditLog("Lordalia Sale", "Navigating to payment page", null);
                                #region Payment Flexi condition
                                if (FlexiLocalDBController.UserInfo.DirectTender is true)
                                {
                                    if (FlexiLocalDBController.UserInfo.DirectTenderWithChange)
                                    {
                                        // The popup path locks the button around the push and
                                        // unlocks it once the push returns.
                                        AuditController.AuditLog("Lordalia Sale", "Opening  DirectPay   popup", null);

                                        model.PaymentButtonEnableDisable = false;
                                        await PopupNavigation.Instance.PushAsync(new DirectPayPopup(new DirectPayPopupModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer)), true);
                                        model.PaymentButtonEnableDisable = true;
                                    }
                                    else
                                    {
                                        // The automatic cash tender matches the one in the
                                        // customer branch: a single cash row for the full total,
                                        // zero balance and a direct TenderCommand run.
                                        model.PaymentButtonEnableDisable = false;
                                        var temp = new FlexiSalesPaymentModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer);
                                        // The cash mode lookup works the same way: a
                                        // case-insensitive name match where the first hit wins.
                                        var paymentMode = FlexiLocalDBController.PaymentModesList.Where(a => a.Name.ToLower() == "cash").FirstOrDefault();
                                        temp.BalanceAmount = 0;
                                        BillTransaction list = new BillTransaction();
                                        list.BillType = paymentMode.Code;
                                        list.BillName = "Cash";
                                        list.CurrencyCode = paymentMode.CurrCode;
                                        list.CardNo = "0";
                                        list.DeleteFontIcon = "\uF014";
                                        list.Amount = tempModel.TotalSum.ToString();
                                        temp.BillTransactionList.Add(list);
                                        // Unlike the customer branch, this path does not refresh
                                        // the customer display or clear the item price and name
                                        // afterwards.
                                        temp.TenderCommand.Execute(null);
                                    }
                                }
                                
                                else if (Device.OS == TargetPlatform.Windows)
                                {
                                    // The platform split matches the customer branch, with Windows
                                    // opening FlexiSalesPaymentPage and the others
                                    // FlexiSalesPayment.
                                    AuditController.AuditLog("Lordalia Sale", "Navigating to FlexiSalesPaymentPage(UWP) with Pos" + FlexiLocalDBController.UserInfo.POSNo + " and User " + FlexiLocalDBController.UserInfo.UserName, null);
                                    await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesPaymentPage(new FlexiSalesPaymentModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer)), true);
                                }
                                else
                                {
                                    AuditController.AuditLog("Lordalia Sale", "Navigating to FlexiSalesPayment(Android&IOS) with Pos" + FlexiLocalDBController.UserInfo.POSNo + " and User " + FlexiLocalDBController.UserInfo.UserName, null);
                                    await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesPayment(new FlexiSalesPaymentModel(tempModel.TotalSum.ToString(), tempModel.ItemsSelected, tempModel.ItemsVoid, tempModel.SelectedCustomer)), true);
                                }
                                #endregion

                                // The grid is restored and the busy indicator hidden once any of
                                // the three paths returns.
                                tempModel.BoolMainGrid = true;
                                bzIndicatorPayment.IsVisible = false;
                                bzIndicatorPayment.IsBusy = false;
                            }
                            else
                            {
                                // For a zero total the button is unlocked before the alert is
                                // shown.
                                tempModel.PaymentButtonEnableDisable = true;
                                pv.PopupAlertMethod("Oops", "Total cart value is 0", "Return");
                            }
                        }
                        else
                        {
                            // A rejected promotion check only unlocks the button, because any
                            // message is left to the promotion logic.
                            model.PaymentButtonEnableDisable = true;
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Errors in this branch's tender paths are logged with POS and user, and
                        // the grid, indicator and button are restored.
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Lordalia Sales with Pos:" + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName + "error Msg :" + ex.Message, null);
                        model.BoolMainGrid = true;
                        bzIndicatorPayment.IsVisible = false;
                        bzIndicatorPayment.IsBusy = false;
                        model.PaymentButtonEnableDisable = true;
                    }
                }
            }

            catch (Exception exc)
            {
                // The outer catch handles failures in the checks outside the inner try blocks,
                // such as the customer and settings lookups. It logs them under this method's name
                // and unlocks the button.
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Payment_Clicked Method   with Pos:" + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName + "error Msg :" + exc.Message, null);
                model.PaymentButtonEnableDisable = true;
            }
        }

    }
}
