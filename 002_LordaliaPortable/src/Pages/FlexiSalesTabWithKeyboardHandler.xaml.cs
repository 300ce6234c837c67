/*
 * Routes a tap on the sales screen's side menu to the action it names. It lowercases the tapped
 * item's MenuName and compares it with a fixed set of strings, and each match runs its own branch.
 * Most branches read the FlexiSalesMainNewModel held in BindingContext and refuse when the cart,
 * refund mode or cancel mode is in the wrong state; otherwise they push a popup page through
 * PopupNavigation. Restricted actions consult a per-user access list held statically on
 * FlexiLocalDBController and offer a UserAccessPopup when access is missing. Most branches log
 * failures through AuditController, and a final catch discards whatever escapes them.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Interface;
using Lordalia.Portable.Models;
using Lordalia.Portable.Pages;
using Lordalia.Portable.Pages.BillCancellation;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Lordalia.Portable.SqliteModel;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// Handles ItemTapped from the menu list. The branches are separate if statements rather
        /// than an else-if chain. Each compares the same string with a different literal, so at
        /// most one branch runs per tap. A name that matches no literal runs nothing, and the tap
        /// has no effect.
        /// </summary>
        private async void MenuList_ItemTapped(object sender, ItemTapEventArgs e)
        {
            // The as cast yields null when the tapped item is not a MenuItemModel, and the next
            // line then throws. Both lines sit before the try, so the catch at the end of this
            // method does not receive that exception.
            MenuItemModel item = e.Item as MenuItemModel;
            // Every comparison below lowercases strItem, so entries named "Hold Bill" and "HOLD
            // BILL" both reach the "hold bill" branch. Spacing and spelling must still match the
            // literals exactly.
            string strItem = item.MenuName.ToString();
            try
            {
                // Opens the language settings popup with a new LanguageSettingViewModel. A failure
                // to build or push it is logged with the lowercased item name, and the handler
                // then runs the remaining comparisons, none of which match.
                if (strItem.ToLower() == "settings")
                {

                    try
                    {
                        AuditController.AuditLog("Lordalia Sale", "Navigating to language selection");
                        await PopupNavigation.Instance.PushAsync(new LanguageSettings(new ViewModels.LanguageSettingViewModel()));
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method Settings Condition with"
                            + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }

                }
                // Uses the same shape as the settings branch: an audit entry, a push of the popup
                // with a new SettingViewModel, and a logged exception on failure.
                if (strItem.ToLower() == "printer settings")
                {
                    try
                    {
                        AuditController.AuditLog("Lordalia Sale", "Navigating to printer settings selection");
                        await PopupNavigation.Instance.PushAsync(new PrinterSettings(new ViewModels.SettingViewModel()));
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method printer settings Condition with"
                            + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }
                }

                // Pushes the KitchenPrint popup with a new KitchenPrintViewmodel. Errors are
                // logged together with the item name.
                if (strItem.ToLower() == "kot printers")
                {
                    try
                    {
                        AuditController.AuditLog("Lordalia Sale", "Navigating to KitchenPrint Page");
                        await PopupNavigation.Instance.PushAsync(new KitchenPrint(new KitchenPrintViewmodel()));
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method kot printers Condition with"
                            + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }
                }

                // Pushes KotBillReprint with a new view model and makes no cart or access checks
                // first.
                if (strItem.ToLower() == "kot bill reprint")
                {
                    try
                    {
                        AuditController.AuditLog("Lordalia Sale", "Navigating to kot bill reprint Page");
                        await PopupNavigation.Instance.PushAsync(new KotBillReprint(new KotBillReprintViewModel()));
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method kot bill reprint Condition with"
                            + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }
                }

                // EOD has three outcomes. Held bills refuse outright. Otherwise a non-empty cart
                // asks for confirmation to discard it. An empty cart with no held bills
                // asks for a plain confirmation.
                if (strItem.ToLower() == "eod")
                {
                    try
                    {
                        // The binding context is cast with as. If it is not a
                        // FlexiSalesMainNewModel, the cart check below throws, the catch logs it,
                        // and the EOD popup is not opened.
                        FlexiSalesMainNewModel fsmnm = this.BindingContext as FlexiSalesMainNewModel;
                        // Held bills are loaded before the cart check, and any held bill blocks
                        // EOD whether or not the cart has items.
                        var getAllHoldBillTransaction = FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalAll();
                        // CheckEOD starts false, so the held-bill refusal path, which never
                        // assigns it, falls through to the end without navigating.
                        bool CheckEOD = false;

                        // Example: with 3 items in the cart and 0 held bills, this warning about
                        // discarding the items is shown, and its answer alone decides whether EOD
                        // opens.
                        if (fsmnm.ItemsSelected.Count() > 0 && getAllHoldBillTransaction.Count == 0)
                        {
                            Popup_View draftbill = new Popup_View(pv.ClearMethod("Alert!", "This will Clear Your Selection Of Items, Are you sure do you want to close and do EOD?", "YES", "NO"));
                            // The awaited Show result becomes the go-ahead. Any false result
                            // leaves CheckEOD false and nothing else happens.
                            CheckEOD = await draftbill.Show();
                        }
                        else
                        {
                            if (getAllHoldBillTransaction.Count > 0)
                            {
                                // This alert is not awaited and CheckEOD is not assigned, so the
                                // branch ends once the alert is issued.
                                pv.PopupAlertMethod("Oops", "Please close Hold Bill transactions and try for Eod ", "Return");
                            }
                            else
                            {
                                // Reached only with an empty cart and no held bills. Here the
                                // prompt merely announces the redirect.
                                Popup_View peod = new Popup_View(pv.ClearMethod("Alert!", "This will redirect to EOD.", "YES", "NO"));
                                CheckEOD = await peod.Show();
                            }
                        }

                        if (CheckEOD)
                        {
                            // DeleteCrashed("crash") runs only after a confirmation and before the
                            // EOD popup is pushed. The same call also precedes the cart clear and
                            // the Home navigation further down.
                            FlexiLocalDBController.Instance.DeleteCrashed("crash");
                            AuditController.AuditLog("Lordalia Sale", "Navigating to Eod Page");
                            await PopupNavigation.Instance.PushAsync(new EODUser(new EODViewModel()));
                        };
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuItemTapped Method Eod Condition  with error Msg" + ex.Message);
                    }
                }

                // Delegates logout to NewLogout. Any exception it throws is dropped without an
                // audit entry.
                if (strItem.ToLower() == "log out")
                {
                    try
                    {
                        NewLogout();
                    }
                    catch (Exception) { }
                }

                // Warns about discarding items when the cart is non-empty and otherwise announces
                // the redirect. This branch has no try of its own, so failures go to the outer
                // catch, which records nothing.
                if (strItem.ToLower() == "profile")
                {
                    FlexiSalesMainNewModel fsmnm = this.BindingContext as FlexiSalesMainNewModel;
                    bool CheckProfile = false;
                    if (fsmnm.ItemsSelected.Count() > 0)
                    {
                        Popup_View pprofile = new Popup_View(pv.ClearMethod("Alert!", "This will Clear Your Selection Of Items, Are you sure do you want to close?", "YES", "NO"));
                        CheckProfile = await pprofile.Show();
                    }
                    else
                    {
                        Popup_View draftprofile = new Popup_View(pv.ClearMethod("Alert!", "This will redirect to Profile Page.", "YES", "NO"));
                        CheckProfile = await draftprofile.Show();
                    }
                }

                // Runs its checks in a fixed order: refund mode, then cancel mode, then a
                // non-empty cart, then access. The first check that fails shows its message and
                // ends the branch.
                if (strItem.ToLower() == "hold bill")
                {
                    try
                    {
                        bool holdStatus = false;

                        var vm = this.BindingContext as FlexiSalesMainNewModel;

                        // Refund mode is tested before cancel mode, so when both flags are set
                        // only the refund message appears. The return leaves the whole handler,
                        // which has the same effect here because no later literal could match.
                        if (vm.BillRefundEnable)
                        {
                            pv.PopupAlertMethod("Alert!", "Please Close Bill Refund Mode", "Return");
                            return;
                        }
                        else if (vm.BillCancelEnable)
                        {
                            pv.PopupAlertMethod("Alert!", "Please Close Bill Cancel Mode", "Return");
                            return;
                        }
                        else
                        {
                            // Holding needs at least one item in the cart. An empty cart gets the
                            // message at the bottom of this branch.
                            if (vm.ItemsSelected.Count > 0)
                            {
                                // Restricted actions share this pattern. While the action's Check
                                // flag on the view model is false, the action is allowed without a
                                // lookup, and each successful navigation sets the flag to true.
                                // Example: with CheckHoldBill false, a tap opens HoldBill directly
                                // and sets the flag; the next tap on the same view model goes
                                // through the access list.
                                if (((this.BindingContext) as FlexiSalesMainNewModel).CheckHoldBill)
                                {

                                    // Keeps only access rows for the logged-in user whose
                                    // SubModuleName equals "hold bill" ignoring case and whose
                                    // IsAccess is true. A user whose only Hold Bill row has
                                    // IsAccess false matches nothing and is denied.
                                    var holdbillAccess = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Hold Bill".ToLower() && a.IsAccess);

                                    // The filter already keeps only rows with IsAccess set, so
                                    // this is true exactly when at least one row survives. With 0
                                    // rows the && stops before FirstOrDefault, so no null is
                                    // dereferenced.
                                    holdStatus = holdbillAccess.Count() != 0 && holdbillAccess.FirstOrDefault().IsAccess;
                                }
                                else
                                {
                                    // With the flag false, holding is allowed without consulting
                                    // the access list.
                                    holdStatus = true;
                                }




                                if (holdStatus)
                                {
                                    AuditController.AuditLog("Lordalia Sale", "Navigating to hold bill page");


                                    // The popup receives the view model's ItemsSelected
                                    // collection. CheckHoldBill is set only after the push returns
                                    // without throwing, so a failed push leaves the flag
                                    // unchanged.
                                    await PopupNavigation.Instance.PushAsync(new HoldBill(new HoldBillViewModel(vm.ItemsSelected)));
                                    vm.CheckHoldBill = true;
                                }
                                else
                                {
                                    // A true result from Show opens UserAccessPopup for this
                                    // sub-module. Any other result ends the branch without
                                    // navigating.
                                    Popup_View pholdbill = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to Hold the Bill", "Login with other user", "Return"));
                                    var holdbillconfirm = await pholdbill.Show();

                                    if (holdbillconfirm)
                                    {
                                        // The string passed to UserAccessPopupModel is the same
                                        // sub-module name that the access filter above compares
                                        // against.
                                        await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Hold Bill"))); ;

                                    }
                                }
                            }

                            else
                            {
                                pv.PopupAlertMethod("Oops", "Unable to hold bill,Items are empty in cart", "Return");

                            }

                        }


                    }
                    catch (Exception ex)
                    {
                        // Logs any exception from the mode checks, the access lookup or the
                        // pushes, together with the item name.
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method hold bill Conditon with" + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }

                }

                // Resume requires an empty cart, the reverse of Hold Bill. No refund or cancel
                // mode check is made here.
                if (strItem.ToLower() == "resume bill")
                {
                    try
                    {
                        bool resumeStatus = false;
                        var vm = this.BindingContext as FlexiSalesMainNewModel;

                        // With any item in the cart, the branch only shows the close-transaction
                        // alert and opens nothing.
                        if (vm.ItemsSelected.Count > 0)
                        {
                            AuditController.AuditLog("Lordalia Sale", "Navigating to resume bill page");
                            pv.PopupAlertMethod("Oops", "Please close current transaction and try to resume the bill", "Return");
                        }
                        else
                        {

                            // Applies the same flag-then-lookup rule, using CheckResumeBill and
                            // the "resume bill" sub-module name.
                            if (((this.BindingContext) as FlexiSalesMainNewModel).CheckResumeBill)
                            {
                                var resumeAccess = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Resume Bill".ToLower() && a.IsAccess);
                                resumeStatus = resumeAccess.Count() != 0 && resumeAccess.FirstOrDefault().IsAccess;
                            }
                            else { resumeStatus = true; }



                            if (resumeStatus)
                            {

                                // BillResume receives a new ResumeBillViewModel and nothing from
                                // the current cart. The flag is set after the push returns.
                                await PopupNavigation.Instance.PushAsync(new BillResume(new ResumeBillViewModel()));
                                vm.CheckResumeBill = true;
                            }

                            else
                            {
                                // On denial, a true answer opens UserAccessPopup for "Resume
                                // Bill"; otherwise nothing follows.
                                Popup_View presumebill = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to Resume the Bill", "Login with other user", "Return"));
                                var resumbillconfirm = await presumebill.Show();

                                if (resumbillconfirm)
                                {
                                    await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Resume Bill")));

                                }


                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method  Resume Bill Condition  with error Msg" + ex.Message);
                    }

                }

                // Behaves in one of two ways. Outside refund mode it empties a non-empty cart
                // after access and confirmation. In refund mode it instead offers to leave refund
                // mode, regardless of the cart's contents.
                if (strItem.ToLower() == "clear cart")
                {
                    try
                    {


                        bool clearcartStatus = false;
                        var vm = this.BindingContext as FlexiSalesMainNewModel;

                        if (!vm.BillRefundEnable)
                        {
                            // Only a cart with at least one item can be cleared. An empty cart
                            // gets the "Unable to cancel cart" alert further down.
                            if (vm.ItemsSelected.Count > 0)
                            {


                                // Applies the same flag-then-lookup rule, using CheckBillClearCart
                                // and the "clear cart" sub-module name.
                                if (((this.BindingContext) as FlexiSalesMainNewModel).CheckBillClearCart)
                                {
                                    var clearcartAccess = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Clear Cart".ToLower() && a.IsAccess);

                                    clearcartStatus = clearcartAccess.Count() != 0 && clearcartAccess.FirstOrDefault().IsAccess;
                                }
                                else
                                {
                                    clearcartStatus = true;
                                }



                                if (clearcartStatus)
                                {
                                    // Even with access, clearing needs a second confirmation. A
                                    // false answer leaves the cart and the flag untouched.
                                    Popup_View cancelcart = new Popup_View(pv.ClearMethod("Alert!", "This will Clear Your Selection Of Items, Are you sure do you want to clear cart", "Yes", "NO"));
                                    var cancelcartconfirm = await cancelcart.Show();

                                    if (cancelcartconfirm)
                                    {
                                        // Example: with 4 items, the audit line that follows reads
                                        // "Clearing cart with 4". It is written before the clear
                                        // message is sent, so it records the size before clearing.
                                        FlexiLocalDBController.Instance.DeleteCrashed("crash");
                                        AuditController.AuditLog("Lordalia Sale", "Clearing cart with " + vm.ItemsSelected.Count().ToString());
                                        // The "ClearSelectedItemsNew" message on the "LORDALIA"
                                        // sender is what empties the cart; the view model's list
                                        // is not touched directly here.
                                        MessagingCenter.Send<string, string>("LORDALIA", "ClearSelectedItemsNew", "Clear");
                                        // The flag is set after the message is sent, so later
                                        // clear-cart taps on this view model go through the access
                                        // lookup.
                                        vm.CheckBillClearCart = true;
                                    }



                                }
                                else
                                {
                                    // Denial without access offers UserAccessPopup for "Clear
                                    // Cart"; a false answer ends the branch.
                                    Popup_View pclearcart = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to Clear the Cart", "Login with other user", "Return"));
                                    var clearcartconfirm = await pclearcart.Show();

                                    if (clearcartconfirm)
                                    {
                                        await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Clear Cart")));

                                    }
                                }

                            }

                            else
                            {
                                pv.PopupAlertMethod("Oops", "Unable to cancel cart,Items are empty in cart", "Return");

                            }


                        }

                        else
                        {
                            try
                            {
                                // In refund mode, the clear-cart entry serves as the exit from
                                // that mode, and it asks for confirmation first.
                                Popup_View pcleargcart = new Popup_View(pv.ClearMethod("Alert", "Do you want to close Refund Mode", "Yes", "No"));
                                var pcleargcartconfirm = await pcleargcart.Show();
                                if (pcleargcartconfirm)
                                {
                                    // Resets both the view model flag and the static
                                    // FlexiLocalDBController.BillRefundStatic, so code reading
                                    // either one sees refund mode closed.
                                    vm.BillRefundEnable = false;
                                    FlexiLocalDBController.BillRefundStatic = false;

                                    // Pushes a new FlexiSalesTab backed by a new
                                    // FlexiSalesMainNewModel modally on the application's main
                                    // page. The screen after exiting refund mode therefore starts
                                    // from new view model state, not from the current one.
                                    await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesTab(new FlexiSalesMainNewModel()));
                                    // Queues the info alert on the main thread. Awaiting
                                    // DisplayAlert means the ScanentryFocus message is sent only
                                    // after the alert is dismissed.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Application.Current.MainPage.DisplayAlert("Info", "Refund Mode is Closed", "ok");

                                        // Sends true under "ScanentryFocus" with "LORDALIA" as the
                                        // sender, for any subscriber registered on that pair.
                                        MessagingCenter.Send<String, bool>("LORDALIA", "ScanentryFocus", true);

                                    });

                                }

                            }
                            catch (Exception ex)
                            {
                                // This inner catch covers only the refund-exit path; the catch
                                // below covers the rest of the branch.
                                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method with" + strItem.ToLower() + "  with error Msg" + ex.Message);
                            }
                        }



                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method with"
                                    + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }

                }


                // Credit receipt requires an empty cart and access, then passes two network checks
                // before the page opens.
                if (strItem.ToLower() == "credit receipt")
                {
                    try
                    {
                        bool credireceiptStatus = false;
                        var vm = this.BindingContext as FlexiSalesMainNewModel;

                        // With any item in the cart, only the close-transaction alert is shown.
                        if (vm.ItemsSelected.Count() > 0)
                        {
                            pv.PopupAlertMethod("Alert!", "Close the transaction and try for Credit Receipt", "Return");

                        }

                        else
                        {

                            // Applies the same flag-then-lookup rule, using CheckCreditReceipt and
                            // the "credit receipt" sub-module name.
                            if (((this.BindingContext) as FlexiSalesMainNewModel).CheckCreditReceipt)
                            {
                                var crediAccess = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Credit Receipt".ToLower() && a.IsAccess);
                                credireceiptStatus = crediAccess.Count() != 0 && crediAccess.FirstOrDefault().IsAccess;
                            }
                            else
                            {
                                credireceiptStatus = true;
                            }


                            if (credireceiptStatus)
                            {


                                // IsConnected only reports that a network is present. The
                                // reachability probe inside then tests whether the remote host
                                // actually answers.
                                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                                {
                                    //Checking whether internet is accessible or not
                                    var isRemoteReachable = await Plugin.Connectivity.CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000);
                                    // The probe targets Constants.ReachabilityURL on port 80 with
                                    // a 5000 millisecond timeout. A false result shows "Bad
                                    // internet connectivity", while having no connection at all
                                    // shows a different message below.
                                    if (isRemoteReachable)
                                    {
                                        AuditController.AuditLog("Lordalia Sale", "Navigating to Credit Receipt");
                                        await PopupNavigation.Instance.PushAsync(new CreditReceiptPage(new CreditReceiptViewModel()));
                                        // CheckCreditReceipt is set only when the page actually
                                        // opened, so a network failure leaves the access lookup
                                        // switched off.
                                        vm.CheckCreditReceipt = true;

                                    }
                                    else
                                    {
                                        pv.PopupAlertMethod("Network Error", "Bad internet connectivity", "OK");


                                    }

                                }
                                else
                                {
                                    pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");

                                }

                            }
                            else
                            {
                                // Denial offers UserAccessPopup for "Credit Receipt" when Show
                                // returns true.
                                Popup_View pcredirecpt = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission for Credit Receipts", "Login with other user", "Return"));
                                var accredirecptconfirm = await pcredirecpt.Show();

                                if (accredirecptconfirm)
                                {
                                    await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Credit Receipt")));

                                }
                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method Credit Receipt Condition with"
                                 + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }

                }

                // Bill cancel needs an empty cart and access. Unlike Hold Bill and Bill Reprint,
                // it does not test refund or cancel mode first.
                if (strItem.ToLower() == "bill cancel")
                {
                    try
                    {
                        bool billcancelStatus = false;
                        var vm = this.BindingContext as FlexiSalesMainNewModel;


                        if (vm.ItemsSelected.Count() > 0)
                        {
                            pv.PopupAlertMethod("Alert!", "Close the transaction and try for bill cancel", "Return");

                        }
                        else
                        {

                            // Applies the same flag-then-lookup rule, using CheckBillCancel and
                            // the "bill cancel" sub-module name.
                            if (((this.BindingContext) as FlexiSalesMainNewModel).CheckBillCancel)
                            {
                                var billcancelAccess = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Bill Cancel".ToLower() && a.IsAccess);

                                billcancelStatus = billcancelAccess.Count() != 0 && billcancelAccess.FirstOrDefault().IsAccess;
                            }

                            else
                            {
                                billcancelStatus = true;
                            }

                            if (billcancelStatus)
                            {
                                // vm1 reads the same BindingContext as vm. The customer currently
                                // selected on the sales screen is passed to
                                // BillCancellationViewModel.
                                var vm1 = this.BindingContext as FlexiSalesMainNewModel;
                                AuditController.AuditLog("Lordalia Sale", "Navigating to bill cancel");
                                await PopupNavigation.Instance.PushAsync(new Pages.BillCancellation.BillCancellation(new BillCancellationViewModel(vm1.SelectedCustomer)));
                                vm.CheckBillCancel = true;
                            }

                            else
                            {
                                // Denial offers UserAccessPopup for "Bill Cancel" when Show
                                // returns true.
                                Popup_View pbillcancel = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to Cancel the Bill", "Login with other user", "Return"));
                                var accbilcancelconfirm = await pbillcancel.Show();
                                if (accbilcancelconfirm)
                                {
                                    await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Bill Cancel")));

                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method with"
                                    + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }
                }

                // Bill refund uses the same gates as bill cancel: an empty cart, then
                // CheckBillRefund and the "bill refund" access rows.
                if (strItem.ToLower() == "bill refund")
                {
                    try
                    {
                        bool billrefundStatus = false;
                        var vm = this.BindingContext as FlexiSalesMainNewModel;
                        if (vm.ItemsSelected.Count() > 0)
                        {
                            pv.PopupAlertMethod("Alert!", "Close the transaction and try for bill refund", "Return");

                        }
                        else
                        {

                            if (((this.BindingContext) as FlexiSalesMainNewModel).CheckBillRefund)
                            {
                                var billrefundAccess = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Bill Refund".ToLower() && a.IsAccess);
                                billrefundStatus = billrefundAccess.Count() != 0 && billrefundAccess.FirstOrDefault().IsAccess;

                            }
                            else
                            {
                                billrefundStatus = true;
                            }

                            if (billrefundStatus)
                            {


                                AuditController.AuditLog("Lordalia Sale", "Navigating to bill refund");
                                // BillRefundPage gets a new BillRefundViewModel. CheckBillRefund
                                // is set once the push returns.
                                await PopupNavigation.Instance.PushAsync(new BillRefundPage(new BillRefundViewModel()));
                                vm.CheckBillRefund = true;
                            }
                            else
                            {
                                // Denial offers UserAccessPopup for "Bill Refund" when Show
                                // returns true.
                                Popup_View pbillrefund = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to Refund the Bill", "Login with other user", "Return"));
                                var accbilrefundconfirm = await pbillrefund.Show();

                                if (accbilrefundconfirm)
                                {
                                    await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Bill Refund")));
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at MenuList_ItemTapped Method with" + strItem.ToLower() + "  with error Msg" + ex.Message);
                    }
                }

                // Repeats the Hold Bill mode checks, refund before cancel, and then requires an
                // empty cart. It has no try of its own, so an exception here reaches the outer
                // catch and is dropped without an audit entry.
                if (strItem.ToLower() == "bill reprint")
                {
                    bool billreprintStatus = false;
                    var vm = this.BindingContext as FlexiSalesMainNewModel;

                    if (vm.BillRefundEnable)
                    {
                        pv.PopupAlertMethod("Alert!", "Please Close Bill Refund Mode", "Return");
                        return;
                    }
                    else if (vm.BillCancelEnable)
                    {
                        pv.PopupAlertMethod("Alert!", "Please Close Bill Cancel Mode", "Return");
                        return;
                    }
                    else
                    {
                        if (vm.ItemsSelected.Count() > 0)
                        {
                            pv.PopupAlertMethod("Alert!", "Close the transaction and try for reprint", "Return");
                        }
                        else
                        {

                            // Applies the same flag-then-lookup rule, using CheckBillReprint and
                            // the "bill reprint" sub-module name.
                            if (((this.BindingContext) as FlexiSalesMainNewModel).CheckBillReprint)
                            {
                                var billrprintAccess = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Bill Reprint".ToLower() && a.IsAccess);

                                billreprintStatus = billrprintAccess.Count() != 0 && billrprintAccess.FirstOrDefault().IsAccess;
                            }
                            else
                            {
                                billreprintStatus = true;
                            }


                            if (billreprintStatus)
                            {

                                AuditController.AuditLog("Lordalia Sale", "Navigating to bill reprint");
                                // Opens BillReprint with a new view model and then sets
                                // CheckBillReprint.
                                await PopupNavigation.Instance.PushAsync(new BillReprint(new BillReprintViewModel()));
                                vm.CheckBillReprint = true;
                            }
                            else
                            {
                                Popup_View pbillrprint = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to Reprint the Bill", "Login with other user", "Return"));
                                var accbilrprintconfirm = await pbillrprint.Show();

                                if (accbilrprintconfirm)
                                {
                                    await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Bill Reprint")));

                                }
                            }
                        }
                    }
                }

                // Design settings needs only an empty cart and involves no access check or Check
                // flag.
                if (strItem.ToLower() == "design settings")
                {
                    if (((this.BindingContext) as FlexiSalesMainNewModel).ItemsSelected.Count() > 0)
                    {
                        pv.PopupAlertMethod("Alert!", "Close the transaction and try for Design Change", "Return");

                    }
                    else
                    {
                        AuditController.AuditLog("Lordalia Sale", "Navigating to DesignPopup for Design change");
                        await PopupNavigation.Instance.PushAsync(new DesignSettingsPage(new DesignSettingsModel()));

                    }
                }

                // Weighing machine and help have no guards: reaching either branch pushes its
                // popup with a new view model.
                if (strItem.ToLower() == "weighing machine")
                {
                    AuditController.AuditLog("Lordalia Sale", "Navigating to weighn machine setting for  Setting Port");
                    await PopupNavigation.Instance.PushAsync(new WeighMachineSettings(new ViewModels.WeignMachineViewModel()));

                }

                if (strItem.ToLower() == "help")
                {
                    AuditController.AuditLog("Lordalia Sale", "Navigating to ShortcutInfo for  Shortcut Information");
                    await PopupNavigation.Instance.PushAsync(new ShortCutsInfoPopup(new ViewModels.ShortCutsInfoModel()));
                }
                if (strItem.ToLower() == "home")
                {
                    // Queues Home's work on the main thread, and the handler does not wait for it.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        FlexiSalesMainNewModel fsmnm = this.BindingContext as FlexiSalesMainNewModel;
                        bool CheckProfile = false;
                        // bilVoidStatus records that the cart held items when Home was chosen, so
                        // DeleteCrashed runs only in that case and only after confirmation.
                        bool bilVoidStatus = false;
                        if (fsmnm.ItemsSelected.Count() > 0)
                        {
                            bilVoidStatus = true;
                            Popup_View phome = new Popup_View(pv.ClearMethod("Alert!", "This will Clear Your Selection Of Items, Are you sure do you want to close?", "YES", "NO"));
                            CheckProfile = await phome.Show();
                        }
                        else
                        {
                            Popup_View draftphome = new Popup_View(pv.ClearMethod("Alert!", "This will redirect to Home Page.", "YES", "NO"));
                            CheckProfile = await draftphome.Show();
                        }
                        // A false answer from either prompt leaves the screen as it is.
                        if (CheckProfile)
                        {
                            if (bilVoidStatus)
                            {
                                FlexiLocalDBController.Instance.DeleteCrashed("crash");
                            }
                            AuditController.AuditLog("Lordalia Sale", "Navigating to masters download page");
                            // Pushes InitialPage modally through this page's own Navigation,
                            // whereas the refund-exit path above pushes on
                            // Application.Current.MainPage.
                            await Navigation.PushModalAsync(new InitialPage(new InititalViewModel()));
                        };
                    });
                }

            }
            catch (Exception)
            {

            }
        }



    }
}
