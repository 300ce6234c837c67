/*
 * Maps keyboard keys on the sales page to sales actions: opening popups for hold, resume, reprint,
 * cancel, refund, credit receipt and customer search, running the quantity-override keys, payment
 * and item deletion, and moving focus between the scan entry and the cart list. One handler
 * compares e.Key against fixed key names. Most keys act only when the Rg.Plugins.Popup stack is
 * empty, so a shortcut does not open a second popup over one already shown. Cart contents, refund
 * mode and the quantity keyboard's visibility are read from the page's FlexiSalesMainNewModel
 * binding context, and POS and user details for audit lines come from
 * FlexiLocalDBController.UserInfo. Each key branch logs its own failures to AuditController, and
 * an outer catch logs the rest.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Services;
using ZXing.Net.Mobile.Forms;
using FFImageLoading;
using System.Collections.Generic;
using Rg.Plugins.Popup.Pages;
using Lordalia.Portable.DB;
using Lordalia.Portable.Controller;
using Lordalia.Portable.ViewModels;
using System.Security.Cryptography;
using Lordalia.Portable.Models;
using Lordalia.Portable.Pages.BillCancellation;
using System.ComponentModel.Design.Serialization;
namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
      
        
        /// <summary>
        /// The handler is async void, as an event handler must be, so callers cannot await it.
        /// Every await sits inside a try, so a failing popup push is logged rather than escaping.
        /// The branches are separate ifs, not else-ifs, but e.Key holds one value, so at most one
        /// key branch runs per press. The Control check at the top does not return, so evaluation
        /// goes on after its alert.
        /// </summary>
        private async void CustomPage_KeyPressed(object sender, KeyEventArgs e)
        {
            try
            {
                //Ctrl Shortcut Key
                //F6-BR
                //F7-BC
               
                var previousPage = PopupNavigation.Instance.PopupStack;
                // The alert shows only when four things hold: some popup is open, one of them is
                // titled "Bill Reprint", the user's access list has an enabled "onlybarcode" entry
                // (compared lower-cased), and the key is Control. It only warns and blocks
                // nothing.
                if (previousPage.Count() > 0)
                    if (previousPage.Where(a => a.Title == "Bill Reprint").Count() > 0)
                        if (FlexiLocalDBController.UserAccessList.Where(a => a.SubModuleName.ToLower() == "onlybarcode" && a.IsAccess).Count() > 0)
                            if (e.Key == "Control")
                                await Application.Current.MainPage.DisplayAlert("Info", "Ctrl will not Work", "Ok");

                //Keyboard Shotcut Key
                if (e.Key == "Y")
                {
                    try
                    {
                        //Confirm Log Out Popup button
                        var LogOutBtncommand = PopupNavigation.Instance.PopupStack;
                        // Y does not require an empty popup stack. It looks only at the first
                        // entry, so a logout confirmation is acted on only when it sits at index
                        // 0.
                        if (LogOutBtncommand.Count > 0)
                        {
                            // This is a direct cast. A popup bound to another type throws
                            // InvalidCastException, and a null BindingContext fails on the next
                            // line. Both end in the catch below and are only logged.
                            var BtnConfirmtext = (Popup_ViewModel)LogOutBtncommand[0].BindingContext;
                            if (BtnConfirmtext.BtnText1.ToLower() == "log out")
                            {
                                // When the first button's text is "log out" in any casing, Y runs
                                // Button2Command with a null parameter.
                                BtnConfirmtext.Button2Command.Execute(null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at log out short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo, null);
                    }
                }
                if (e.Key == "Escape")
                {
                    try
                    {
                        // The as-cast gives null when BindingContext is another type; the property
                        // reads below then throw and are caught below.
                        var obj = BindingContext as FlexiSalesMainNewModel;
                        var pages = PopupNavigation.Instance.PopupStack;
                        // With popups open, Escape closes all of them, shuts the side drawer,
                        // focuses the scan entry and re-enables the payment button. PopAllAsync is
                        // not awaited, so these lines run while the popups may still be closing.
                        if (pages.Count > 0)
                        {
                             
                             //Close Popup 
                            PopupNavigation.PopAllAsync();
                            //Close Menu
                            drawer.IsOpen = false;
                            // Enter and F4 set Scannerentryunfocus to true before handing off;
                            // Escape clears it to false before focusing scanEntry.
                            obj.Scannerentryunfocus = false;
                            scanEntry.Focus();
                            obj.PaymentButtonEnableDisable = true;

                        }
                        else if (pages.Count() == 0)
                        {
                            //unFocus

                            if (scanEntry.Focus())
                            {
                                // Focus() returns whether the focus request succeeded. Only then
                                // is the audit written and Unfocus called, so with no popup open,
                                // the scan entry ends up without focus.
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Unfocus Scanentry with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                scanEntry.Unfocus();
                            }
                            //Qty Override
                            if (obj.BoolNumberButtonVisible)
                            {
                                // While BoolNumberButtonVisible is true, Escape runs the model's
                                // back command, hides lstNumbers directly on the page and focuses
                                // the scan entry again. On this path the entry ends up focused
                                // even though the step above just unfocused it.
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to  QtyOverride Keyboard Back Button Clicked with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                obj.BackKeyCommand.Execute(null);
                                lstNumbers.IsVisible = false;
                                scanEntry.Focus();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Escape short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo, null);
                    }

                }
                //Enter
                if (e.Key == "Enter" && PopupNavigation.Instance.PopupStack.Count == 0)
                {
                    try
                    {
                        // Enter needs an empty popup stack, checked in the condition above, and
                        // does nothing unless BoolNumberButtonVisible is true.
                        var obj = BindingContext as FlexiSalesMainNewModel;
                        //Qty Override
                        if (obj.BoolNumberButtonVisible)
                        {
                            obj.Scannerentryunfocus = true;
                            AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating  QtyOverride Keyboard OK Button clicked with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                            // Scannerentryunfocus is already true when btnOkkey_Clicked runs. The
                            // KeyEventArgs is passed on as that handler's event arguments.
                            btnOkkey_Clicked(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at  QtyOverride Keyboard OK Button clicked short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);

                    }

                }


                //F1-->Item Details
                if (e.Key == "F1")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        if (popups.Count() == 0)
                        {
                            var obj = (BindingContext as FlexiSalesMainNewModel);
                            // F1 needs a non-empty cart; an empty cart shows an alert through pv.
                            // With items present the audit line is written first, so it is logged
                            // even when refund mode then stops the page from opening.
                            if (obj.ItemsSelected.Count > 0)
                            {
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating  Details Popup page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                // With BillRefundEnable true, F1 opens nothing, like F5.
                                if (!(BindingContext as FlexiSalesMainNewModel).BillRefundEnable)
                                {
                                    DetailPopup_Tapped(sender, e);
                                }
                            }
                            else
                            {
                                pv.PopupAlertMethod("Oops", "Cart is are empty.", "Return");
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Item Details short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo, null);
                    }
                }

                //F2--> Hold Bill pop
                if (e.Key == "F2")
                {

                    // This check sits outside the try below, so a failure here goes to the outer
                    // catch; F3 and F8 are built the same way.
                    if (PopupNavigation.Instance.PopupStack.Count == 0)
                    {
                        try
                        {
                            var obj = BindingContext as FlexiSalesMainNewModel;

                            // An empty cart shows an alert, and nothing is pushed.
                            if (obj.ItemsSelected.Count > 0)
                            {
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating  hold bill pag with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                // HoldBillViewModel gets the current ItemsSelected collection. The
                                // push is awaited inside the try, so a failure building or showing
                                // HoldBill is logged by the catch below.
                                await PopupNavigation.Instance.PushAsync(new HoldBill(new HoldBillViewModel(obj.ItemsSelected)));
                            }
                            else
                            {
                                pv.PopupAlertMethod("Oops", "Unable to hold bill,Items are empty in cart", "Return");
                            }

                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Hold Bill short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo, null);

                        }
                    }

                }
                //F3 -->Resume Bill pop
                if (e.Key == "F3")
                {

                    if (PopupNavigation.Instance.PopupStack.Count == 0)
                    {
                        try
                        {

                            // F3 reverses F2's rule: the resume popup opens only when the cart is
                            // empty, and with items present an alert asks to close the current
                            // transaction.
                            if ((BindingContext as FlexiSalesMainNewModel).ItemsSelected.Count > 0)
                            {
                                pv.PopupAlertMethod("Oops", "Please close current transaction and try to resume the bill", "Return");

                            }
                            else
                            {
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating    ResumeBill Pop page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                await PopupNavigation.Instance.PushAsync(new BillResume(new ResumeBillViewModel()));
                            }
                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Resume Bill short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                        }
                    }

                }
                //F4 Item Search
                if (e.Key == "F4")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        // F4 makes no cart check. It sets Scannerentryunfocus before calling
                        // ItemSearchImg_Tapped, so that handler runs with the flag already true.
                        if (popups.Count() == 0)
                        {
                            (BindingContext as FlexiSalesMainNewModel).Scannerentryunfocus = true;
                            AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating   Items Search Pop page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                            ItemSearchImg_Tapped(sender, e);

                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at SearchItem short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo, null);
                    }
                }
                //L-->Log Out
                if (e.Key == "L")
                {
                    // L logs out with no popup open and the scanner not focused, so a typed "L"
                    // does not log out.
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        if (popups.Count() == 0)
                        {
                            // Ignored while the scanner has focus, like R and C.
                            if (!scanEntry.IsFocused)
                            {
                                // The audit line is written before NewLogout runs, so the attempt
                                // is recorded whether or not the logout completes.
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating   LogIn  page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                NewLogout();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at LogOut  short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }

                }
                //F6-->Bill Reprint 
                if (e.Key == "F6")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        if (popups.Count() == 0)
                        {
                            // F3, F6, F7, R and C share one rule: their popups open only with an
                            // empty cart, and otherwise pv shows an alert telling the user to
                            // close the transaction.
                            if ((BindingContext as FlexiSalesMainNewModel).ItemsSelected.Count() > 0)
                            {
                                pv.PopupAlertMethod("Alert!", "Close the transaction and try for reprint", "Return");

                            }
                            else
                            {

                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating   Bill Reprint Pop  page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                // Each press builds a new BillReprint page with a new
                                // BillReprintViewModel.
                                await PopupNavigation.Instance.PushAsync(new BillReprint(new BillReprintViewModel()));
                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Bill Reprint short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }
                //Bill Bill List for Edit
                if (e.Key == "Up")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        if (popups.Count() == 0)
                        {
                            // Up logs and focuses the cart list only when the list is not already
                            // focused, so repeated presses add no audit lines.
                            if (!list.IsFocused)
                            {

                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to   Focusing CartItem List with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                list.Focus();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at CartListFocus short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }
                //F7 -->  Bill Cancel Pop up
                if (e.Key == "F7")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        if (popups.Count() == 0)
                        {
                            if ((BindingContext as FlexiSalesMainNewModel).ItemsSelected.Count() > 0)
                            {
                                pv.PopupAlertMethod("Alert!", "Close the transaction and try for bill cancel", "Return");

                            }
                            else
                            {
                                var obj = BindingContext as FlexiSalesMainNewModel;

                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to   Navigating Cancel Bill Popup Page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                // F7 passes the sale's SelectedCustomer into
                                // BillCancellationViewModel.
                                await PopupNavigation.Instance.PushAsync(new BillCancellation.BillCancellation(new Lordalia.Portable.ViewModels.BillCancellationViewModel(obj.SelectedCustomer)));
                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at BillCancel short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }
                //F5-->Payment
                if (e.Key == "F5")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        if (popups.Count() == 0)
                        {
                            // F5 is ignored while BillRefundEnable is true. Payment_Clicked
                            // receives the sender and key event as its arguments.
                            if (!(BindingContext as FlexiSalesMainNewModel).BillRefundEnable)
                            {
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to   Payment Button Clicked with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                Payment_Clicked(sender, e);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Payment Button Click short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }
                //R -- Bill Refund
                if (e.Key == "R")
                {
                    // R's conditions are checked outside the try, so a failure reading
                    // scanEntry.IsFocused goes to the outer catch, not the refund catch.
                    if (PopupNavigation.Instance.PopupStack.Count == 0 && !scanEntry.IsFocused)
                    {
                        try
                        {


                            if ((BindingContext as FlexiSalesMainNewModel).ItemsSelected.Count > 0)
                            {
                                pv.PopupAlertMethod("Oops", "Please close current transaction and try to refund the bill", "Return");

                            }
                            else
                            {
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to   Navigating Bill Refund Pop Up Page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                await PopupNavigation.Instance.PushAsync(new BillRefundPage(new BillRefundViewModel()));
                            }
                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("Exception at Lordalia Sales", "Exception at RefundBill short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                        }
                    }
                }
                //Delete Item from Cart
                if (e.Key == "F11")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        // F11 makes no cart or selection check of its own; handling an empty cart
                        // is left to OnDeleteButtonClicked.
                        if (popups.Count == 0)
                        {
                            AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to   Deleting Item From the cart with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                            OnDeleteButtonClicked(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Delete Item from Cart  short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }
                //Qty Overide
                if (e.Key == "F12")
                {
                    try
                    {
                        if (PopupNavigation.Instance.PopupStack.Count == 0)
                        {
                            AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to   Opening Qty Override Keyboard with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                            // The audit text names this as opening the quantity override keyboard.
                            // The Enter and Escape branches above act only while
                            // BoolNumberButtonVisible is true.
                            ItemCount_Clicked(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at QtyOverride short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }
                //f8-->Customer Search Pop up
                if (e.Key == "F8")
                {
                    if (PopupNavigation.Instance.PopupStack.Count == 0)
                    {
                        try
                        {
                            AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Navigating Customer Search Pop Up Page with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                            // F8 makes no cart check, so the customer search popup can open in the
                            // middle of a sale.
                            await PopupNavigation.Instance.PushAsync(new AddSearchCustmerPopup(new AddCustomerViewModel()));
                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Customer Search Pop Up Page  short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                        }
                    }
                }
                //F9-->RefundBill And Bill Cancel
                if (e.Key == "F9")
                {
                    try
                    {
                        // F9 does not check the popup stack, so it also fires with a popup open.
                        // The refund and cancel checks are separate ifs: when BillRefundEnable and
                        // BillCancelEnable are both true, one press runs both commands, refund
                        // first.
                        var obj = BindingContext as FlexiSalesMainNewModel;

                        if (obj.BillRefundEnable)
                        {
                            try
                            {
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Bill Refund Button Clicked with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);

                                // The flag is false while the command runs and is set back when
                                // Execute returns. Code reading BillRefundEnable during Execute
                                // sees false. If the command starts work that outlives Execute,
                                // the flag is true again before that work ends.
                                obj.BillRefundEnable = false;
                                obj.BillRefundCommand.Execute(null);
                                obj.BillRefundEnable = true;
                            }
                            catch (Exception mex)
                            {
                                AuditController.AuditLog("Lordalia Sale", "Exception By using Shortcut Key(" + e.Key + ") to Bill Refund Button Clicked with error msg :"+ mex.Message);
                                // On failure the flag is still set back to true, so refund mode is
                                // not left off. This log line carries no POS or user details.
                                obj.BillRefundEnable = true;

                            }
                        }
                        // BillCancelEnable is read after the refund command has run, so anything
                        // that command does to this flag decides whether cancel also runs.
                        if (obj.BillCancelEnable)
                        {

                            try
                            {
                                AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Bill Cancel Button Clicked with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                                // Cancel uses the same clear, run and restore steps as refund, and
                                // its catch also restores the flag.
                                obj.BillCancelEnable = false;
                                obj.BillCancelCommand.Execute(null);
                                obj.BillCancelEnable = true;
                            }
                            catch (Exception mex)
                            {
                                AuditController.AuditLog("Lordalia Sale", "Exception By using Shortcut Key(" + e.Key + ") to Bill Cancel Button Clicked with error msg :" + mex.Message);
                                obj.BillCancelEnable = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at BillRefund Button Click or Bill Cancel Button Click short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + "and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }

                //Focus Scan 
                if (e.Key == "S")
                {
                    var popups = PopupNavigation.Instance.PopupStack;
                    try
                    {
                        if (popups.Count == 0)
                        {
                            AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to Focus the Scan Entry with POS: " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName);
                            // S makes no focus check, unlike L, R and C, so it always focuses the
                            // scan entry when no popup is open.
                            scanEntry.Focus();
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Scan Entry focus short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo + " and User: " + FlexiLocalDBController.UserInfo.UserName, null);
                    }
                }
                if (e.Key == "C")
                {
                    if (PopupNavigation.Instance.PopupStack.Count == 0 && !scanEntry.IsFocused)
                    {
                        try
                        {
                            // With items in the cart, C shows an alert and returns without opening
                            // the credit receipt page.
                            if ((BindingContext as FlexiSalesMainNewModel).ItemsSelected.Count > 0)
                            {
                                pv.PopupAlertMethod("Alert!", "Please close current transaction and try to Credit Receipt", "Return");
                                return;
                            }
                            // This audit line has no POS or user details, unlike most of the
                            // others.
                            AuditController.AuditLog("Lordalia Sale", "By using Shortcut Key(" + e.Key + ") to   Navigating Credit Receipt Pop Up Page");
                            await PopupNavigation.Instance.PushAsync(new CreditReceiptPage(new CreditReceiptViewModel()));
                            // C is the last branch, so these returns end the handler where it
                            // would end anyway.
                            return;
                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Credit Receipt short cut key (" + e.Key + ") with " + ex.Message);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches what escapes the per-key try blocks: a failure in the Control check
                // at the top, or in the conditions that F2, F3, R, F8 and C check before their own
                // try.
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at   short cut key (" + e.Key + ") with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo+" and User: "+FlexiLocalDBController.UserInfo.UserName);
            }
        }
    }
}
