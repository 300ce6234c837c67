/*
 * Handles the sales page's scan entry and cart interactions. Scanned or typed codes go to the
 * page's FlexiSalesMainNewModel binding context, camera scans go through a modal ZXing page, and
 * taps on cart rows open detail popups or the quantity editor. The handlers share state through
 * that view model: StaticCartItem, ItemsSelected, and the
 * BoolMainListVisible/BoolNumberButtonVisible pair that decides whether the cart list or the
 * number pad shows. Voids and quantity edits are refused during a bill cancellation. When
 * CheckVoid or CheckQuantity is set, the current user's row in
 * FlexiLocalDBController.UserAccessList must grant access; otherwise a popup offers
 * UserAccessPopup.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using FFImageLoading.Forms;
using System.Reflection;
using Lordalia.Portable.ViewModels;
using ZXing.Net.Mobile.Forms;
using Lordalia.Portable.SqliteModel;
using static ZXing.Net.Mobile.Forms.ZXingScannerPage;
using Lordalia.Portable.Helpers;
using Telerik.XamarinForms.Input;
using Rg.Plugins.Popup.Services;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        #region Property Binding

        /// <summary>
        /// Runs when the scan entry completes. It pauses, reads the code, and hands it to the view
        /// model. On platforms other than Windows, a non-empty EditscanEntry takes precedence over
        /// scanEntry. Exceptions are written to the audit log with the POS number and user name.
        /// </summary>
        async void scanEntryCompleted(object sender, EventArgs e)
        {
            try
            {
                FlexiSalesMainNewModel vm;

                string strText = string.Empty;
                // The text is read after this 50 ms pause, not at the moment the event fired, so
                // strText holds whatever the entry contains by then.
                await System.Threading.Tasks.Task.Delay(50);
                strText = scanEntry.Text;

                // On Windows EditscanEntry is ignored even when it has text, and scanEntry's value
                // is used.
                if (!string.IsNullOrEmpty(EditscanEntry.Text))
                {
                    if (Device.OS != TargetPlatform.Windows)
                    {
                        strText = EditscanEntry.Text;
                    }
                }
                // If the binding context is not a FlexiSalesMainNewModel, vm is null and the
                // setter below throws into the catch block.
                vm = this.BindingContext as FlexiSalesMainNewModel;
                // Windows hands the code to the view model as ScannedText; other platforms use
                // SearchedText. Either setter looks the code up and adds the item.
                if (Device.OS == TargetPlatform.Windows)
                {
                    // On Windows an empty code never reaches the view model. Instead, a
                    // ScanentryFocus message with sender "LORDALIA" and value true is sent through
                    // MessagingCenter for its subscribers.
                    if (!string.IsNullOrEmpty(strText))
                    {
                        AuditController.AuditLog("Lordalia Sale", "Scanned Item :" + scanEntry.Text + "   & Pos No: " + FlexiLocalDBController.UserInfo.POSNo + " with User : " + FlexiLocalDBController.UserInfo.UserName, null);
                        // Clearing, refocusing and the ScannedText assignment run as one queued
                        // main-thread action. strText was captured earlier, so clearing scanEntry
                        // first does not lose the code.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            scanEntry.Text = "";
                            scanEntry.Focus();
                            vm.ScannedText = strText;
                        });
                    }
                    else
                    {
                        AuditController.AuditLog("Lordalia Sale", "scanentry is Empty.", null);
                        MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                    }
                }
                else
                {
                    // On other platforms SearchedText is set directly on the calling thread, and
                    // the entry is cleared only after the view model has received the code.
                    vm.SearchedText = strText;

                    scanEntry.Text = "";
                    scanEntry.Focus();
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at scanEntryCompleted Method  with " + ex.Message + " & Pos : " + FlexiLocalDBController.UserInfo.POSNo + " with User :" + FlexiLocalDBController.UserInfo.UserName, null);
            }
        }

        /// <summary>
        /// Loads an embedded resource by the name "Lordalia.Portable.Helpers." plus the file name.
        /// GetManifestResourceStream returns null when no resource has that name.
        /// </summary>
        private static Stream GetStreamFromFile(string filename)
        {
            // The manifest name is built from the assembly that holds App. For example, "x.png" is
            // looked up as "Lordalia.Portable.Helpers.x.png". The caller receives the open stream
            // and is responsible for disposing it.
            var assembly = typeof(App).GetTypeInfo().Assembly;
            var stream = assembly.GetManifestResourceStream("Lordalia.Portable.Helpers." + filename);
            return stream;
        }

        /// <summary>
        /// Sends the code from whichever entry box is in use to SearchedText. If both boxes are
        /// empty or whitespace, an alert reports no data and focus returns to scanEntry.
        /// </summary>
        async void SearchClicked(object sender, EventArgs e)
        {
            AuditController.AuditLog("Lordalia Sale", "Search Icon Clicked with code: " + scanEntry.Text, null);

            var MainModel = this.BindingContext as FlexiSalesMainNewModel;

            try
            {
                if (!string.IsNullOrWhiteSpace(scanEntry.Text) || !string.IsNullOrWhiteSpace(EditscanEntry.Text))
                {
                    // The visibility of EditscanEntry, not which box holds text, decides the
                    // source. The chosen box is focused and then cleared after its text has been
                    // handed to the view model.
                    if (EditscanEntry.IsVisible)
                    {
                        MainModel.SearchedText = EditscanEntry.Text;

                        EditscanEntry.Focus();
                        EditscanEntry.Text = "";
                    }
                    else
                    {
                        MainModel.SearchedText = scanEntry.Text;
                        scanEntry.Focus();
                        scanEntry.Text = "";
                    }

                    AuditController.AuditLog("Lordalia Sale", "Searched Item " + MainModel.ScannedText, null);

                }
                else
                {
                    // DisplayAlert is not awaited, so the refocus below is queued without waiting
                    // for the alert to be dismissed.
                    DisplayAlert("Alert", "No Data Found", "Return");
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        scanEntry.Focus();
                    });
                }
            }
            catch (Exception ex) { }

        }

        /// <summary>
        /// Opens the camera scanner modally. On a result it stops scanning, closes the modal page,
        /// passes the text to Scan_Text and refocuses scanEntry. Failures are logged and reported
        /// through pv.PopupAlertMethod.
        /// </summary>
        public async void Scanner()
        {
            ZXingScannerPage ScannerPage;
            try
            {
                ScannerPage = new ZXingScannerPage();

                // The handler is attached before the page is pushed, so a result that arrives
                // right after the push is still handled.
                ScannerPage.OnScanResult += (result) =>
                {
                    // IsScanning is turned off inside the callback, before the pop is queued, so
                    // the camera stops decoding frames while the page is closing.
                    ScannerPage.IsScanning = false;

                    // The modal page is popped first, so Scan_Text and the focus change run once
                    // this page is back on top.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PopModalAsync();
                        Scan_Text(result.Text);
                        scanEntry.Focus();
                    });
                };

                await Navigation.PushModalAsync(ScannerPage);
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Scanner Method   with error Msg" + ex.Message, null);

                pv.PopupAlertMethod("Error", ex.Message, "OK");
            }
        }


        /// <summary>
        /// Opens the same modal scanner but only closes it on the first result; the scanned text is
        /// not passed anywhere else.
        /// </summary>
        public async void Scanner1()
        {
            try
            {
                ZXingScannerPage ScannerPage = new ZXingScannerPage();


                ScannerPage.OnScanResult += (result) =>
                {

                ScannerPage.IsScanning = false;
                    result.BarcodeFormat.ToString();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                            Navigation.PopModalAsync();
                    });
                };
                await Navigation.PushModalAsync(ScannerPage);

            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Scanner1 Method   with error Msg" + ex.Message, null);

                pv.PopupAlertMethod("Error", ex.Message, "OK");
            }
        }
        #endregion
        /// <summary>
        /// If the number pad is hidden, the tapped CartItem is wrapped in a PopupItemModel and
        /// shown in CartDetailPopup through PopupNavigation. If the pad is visible, the tap calls
        /// HideOrShowMainList(true) instead of opening details. Exceptions are discarded.
        /// </summary>
        private async void OnItemTappedTelerik(object sender, ItemTapEventArgs e)
        {
            try
            {
                var tempContext = this.BindingContext as FlexiSalesMainNewModel;
                if (!tempContext.BoolNumberButtonVisible)
                {
                    AuditController.AuditLog("Lordalia Sale", "Opening Item In Popup ", null);
                    // The item is cast with "as", so a tapped item that is not a CartItem reaches
                    // PopupItemModel as null.
                    var temp = e.Item as CartItem;

                    PopupItemModel pipopup = new PopupItemModel(temp);

                    var popup2 = new CartDetailPopup(pipopup);

                    await PopupNavigation.Instance.PushAsync(popup2);
                }
                else
                {
                    tempContext.HideOrShowMainList(true);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// OnItemTappedTelerik NEW
        /// </summary>
        public void OnItemTappedTelerikNew(object sender, ItemTapEventArgs e)
        {
            try
            {
                var tempContext = this.BindingContext as FlexiSalesMainNewModel;
                var temp = e.Item as CartItem;
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Stores the tapped SKUDetailsLocal as SelectedDataItem and sets NonBarcodeWeighnItem.
        /// ItemCount_Clicked later reads that flag to decide whether a decimal-quantity item keeps
        /// the main list visible.
        /// </summary>
        private void OnSelectednItemTappedTelerik(object sender, ItemTapEventArgs e)
        {
            try
            {
                var temp = this.BindingContext as FlexiSalesMainNewModel;
                temp.NonBarcodeWeighnItem = true;
                temp.SelectedDataItem = e.Item as SKUDetailsLocal;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Filter predicate that accepts every item.
        /// </summary>
        bool FilterNew(object arg)
        {
            return true;
        }


        /// <summary>
        /// Voids a cart line after three gates: no bill cancellation is in progress, the user has
        /// Void access when CheckVoid is set, and the user confirms. The line is passed to
        /// OnDelete. Any offer line tied to it through a promo is then repriced at its normal price
        /// and revalidated.
        /// </summary>
        async void OnDeleteButtonClicked(object sender, EventArgs eventArgs)
        {
            try
            {
                bool accessAllow = false;

                // While BillCancelNo is above zero, voiding is refused with an alert and nothing
                // else runs.
                if ((this.BindingContext as FlexiSalesMainNewModel).BillCancelNo > 0)
                {
                    pv.PopupAlertMethod("Alert", "Void will not happen in Bill Cancellation", "Return");
                    return;
                }

                if ((this.BindingContext as FlexiSalesMainNewModel).CheckVoid)
                {
                    // Rows are matched on the current UserId and on the sub-module "Void",
                    // compared case-insensitively. Only rows whose IsAccess is true are kept.
                    IEnumerable<UserAccessLocal> tempAccessAllow = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "Void".ToLower() && a.IsAccess == true);

                    // Because the filter keeps only IsAccess rows, this is true whenever at least
                    // one row matches. For example, zero rows gives false and two rows gives true.
                    accessAllow = tempAccessAllow.Count() == 0 ? false : tempAccessAllow.FirstOrDefault().IsAccess;
                }
                else
                {
                    // With CheckVoid off, the delete proceeds without looking up access.
                    accessAllow = true;
                }
                if (accessAllow)
                {
                    AuditController.AuditLog("Lordalia Sale", "Delete button clicked in List of Items ", null);


                    Popup_View del = new Popup_View(pv.ClearMethod("Delete", "Are you sure? Do you want to delete Item", "Ok", "Return"));



                    // Only a true result from the confirmation popup goes on to delete; any other
                    // result just logs the cancellation.
                    bool bu = await del.Show();


                    if (bu)
                    {
                        CartItem tempList;
                        // The sender's type name, taken from its default ToString, decides which
                        // control to cast. The tests run in order, so a name containing "Button"
                        // takes the first branch even if it also contains "Label" or "Image".
                        var input = sender.ToString();

                        if (input.Contains("Button"))
                        {
                            var button = (Button)sender;
                            tempList = (CartItem)button.BindingContext;
                        }
                        else if (input.Contains("Label"))
                        {
                            var button = (Label)sender;
                            tempList = (CartItem)button.BindingContext;
                        }
                        else if (input.Contains("Image"))
                        {
                            var button = (Image)sender;
                            tempList = (CartItem)button.BindingContext;
                        }
                        else
                        {
                            // Any other sender falls back to the view model's StaticCartItem. It
                            // matches SkuCode case-insensitively and LineNo exactly, and
                            // FirstOrDefault gives null when no line matches.
                            var vm = this.BindingContext as FlexiSalesMainNewModel;
                            tempList = vm.ItemsSelected.Where(a => a.SkuCode.ToLower() == vm.StaticCartItem.SkuCode.ToLower()
                                   && a.LineNo == vm.StaticCartItem.LineNo).FirstOrDefault();
                        }

                        #region CancelDelete
                        var FSMN = this.BindingContext as FlexiSalesMainNewModel;

                        FSMN.OnDelete(tempList);
                        // Setting CheckVoid after every delete makes the next delete check Void
                        // access again.
                        FSMN.CheckVoid = true;
                        // If the number pad was showing, lstNumbers is hidden and the main list
                        // shown. For example, BoolNumberButtonVisible true makes
                        // lstNumbers.IsVisible false and BoolMainListVisible true.
                        // BoolNumberButtonVisible itself is left unchanged.
                        if (FSMN.BoolNumberButtonVisible)
                        {
                            lstNumbers.IsVisible = !FSMN.BoolNumberButtonVisible;
                            FSMN.BoolMainListVisible = !lstNumbers.IsVisible;
                        }

                        // Only the first promo whose ProductCode equals the deleted SKU, ignoring
                        // case, is considered.
                        var varPromo = FlexiLocalDBController.PromosLocalList.Where(a => a.ProductCode.ToLower() == tempList.SkuCode.ToLower()).FirstOrDefault();

                        if (varPromo != null)
                        {
                            // A promo that offers the same product as the one bought is skipped.
                            // Only a separate offer product already in the cart is repriced.
                            if (varPromo.ProductCode != varPromo.OfferProductCode)
                            {
                                var promoItem = FSMN.ItemsSelected.Where(a => a.SkuCode.ToLower() == varPromo.OfferProductCode.ToLower()).FirstOrDefault();
                                if (promoItem != null)
                                {
                                    int indexOfProduct = (this.BindingContext as FlexiSalesMainNewModel).ItemsSelected.IndexOf(promoItem);
                                    // IndexOf returns -1 when the item is absent; that is clamped
                                    // to 0 so the indexer below stays in range.
                                    indexOfProduct = indexOfProduct < 0 ? 0 : indexOfProduct;
                                    promoItem.PromoPrice = "";
                                    // The promo price is dropped and the line total rebuilt from
                                    // the count. For example, ItemCount 3 at ItemPrice 20 gives
                                    // SelectedItemPrice 60.
                                    promoItem.SelectedItemPrice = promoItem.ItemCount * Convert.ToDecimal(promoItem.ItemPrice);
                                    (this.BindingContext as FlexiSalesMainNewModel).ItemsSelected[indexOfProduct] = promoItem;
                                    (this.BindingContext as FlexiSalesMainNewModel).CalculateTotal();
                                    // Totals are recalculated before PromoValidateNew rechecks the
                                    // offer line against the remaining cart.
                                    promoItem = PromoValidateNew(promoItem, (this.BindingContext as FlexiSalesMainNewModel).ItemsSelected);
                                }
                            }
                        }

                        #endregion

                        this.scanEntry.Focus();
                    }
                    else
                    {
                        AuditController.AuditLog("Lordalia Sale", "Cancelled deleting an item ", null);
                    }
                }
                else
                {
                    // Without access, the first button of the popup opens UserAccessPopup for the
                    // "Void" sub-module so another user can log in.
                    Popup_View del = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to Delete an Item", "Login with other user", "Return"));

                    bool bu = await del.Show();

                    if (bu)
                    {
                        AuditController.AuditLog("Lordalia Sale", "  Navigating to UserAccessPopup Page   with   PosNo:  " + FlexiLocalDBController.UserInfo.POSNo + " and   User: " + FlexiLocalDBController.UserInfo.UserName, null);


                        await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Void")) { });
                    }
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at item delete from cart  OnDeleteButton Click    and   User: " + FlexiLocalDBController.UserInfo.UserName + "with error Msg" + ex.Message, null);

            }
        }

        /// <summary>
        /// Focusing the entry switches the page to number-pad mode. BoolMainListVisible becomes
        /// false and BoolNumberButtonVisible is set to its opposite, true.
        /// </summary>
        private void RadEntry_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                var temp = this.BindingContext as FlexiSalesMainNewModel;
                temp.BoolMainListVisible = false;
                temp.BoolNumberButtonVisible = !temp.BoolMainListVisible;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens quantity editing for a cart line, using the same gates as a void but with the
        /// "quantity" sub-module. It loads the current count into QtyentryStr and chooses among the
        /// on-page pad, the main list and the QtyOverrideKeyBoard popup. The choice depends on
        /// platform, decimal allowance and refund mode.
        /// </summary>
        private async void ItemCount_Clicked(object sender, EventArgs e)
        {
            try
            {
                if ((this.BindingContext as FlexiSalesMainNewModel).BillCancelNo > 0)
                {
                    pv.PopupAlertMethod("No Access", "You donot have a permission to edit Item Count at Bill Cancel", "Return");
                    return;
                }

                bool accessAllow = false;

                if ((this.BindingContext as FlexiSalesMainNewModel).CheckQuantity)
                {
                    // Unlike the void check, this takes the first matching row whatever its
                    // IsAccess value.
                    var tempAccessAllow = FlexiLocalDBController.UserAccessList.Where(a => a.UserId == FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "quantity".ToLower()).FirstOrDefault();
                    // No matching row gives false, and a matching row whose IsAccess is false also
                    // gives false.
                    accessAllow = tempAccessAllow != null && tempAccessAllow.IsAccess;
                }
                else
                {
                    accessAllow = true;
                }

                if (accessAllow)
                {
                    var input = sender.ToString();

                    if (input.Contains("Button"))
                    {
                        var button = (Button)sender;
                        var tempList = (CartItem)button.BindingContext;
                        var vm = this.BindingContext as FlexiSalesMainNewModel;
                        // The tapped line becomes StaticCartItem. The non-button branch here,
                        // DetailPopup_Clicked and the delete fallback later locate their line from
                        // this value.
                        vm.StaticCartItem = tempList;
                        // OldItemCount and Count are reset to 0 before the current quantity is
                        // loaded into QtyentryStr.
                        vm.OldItemCount = 0;
                        vm.Count = 0;
                        // The "G29" format shows the count without trailing zeros, so 2.4 is
                        // shown as "2.4".
                        vm.QtyentryStr = tempList.ItemCount.ToString("G29");
                        vm.BoolMainListVisible = false;
                        vm.BoolNumberButtonVisible = !vm.BoolMainListVisible;

                        // lstNumbers is shown on Windows, and on Android when the tenant's
                        // DesignType is not "d2".
                        if (Device.OS == TargetPlatform.Windows || (Device.OS == TargetPlatform.Android && FlexiLocalDBController.Instance.GetTenantAPIURLInfo().DesignType != "d2"))
                        {
                            lstNumbers.IsVisible = !vm.BoolMainListVisible;
                            lstNumbers.IsEnabled = !vm.BoolMainListVisible;
                        }

                        // GetSingleSKUFullAlloqDecimal sets IsDotEnable, which decides whether
                        // decimal entry is allowed and which of the branches below apply.
                        var fullalloq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(tempList.SkuCode);
                        vm.ItemName = tempList.Header;
                        vm.IsDotEnable = fullalloq;

                        // For decimal items the number pad is hidden. Only Windows shows the main
                        // list here; on other platforms BoolMainListVisible stays false until the
                        // next check.
                        if (vm.IsDotEnable)
                        {
                            if (vm.BillRefundEnable)
                            {
                                lstNumbers.IsVisible = false;
                            }
                            vm.BoolNumberButtonVisible = false;
                            lstNumbers.IsVisible = false;

                            if (Device.OS == TargetPlatform.Windows)
                            {
                                vm.BoolMainListVisible = !vm.BoolNumberButtonVisible;
                            }
                        }




                        // A decimal item that was not chosen through OnSelectednItemTappedTelerik
                        // shows the main list on every platform.
                        if (!vm.NonBarcodeWeighnItem && vm.IsDotEnable)
                        {
                            vm.BoolNumberButtonVisible = false;
                            vm.BoolMainListVisible = !vm.BoolNumberButtonVisible;
                        }

                        // A whole-number item in refund mode keeps the pad visible, enables
                        // lstNumbers on Windows, and puts the SKU code in RefundScannedText.
                        if (!vm.IsDotEnable && vm.BillRefundEnable)
                        {
                            vm.BoolMainListVisible = false;
                            vm.BoolNumberButtonVisible = !vm.BoolMainListVisible;
                            if (Device.OS == TargetPlatform.Windows)
                            {
                                lstNumbers.IsVisible = true;
                                lstNumbers.IsEnabled = true;
                            }
                            vm.RefundScannedText = vm.StaticCartItem.SkuCode;
                        }

                        if (Device.OS == TargetPlatform.Windows)
                        {
                            QtyOverrideText.Focus();
                        }


                        // Outside Windows, a whole-number item with DesignType other than "d1" is
                        // edited in a QtyOverrideKeyBoard popup instead. Its view model is given
                        // the quantity text, line, name and decimal flag, and it is serialized
                        // into the audit log.
                        if (!vm.IsDotEnable && Device.OS != TargetPlatform.Windows && FlexiLocalDBController.Instance.GetTenantAPIURLInfo().DesignType != "d1")
                        {
                            vm.BoolNumberButtonVisible = false;
                            var popupArgs = new QtyOverrideKeyBoardViewModel();
                            popupArgs.QtyentryStr = vm.QtyentryStr;
                            popupArgs.StaticCartItem = tempList;
                            popupArgs.ItemName = tempList.Header;
                            popupArgs.IsDotEnable = fullalloq;
                            AuditController.AuditLog("Lordalia Sale", "Navigating to Quantity Overide with Item " + Newtonsoft.Json.JsonConvert.SerializeObject(popupArgs), null);
                            await PopupNavigation.Instance.PushAsync(new QtyOverrideKeyBoard(popupArgs) { });
                        }
                        AuditController.AuditLog("Lordalia Sale", tempList.SkuCode + " Item Count " + vm.QtyentryStr + " ", null);
                    }
                    else
                    {
                        // Non-button senders find the line again by SkuCode (ignoring case),
                        // BatchNo and MRP, without LineNo, so the first line sharing all three is
                        // used. If none matches, tempList is null and the exception is logged.
                        var vm = this.BindingContext as FlexiSalesMainNewModel;
                        var tempList = vm.ItemsSelected.Where(a => a.SkuCode.ToLower() == vm.StaticCartItem.SkuCode.ToLower()
                        && a.BatchNo == vm.StaticCartItem.BatchNo && a.MRP == vm.StaticCartItem.MRP).FirstOrDefault();
                        vm.OldItemCount = 0;
                        vm.Count = 0;
                        vm.QtyentryStr = tempList.ItemCount.ToString("G29");
                        vm.BoolMainListVisible = false;
                        vm.BoolNumberButtonVisible = !vm.BoolMainListVisible;
                        // In this branch lstNumbers is shown on every platform, then hidden again
                        // for decimal items. QtyOverrideText is always focused afterwards.
                        lstNumbers.IsVisible = !vm.BoolMainListVisible;
                        lstNumbers.IsEnabled = !vm.BoolMainListVisible;
                        var fullalloq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(vm.StaticCartItem.SkuCode);
                        vm.ItemName = tempList.Header;
                        vm.IsDotEnable = fullalloq;
                        if (vm.IsDotEnable)
                        {
                            if (vm.BillRefundEnable)
                            {
                                lstNumbers.IsVisible = false;
                            }
                            vm.BoolNumberButtonVisible = false;
                            lstNumbers.IsVisible = false;
                            vm.BoolMainListVisible = !vm.BoolNumberButtonVisible;
                        }


                        QtyOverrideText.Focus();
                        AuditController.AuditLog("Lordalia Sale", tempList.SkuCode + " Item Count " + vm.QtyentryStr + " ", null);
                    }
                }
                else
                {
                    // A denied user can choose to log in as another user through UserAccessPopup
                    // for the "Quantity" sub-module.
                    Popup_View del = new Popup_View(pv.ClearMethod("No Access", "You donot have a permission to edit Item Count", "Login with other user", "Return"));

                    bool bu = await del.Show();

                    if (bu)
                        await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Quantity")) { });
                }
            }
            catch (Exception ex) {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at ItemCountClicked Method   with error Msg" + ex.Message, null);
            }
        }

        /// <summary>
        /// Opens CartDetailPopup for a cart line, but is refused during a bill cancellation. A
        /// Button sender supplies the line directly. Other senders take the first line whose
        /// SkuCode matches StaticCartItem, ignoring case, so with duplicate SKU lines the first one
        /// is shown.
        /// </summary>
        private async void DetailPopup_Clicked(object sender, EventArgs e)
        {
            try
            {
                var tempContext = this.BindingContext as FlexiSalesMainNewModel;
                if (tempContext.BillCancelNo > 0)
                {
                    pv.PopupAlertMethod("No Access", "You donot have a permission to edit the details at Bill Cancel", "Return");
                    return;
                }
                // While the number pad is visible, the click calls HideOrShowMainList(true)
                // instead of opening the popup.
                if (!tempContext.BoolNumberButtonVisible)
                {
                    AuditController.AuditLog("Lordalia Sale", "Opening Item In Popup ", null);
                    CartItem temp;

                    if (sender.ToString().Contains("Button"))
                    {
                        var button = (Button)sender;
                        temp = (CartItem)button.BindingContext;
                        PopupItemModel pipopup = new PopupItemModel(temp);
                        await PopupNavigation.Instance.PushAsync(new CartDetailPopup(pipopup) { });
                    }
                    else
                    {
                        CartItem tempList = tempContext.ItemsSelected.Where(a => a.SkuCode.ToLower() == tempContext.StaticCartItem.SkuCode.ToLower()).FirstOrDefault();
                        PopupItemModel pipopup = new PopupItemModel(tempList);
                        await PopupNavigation.Instance.PushAsync(new CartDetailPopup(pipopup) { });
                    }
                }
                else
                {
                    tempContext.HideOrShowMainList(true);
                }
            }
            catch (Exception ex) {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at DetailPopupClicked Method   with error Msg" + ex.Message, null);
            }
        }

        private void RadListViewCat_SelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // Clearing and restoring the same ItemTemplateSelector makes the category list
                // pick each row's template again, so templates that depend on selection are
                // refreshed.
                var viewtemp = radListViewCategory.ItemTemplateSelector;
                radListViewCategory.ItemTemplateSelector = null;
                radListViewCategory.ItemTemplateSelector = viewtemp;
            }
            catch (Exception ex)
            {

            }
        }

        private void RadListViewDep_SelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // The same selector reset as for the category list, applied to the department
                // list.
                var viewtemp = radListViewDepartment.ItemTemplateSelector;
                radListViewDepartment.ItemTemplateSelector = null;
                radListViewDepartment.ItemTemplateSelector = viewtemp;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
