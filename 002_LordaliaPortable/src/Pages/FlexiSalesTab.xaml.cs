/*
 * Sets up the sales tab of a point-of-sale app. The page binds to a FlexiSalesMainNewModel, shows
 * the network state, and registers MessagingCenter handlers that add, update, refund, cancel,
 * resume or clear the cart held in the model's ItemsSelected collection. Most cart handlers first
 * look for an existing line by SKU code and multi-price id, compared in lower case, and also by
 * batch number when the item is batch-tracked. They then either add a new CartItem or overwrite
 * that line, pass the result through PromoValidateNew or PromoRefundValidateNew, and finish with
 * CalculateTotal. Refund paths read the original bill's transaction rows from the local database
 * and reject quantities above those rows' total. BillCancel and BillRefund load a whole bill into
 * the cart and switch buttons and lists into that mode, and ClearSelectedItemsNew switches them
 * back.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Services;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json.Linq;
using System.Data;
using Lordalia.Portable.Helpers;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction;
using Plugin.Media;
using Microsoft.CognitiveServices.Speech;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction.Models;
using Plugin.Media.Abstractions;
using static Xamarin.Forms.Internals.Profile;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// Shared popup helper. Handlers call PopupAlertMethod on it for alerts, while some
        /// branches use Application.Current.MainPage.DisplayAlert instead, for example on Windows
        /// or when the scan entry must get focus back afterwards.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// Every handler below is registered with the MessagingCenter in this constructor and is
        /// never unsubscribed here, except the one that removes itself. Each extra page instance
        /// adds another set of handlers on the same "LORDALIA" channel, so one message can then be
        /// handled more than once.
        /// </summary>
        public FlexiSalesTab(FlexiSalesMainNewModel model)
        {
            // One try covers the whole constructor. If anything throws part way, such as
            // InitializeComponent or a database read, the subscriptions after that point are never
            // registered and the page runs with only the handlers added so far. The catch at the
            // end logs the error and shows a popup.
            try
            {
                // manager is the shared database manager. The exception paths pass it to
                // AuditController.AuditLog, while the plain "Updating" and "Inserting" log calls
                // pass null.
                manager = FlexiDBController.DefaultManager;
                // Model is assigned before InitializeComponent and becomes the BindingContext
                // right after it. Every handler below casts BindingContext back to
                // FlexiSalesMainNewModel, so a BindingContext of any other type would make those
                // casts throw inside their try blocks.
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // Routes the page's KeyPressed event to CustomPage_KeyPressed for keyboard
                // shortcuts.
                KeyPressed += CustomPage_KeyPressed;

                var client = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                // Reads the connectivity state once at construction. After that, the networkstatus
                // message keeps the indicator's colour up to date.
                bool isOnline = CrossConnectivity.Current.IsConnected;
                NetworkStatus.Text = "\uF111";
                // Green means connected and red means not connected.
                NetworkStatus.TextColor = isOnline ? Color.Green : Color.Red;

                // Ignores the bool that comes with the message and asks CrossConnectivity again,
                // so the colour always shows the current state, whatever the sender passed. Each
                // message also writes an audit entry with the status, and any exception from
                // either step is ignored.
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "networkstatus", (sender, arg) =>
                {
                    try
                    {
                        bool isOnlinea = CrossConnectivity.Current.IsConnected;
                        NetworkStatus.TextColor = isOnlinea ? Color.Green : Color.Red;
                        AuditController.AuditLog("Lordalia", "Internet Status: " + isOnlinea + "", manager);
                    }
                    catch (Exception) { }
                });

                // On Windows the on-screen keyboard icon and the edit scan entry are hidden, so
                // input there goes through the normal scan entry.
                if (Device.OS == TargetPlatform.Windows)
                {
                    EditKeyboardicon.IsVisible = false;
                    EditscanEntry.IsVisible = false;
                }
                // Takes an item with a decimal (weighed) quantity. In refund mode the quantity is
                // checked against the original bill before it is added. Otherwise the item is
                // always appended as a new line without merging, so several lines can share one
                // SKU. The handler then recalculates the total and scrolls to the item.
                MessagingCenter.Subscribe<string, CartItem>("LORDALIA", "SendDecimalItem", (sender, arg) =>
                {
                    try
                    {
                        // BillRefundEnable is set by the BillRefund handler and cleared by
                        // ClearSelectedItemsNew, so this branch runs only while a refund bill is
                        // loaded.
                        if (((FlexiSalesMainNewModel)BindingContext).BillRefundEnable)
                        {
                            var itemBillno = (BindingContext as FlexiSalesMainNewModel).BillRefundBillNo;
                            // BillRefundBillNo is stored as a string and converted here. A bill
                            // number that is not numeric throws a FormatException, which the catch
                            // below logs, and the item is not added.
                            var itemBT = FlexiLocalDBController.Instance.GetBillTranForCancelBillSKU(FlexiLocalDBController.UserInfo.POSNo, FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(itemBillno), arg.SkuCode);
                            // Bill rows must match the batch number exactly and the item's MRP
                            // converted to decimal. An item with an empty batch matches only bill
                            // rows whose batch is also empty, unlike the SendListNewRefund filter.
                            var varBT = itemBT.Where(a => a.BatchNo == arg.BatchNo && a.MRP == Convert.ToDecimal(arg.MRP));
                            if (varBT.Count() > 0)
                            {
                                // First check: this item's own quantity against the total of the
                                // matching bill rows. For example, bill rows of 2 and 1 give a
                                // limit of 3, so a weighed quantity of 4 is refused before the
                                // cart is even looked at.
                                if (Convert.ToDecimal(arg.ItemCount) > Convert.ToDecimal(varBT.Sum(a => a.Qty)))
                                {
                                    // The message shows the bill's total quantity so the cashier
                                    // can see the limit.
                                    pv.PopupAlertMethod("Info", arg.Header + "(Qty :" + varBT.Sum(a => a.Qty).ToString() + ") Quantity Exceeded.", "Return");
                                    // Raises a change for ItemsSelected even though nothing was
                                    // added, so bindings on the page refresh.
                                    OnPropertyChanged("ItemsSelected");
                                    // IsDotEnable follows the value GetSingleSKUFullAlloqDecimal
                                    // returns for the lower-cased SKU. It is refreshed in both
                                    // branches so the decimal-point key reflects the item just
                                    // handled.
                                    var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(arg.SkuCode.ToLower());
                                    (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                }
                                else
                                {
                                    // Line price is count times unit price, formatted to two
                                    // decimals and parsed back, which rounds it. For example, 0.7
                                    // × 13.33 = 9.331 becomes 9.33.
                                    arg.SelectedItemPrice = Convert.ToDecimal((arg.ItemCount * Convert.ToDecimal(arg.ItemPrice)).ToString("0.00"));
                                    decimal existingqty = 0;
                                    // The first lookup uses only SKU and multi-price id. For a
                                    // batch-tracked item with a batch number, the next lines
                                    // narrow it to the same batch.
                                    var ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault();
                                    if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                                    {
                                        ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                                    }
                                    // Because this handler adds a new line on each decimal entry,
                                    // several cart lines can hold the same SKU and batch. The
                                    // quantity already in the cart is therefore the sum over all
                                    // of them, not the count of the first one.
                                    if (ItemExists != null)
                                    {
                                        if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                                        {
                                            existingqty = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).Sum(a => a.ItemCount);
                                        }
                                        else
                                        {
                                            existingqty = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).Sum(a => a.ItemCount);
                                        }
                                    }
                                    // Second check: cart quantity plus this entry against the bill
                                    // limit. For example, a bill total of 3 with 2 already in the
                                    // cart refuses an entry of 1.5, because 3.5 > 3, but accepts
                                    // 1.
                                    if (Convert.ToDecimal(existingqty + arg.ItemCount) > Convert.ToDecimal(varBT.Sum(a => a.Qty)))
                                    {
                                        // The alert is queued to the main thread and asks for the
                                        // scan entry focus again. The cart is left unchanged.
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            Application.Current.MainPage.DisplayAlert("Info", arg.Header + "(Qty :" + varBT.Sum(a => a.Qty).ToString() + ") Quantity Exceeded.", "Return");
                                            MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                                        });
                                    }
                                    else
                                    {
                                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(arg);
                                        ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = arg;
                                    }
                                    var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(arg.SkuCode.ToLower());
                                    (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                }
                            }
                            else
                            {
                                pv.PopupAlertMethod("Info", "Item Not Found In the Bill", "Ok");
                            }
                        }
                        else
                        {
                            arg.SelectedItemPrice = Convert.ToDecimal((arg.ItemCount * Convert.ToDecimal(arg.ItemPrice)).ToString("0.00"));
                            ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(arg);

                            ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = arg;
                            // ItemsSelected is the live collection, so PromoValidateNew sees the
                            // line that was just added. The value it returns is not used in this
                            // path.
                            var cartItem = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected;
                            PromoValidateNew(arg, cartItem);
                        }

                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                        // These steps run even when a refund entry was refused. In that case arg
                        // is not in the list and the list only tries to scroll to it.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            list.ScrollTo(arg, position: ScrollToPosition.End, animated: true);
                            list.SelectedItem = arg; scanEntry.Focus();
                        });
                        // Drops the WeighnData subscription whose subscriber is the running App,
                        // once a decimal item has been handled.
                        MessagingCenter.Unsubscribe<App, string>((App)Application.Current, "WeighnData");
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            list.ScrollTo(arg, position: ScrollToPosition.End, animated: true);
                            list.SelectedItem = arg; scanEntry.Focus();

                        });
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a bad bill number or a null field in the
                        // comparisons, ends up here, and the cart keeps whatever changes were made
                        // before the throw.
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at SendDecimalItem MessagingCenter With error :" + ex.Message, manager);
                    }
                });
                // Applies a quantity edited in a popup to an existing cart line, or adds the item
                // if no line matches. In refund mode the new quantity is checked against the
                // original bill and reset to the old count if it is too high.
                MessagingCenter.Subscribe<string, CartItem>("LORDALIA", "UpdateCartItemFromPopupNew", async (sender, arg) =>
                {
                    try
                    {
                        // This UI reset is queued to the main thread, so it can run after the cart
                        // changes below. It clears the scan text, shows the scanner entry again
                        // and hides the number list if it is open.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            (BindingContext as FlexiSalesMainNewModel).ScannedText = string.Empty;
                            (BindingContext as FlexiSalesMainNewModel).ScannerEntryVisibility = true;
                            (BindingContext as FlexiSalesMainNewModel).EditScanEntryVisibility = false;
                            if (lstNumbers.IsVisible)
                            {
                                lstNumbers.IsVisible = false;
                            }
                            list.ScrollTo(arg, position: ScrollToPosition.End, animated: true);
                            list.SelectedItem = arg; MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                        });
                        // Batch-tracked items with a batch number must match on batch as well, so
                        // two batches of the same SKU stay separate lines.
                        CartItem ItemExists;
                        if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                        {
                            ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                        }
                        else
                        {
                            ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault();
                        }
                        // In refund mode nothing at all happens when no cart line matches. Only
                        // existing refund lines can be edited here.
                        if (((FlexiSalesMainNewModel)BindingContext).BillRefundEnable)
                        {
                            if (ItemExists != null)
                            {
                                var itemBillno = (BindingContext as FlexiSalesMainNewModel).BillRefundBillNo;
                                // The bill number is parsed from the string each time. A
                                // non-numeric value throws and is logged by the catch.
                                var itemBT = FlexiLocalDBController.Instance.GetBillTranForCancelBillSKU(FlexiLocalDBController.UserInfo.POSNo, FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(itemBillno), arg.SkuCode);

                                // As in SendDecimalItem, the limit here is the total of all
                                // matching bill rows.
                                var varBT = itemBT.Where(a => a.BatchNo == arg.BatchNo && a.MRP == Convert.ToDecimal(arg.MRP)).ToList();
                                if (varBT.Count() > 0)
                                {
                                    // The limit test uses only the edited count. For example, bill
                                    // rows totalling 3 with a requested count of 5 take this
                                    // branch.
                                    if (Convert.ToDecimal(arg.ItemCount) > Convert.ToDecimal(varBT.Sum(a => a.Qty)))
                                    {
                                        // Non-Windows devices get the popup, and Windows gets a
                                        // DisplayAlert followed by a request to focus the scan
                                        // entry.
                                        if (Device.OS != TargetPlatform.Windows)
                                        {
                                            Device.BeginInvokeOnMainThread(() =>
                                            {
                                                pv.PopupAlertMethod("Info", arg.Header + "(Qty :" + varBT.Sum(a => a.Qty).ToString() + ") Quantity Exceeded.", "Return");
                                            });
                                        }
                                        else
                                        {
                                            Device.BeginInvokeOnMainThread(() =>
                                            {
                                                Application.Current.MainPage.DisplayAlert("Info", arg.Header + "(Qty :" + varBT.Sum(a => a.Qty).ToString() + ") Quantity Exceeded.", "Return");
                                                MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                                            });
                                        }
                                        // If IndexOf finds no line it returns -1, and the clamp
                                        // turns that into 0, so the first cart line is written.
                                        var ics = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(ItemExists);
                                        ics = ics < 0 ? 0 : ics;
                                        // Puts back the count the line had before the edit. In the
                                        // example above, a line with OldItemCount 2 goes back to 2
                                        // instead of 5.
                                        ItemExists.ItemCount = ItemExists.OldItemCount;
                                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[ics] = ItemExists;
                                        // PromoRefundValidateNew gets the bill rows and bill
                                        // number so refund pricing follows the original bill. Its
                                        // result becomes StaticCartItem.
                                        ItemExists = PromoRefundValidateNew(ItemExists, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected, varBT, itemBillno);
                                        ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = ItemExists;
                                        OnPropertyChanged("ItemsSelected");
                                        var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(ItemExists.SkuCode.ToLower());
                                        (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                    }
                                    else
                                    {
                                        // Within the limit, the line is replaced by a new CartItem
                                        // built from the popup's values. It keeps arg's line
                                        // number and batch, and its SKU code is lower-cased.
                                        var ics = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(ItemExists);
                                        ics = ics < 0 ? 0 : ics;
                                        CartItem cartItem = new CartItem(arg.Header, arg.ItemPrice.ToString(), arg.ItemCount, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, arg.LineNo, arg.MultiPriceId, arg.BatchNo);
                                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[ics] = cartItem;
                                        cartItem = PromoRefundValidateNew(cartItem, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected, varBT, itemBillno);
                                        ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cartItem;
                                        OnPropertyChanged("ItemsSelected");
                                        var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(cartItem.SkuCode.ToLower());
                                        (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                    }
                                }
                                else
                                {
                                    // This alert is not wrapped in BeginInvokeOnMainThread, unlike
                                    // the other refund alerts, and the cart is left as it was.
                                    Application.Current.MainPage.DisplayAlert("Info", "Item Not Found In the Bill", "Ok");
                                    MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                                }
                            }
                        }
                        else
                        {
                            // Outside refund mode any count is accepted: the matching line is
                            // replaced by a new CartItem with the edited values.
                            if (ItemExists != null)
                            {
                                var ics = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(ItemExists);
                                ics = ics < 0 ? 0 : ics;
                                CartItem cartItem = new CartItem(arg.Header, arg.ItemPrice.ToString(), arg.ItemCount, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, arg.LineNo, arg.MultiPriceId, arg.BatchNo);
                                ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[ics] = cartItem;
                                // The promotion check gets the new item and the whole cart, and
                                // the item it returns is stored as StaticCartItem.
                                cartItem = PromoValidateNew(cartItem, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);
                                OnPropertyChanged("ItemsSelected");
                                var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(cartItem.SkuCode.ToLower());
                                (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cartItem;

                            }
                            else
                            {
                                var maxLineNo = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Max(a => a.LineNo);
                                // The new line takes the popup's count as it stands.
                                CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), arg.ItemCount, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, maxLineNo + 1, arg.MultiPriceId, arg.BatchNo);
                                ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(cc);

                                // PromoValidateNew runs after the add, so the new line is already
                                // in the collection it checks.
                                cc = PromoValidateNew(cc, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);

                                var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(cc.SkuCode.ToLower());
                                (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cc;

                            }
                        }

                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleInVisble = false;
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at UpdateCartItemFromPopupNew MessagingCenter With error :" + ex.Message, manager);
                    }
                });
                // Adds a scanned or picked item in normal sale mode. If a line with at least one
                // unit already exists, that line's count is raised; otherwise a new line numbered
                // 1 is added. Promotions are then applied and the total recalculated.
                MessagingCenter.Subscribe<string, CartItem>("LORDALIA", "SendListNew", (sender, arg) =>
                {
                    try
                    {
                        // Queued UI reset. With design type "d2" on devices other than Windows it
                        // also switches back from the selected-items list to the main item list.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                ((FlexiSalesMainNewModel)BindingContext).ScannedText = string.Empty;
                                (BindingContext as FlexiSalesMainNewModel).ScannerEntryVisibility = true;
                                ((FlexiSalesMainNewModel)BindingContext).EditScanEntryVisibility = false;
                                if (Device.OS != TargetPlatform.Windows && (BindingContext as FlexiSalesMainNewModel).DesignType == "d2")
                                {
                                    (BindingContext as FlexiSalesMainNewModel).BoolMainListVisible = true;
                                    (BindingContext as FlexiSalesMainNewModel).BoolSelectedMainListVisible = false;
                                }
                                MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                            }
                            catch (Exception ex)
                            {
                                AuditController.AuditLog("Exception Lordalia Sales", "Exception at SendListNew  MessagingCenter in Device.BeginInvokeOnMainThread  With error :" + ex.Message, manager);
                            }
                        });
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleInVisble = false;
                        // ItemAlreadyAvilable holds the count of the first matching line, not a
                        // sum, and stays 0 when the cart is empty or nothing matches.
                        decimal ItemAlreadyAvilable = 0;
                        if (((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Count > 0)
                        {
                            var ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault();
                            if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                            {
                                ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                            }
                            if (ItemExists != null)
                            {
                                if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                                {
                                    // The batch is included in the match when the item is
                                    // batch-tracked and has a batch number. Otherwise any line
                                    // with the same SKU and price id counts.
                                    ItemAlreadyAvilable = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault().ItemCount;
                                }
                                else
                                {
                                    ItemAlreadyAvilable = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault().ItemCount;
                                }
                            }
                        }
                        // The threshold is 1, so an existing line with a fractional count such as
                        // 0.5 goes to the insert branch and a second line is added.
                        if (ItemAlreadyAvilable >= 1)
                        {
                            AuditController.AuditLog("Lordalia Sale", "Updating item cart for " + arg.SkuCode + " ", null);
                            // The new collection is thrown away at once: itemSelected becomes the
                            // model's own ItemsSelected, so the promotion call below sees the live
                            // cart.
                            ObservableCollection<CartItem> itemSelected = new ObservableCollection<CartItem>();
                            itemSelected = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected;
                            ObservableCollection<CMYSUBItemDisplay> SubItem = new ObservableCollection<CMYSUBItemDisplay>();
                            // Each sub-item's quantity is multiplied by the new line count. For
                            // example, a sub-item Qty of 1 with 2 units already in the cart
                            // becomes 3. The same sub-item objects from arg are changed in place
                            // and collected again.
                            if (arg.SubItemList != null && arg.SubItemList.Count > 0)
                            {
                                foreach (CMYSUBItemDisplay SubItems in arg.SubItemList)
                                {
                                    SubItems.Qty = SubItems.Qty * (ItemAlreadyAvilable + 1);
                                    SubItem.Add(SubItems);
                                }
                            }
                            // An item without sub-items ends up with an empty collection instead
                            // of null.
                            arg.SubItemList = SubItem;
                            // The new count depends on the mode. If the user has barcode weighing
                            // on and the item is not marked NonBarcodeWeighnItem, the scanned
                            // quantity is added, so 2 + 0.45 gives 2.45. Otherwise one unit is
                            // added, so 2 gives 3.
                            CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ((FlexiLocalDBController.UserInfo.BarcodeWeign))
                                && !((FlexiSalesMainNewModel)BindingContext).NonBarcodeWeighnItem ?
                                arg.ItemCount + ItemAlreadyAvilable : ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, arg.LineNo, arg.MultiPriceId, arg.BatchNo);

                            // The matching line is overwritten only when the new item's
                            // RemoveEnableDisable is set. If it is not set, the cart keeps its old
                            // line here and cc is only passed to PromoValidateNew.
                            if (cc.RemoveEnableDisable)
                            {
                                CartItem ItemExists;
                                if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                                {
                                    ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                                }
                                else
                                {
                                    ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault();
                                }
                                // If no line matches, IndexOf gives -1 and the clamp makes it 0,
                                // so the first cart line is replaced.
                                var ics = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(ItemExists);
                                ics = ics < 0 ? 0 : ics;
                                ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[ics] = cc;
                            }
                            // itemSelected is the same collection as ItemsSelected, so promotions
                            // run against the cart after the replacement.
                            cc = PromoValidateNew(cc, itemSelected);

                            ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cc;
                            // The decimal-point setting is looked up with cc.SkuCode, which the
                            // constructor call above already lower-cased.
                            var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(cc.SkuCode);
                            (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                        }
                        else
                        {
                            // The insert branch always uses line number 1 for the new line,
                            // whatever line numbers are already in the cart.
                            AuditController.AuditLog("Lordalia Sale", "Inserting item cart for " + arg.SkuCode + " ", null);
                            // ItemAlreadyAvilable is 0 here unless an existing line held less than
                            // one unit. A 0.5 line therefore leads to a new line of 1.5 when not
                            // weighing, or 0.5 plus the scanned weight when weighing.
                            CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ((FlexiLocalDBController.UserInfo.BarcodeWeign))
                              && !((FlexiSalesMainNewModel)BindingContext).NonBarcodeWeighnItem ?
                              arg.ItemCount + ItemAlreadyAvilable : ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, 1, arg.MultiPriceId, arg.BatchNo);
                            ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(cc);
                            var cartItem = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected;
                            // The promotion check runs after the add, and its returned item
                            // becomes StaticCartItem.
                            cc = PromoValidateNew(cc, cartItem);
                            ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cc;
                            var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(cc.SkuCode);
                            (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                            // Only the insert branch scrolls to the new line and focuses the scan
                            // entry. An updated line is left where it is.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                list.ScrollTo(cc, position: ScrollToPosition.End, animated: true);
                                list.SelectedItem = cc; scanEntry.Focus();
                            });
                        }
                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at SendListNew  MessagingCenter    With error :" + ex.Message, manager);

                    }
                });
                // Same add-or-increase logic as SendListNew, but used while a refund bill is
                // loaded. The resulting count must fit within the matching bill rows, and refund
                // promotions run through PromoRefundValidateNew.
                MessagingCenter.Subscribe<string, CartItem>("LORDALIA", "SendListNewRefund", async (sender, arg) =>
                {
                    try
                    {
                        // Queued UI reset that clears the scan text, shows the scanner entry and
                        // asks for scan entry focus.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                ((FlexiSalesMainNewModel)BindingContext).ScannedText = string.Empty;
                                (BindingContext as FlexiSalesMainNewModel).ScannerEntryVisibility = true;
                                ((FlexiSalesMainNewModel)BindingContext).EditScanEntryVisibility = false;
                                MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                            }
                            catch (Exception ex)
                            {
                                AuditController.AuditLog("Exception Lordalia Sales", "Exception at SendListNewRefund  MessagingCenter in  Device.BeginInvokeOnMainThread   With error :" + ex.Message, manager);
                            }
                        });
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleInVisble = false;
                        // The count of the first matching cart line, found the same way as in
                        // SendListNew, is used below both to build the new count and to check it
                        // against the bill.
                        decimal ItemAlreadyAvilable = 0;
                        if (((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Count > 0)
                        {
                            var ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault();
                            if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                            {
                                ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                            }
                            if (ItemExists != null)
                            {
                                if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                                {
                                    ItemAlreadyAvilable = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault().ItemCount;
                                }
                                else
                                {
                                    ItemAlreadyAvilable = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault().ItemCount;
                                }
                            }
                        }

                        // The bill rows are read before the branch is chosen, so a non-numeric
                        // bill number throws here and nothing in the cart changes.
                        var itemBillno = (BindingContext as FlexiSalesMainNewModel).BillRefundBillNo;
                        var itemBT1 = FlexiLocalDBController.Instance.GetBillTranForCancelBillSKU(FlexiLocalDBController.UserInfo.POSNo, FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(itemBillno), arg.SkuCode);
                        // This keeps rows that match on MRP and have either the same batch or an
                        // empty batch.
                        var varBT = itemBT1.Where(a => a.MRP == Convert.ToDecimal(arg.MRP) && (a.BatchNo == arg.BatchNo || a.BatchNo == "")).ToList();

                        // With at least one unit already in the refund cart the line is raised;
                        // otherwise a new line is considered.
                        if (ItemAlreadyAvilable >= 1)
                        {
                            AuditController.AuditLog("Lordalia Sale", "Updating item cart for " + arg.SkuCode + " ", null);
                            // As in SendListNew, itemSelected ends up as the model's live
                            // ItemsSelected collection.
                            ObservableCollection<CartItem> itemSelected = new ObservableCollection<CartItem>();
                            itemSelected = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected;
                            ObservableCollection<CMYSUBItemDisplay> SubItem = new ObservableCollection<CMYSUBItemDisplay>();
                            // Sub-item quantities are scaled by the new unit count, changing arg's
                            // sub-items in place.
                            if (arg.SubItemList != null && arg.SubItemList.Count > 0)
                            {
                                foreach (CMYSUBItemDisplay SubItems in arg.SubItemList)
                                {
                                    SubItems.Qty = SubItems.Qty * (ItemAlreadyAvilable + 1);
                                    SubItem.Add(SubItems);
                                }
                            }
                            arg.SubItemList = SubItem;
                            // Same count rule as SendListNew: the scanned quantity is added for
                            // barcode weighing, and one unit otherwise.
                            CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(),
                                ((FlexiLocalDBController.UserInfo.BarcodeWeign))
                                && !((FlexiSalesMainNewModel)BindingContext).NonBarcodeWeighnItem ?
                                arg.ItemCount + ItemAlreadyAvilable : ItemAlreadyAvilable + 1,
                                arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, arg.LineNo, arg.MultiPriceId, arg.BatchNo);

                            // intPostion is the index of the matching cart line, so a replacement
                            // within the limit overwrites that line.
                            var intPostion = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo)
                                ? ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault()
                                : ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault());
                            intPostion = intPostion < 0 ? 0 : intPostion;

                            // When RemoveEnableDisable is set, the position is looked up again
                            // with the same criteria, which gives the same index as intPostion.
                            if (cc.RemoveEnableDisable)
                            {
                                CartItem ItemExists;
                                if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                                {
                                    ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                                }
                                else
                                {
                                    ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).FirstOrDefault();
                                }
                                var ics = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(ItemExists);
                                ics = ics < 0 ? 0 : ics;
                                intPostion = ics;
                            }

                            // The limit is the total of all matching bill rows.
                            if (varBT.Count() > 0)
                            {
                                // The total count after this scan is compared with the bill's
                                // total. For example, a bill total of 2 with 2 already in the cart
                                // refuses a third unit and leaves the line as it was.
                                if (Convert.ToDecimal(
                               ((FlexiLocalDBController.UserInfo.BarcodeWeign))
                               && !((FlexiSalesMainNewModel)BindingContext).NonBarcodeWeighnItem ?
                               arg.ItemCount + ItemAlreadyAvilable : ItemAlreadyAvilable + 1) > Convert.ToDecimal(varBT.Sum(a => a.Qty)))
                                {
                                    // The refusal is shown on the main thread, followed by a
                                    // request for scan entry focus.
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Application.Current.MainPage.DisplayAlert("Info", arg.Header + "(Qty :" + varBT.Sum(a => a.Qty).ToString() + ") Quantity Exceeded.", "Return");
                                        MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                                    });
                                }
                                else
                                {
                                    ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[intPostion] = cc;
                                    // The line is overwritten first, so PromoRefundValidateNew
                                    // sees the updated cart together with the bill rows and bill
                                    // number.
                                    cc = PromoRefundValidateNew(cc, itemSelected, varBT, itemBillno);
                                    ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cc;
                                    var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(cc.SkuCode);
                                    (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                }
                            }
                            else
                            {
                                // No bill row matches this SKU, MRP and batch, so the scan is
                                // refused with a popup.
                                pv.PopupAlertMethod("Info", "Item Not Found In the Bill", "Ok");
                            }
                        }
                        else
                        {
                            // A new refund line always gets line number 1.
                            AuditController.AuditLog("Lordalia Sale", "Inserting item cart for " + arg.SkuCode + " ", null);
                            // The count is 1, or the scanned weight when barcode weighing applies,
                            // plus any fractional count found above.
                            CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ((FlexiLocalDBController.UserInfo.BarcodeWeign))
                             && !((FlexiSalesMainNewModel)BindingContext).NonBarcodeWeighnItem ?
                             arg.ItemCount + ItemAlreadyAvilable : ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, 1, arg.MultiPriceId, arg.BatchNo);
                            // A new refund line is added only if a bill row matches and the
                            // quantity is within those rows' limit.
                            if (varBT.Count() > 0)
                            {
                                // The same limit test as for an existing line, applied before the
                                // line is added, so a refused item never enters the cart.
                                if (Convert.ToDecimal(
                                    ((FlexiLocalDBController.UserInfo.BarcodeWeign))
                                    && !((FlexiSalesMainNewModel)BindingContext).NonBarcodeWeighnItem ?
                                    arg.ItemCount + ItemAlreadyAvilable : ItemAlreadyAvilable + 1) > Convert.ToDecimal(varBT.Sum(a => a.Qty)))
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Application.Current.MainPage.DisplayAlert("Info", arg.Header + "(Qty :" + varBT.Sum(a => a.Qty).ToString() + ") Quantity Exceeded.", "Return");
                                        MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                                    });
                                }
                                else
                                {
                                    ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(cc);
                                    // Refund promotions run on the cart after the add.
                                    var cartItem = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected;
                                    cc = PromoRefundValidateNew(cc, cartItem, varBT, itemBillno);
                                    ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cartItem.FirstOrDefault();
                                    var decimalfallocq = FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(cc.SkuCode);
                                    (BindingContext as FlexiSalesMainNewModel).IsDotEnable = decimalfallocq;
                                    // The new line is scrolled to and selected on the main thread,
                                    // but unlike SendListNew the scan entry is not focused here.
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        list.ScrollTo(cc, position: ScrollToPosition.End, animated: true);
                                        list.SelectedItem = cc;
                                    });
                                }
                            }
                            else
                            {
                                // No matching bill row: the alert and the focus request are queued
                                // together on the main thread.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage.DisplayAlert("Info", "Item Not Found In the Bill", "Ok");
                                    MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
                                });
                            }
                        }
                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at SendListNewRefund  MessagingCenter   With error :" + ex.Message, manager);

                    }
                });
                // This one listens on the "Lordalia" channel, not "LORDALIA". It only scrolls to
                // and selects the item, and it touches the list directly, so it expects to be
                // called on the main thread.
                MessagingCenter.Subscribe<string, CartItem>("Lordalia", "RefundBillCartItems", (sender, arg) =>
                {
                    // Any failure while scrolling, selecting or focusing is logged and does not
                    // affect the cart.
                    try
                    {
                        list.ScrollTo(arg, position: ScrollToPosition.End, animated: true);
                        list.SelectedItem = arg;
                        scanEntry.Focus();
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at RefundBillCartItems  MessagingCenter   With error :" + ex.Message, manager);
                    }
                });
                // Adds a combo item whose sub-items were chosen by the user. A cart line with the
                // same SKU, price id, batch and the same set of sub-items is raised by one unit. A
                // different sub-item set becomes a separate line.
                MessagingCenter.Subscribe<string, CartItem>("LORDALIA", "SendListCMY", (sender, arg) =>
                {
                    try
                    {
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleInVisble = false;
                        // intSubItemListEqualLineNo keeps the line number of the first existing
                        // line whose sub-items match those of arg.
                        decimal ItemAlreadyAvilable = 0;
                        int intSubItemListEqualLineNo = 0;
                        if (((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Count > 0)
                        {
                            // ToObservableCollection gives a collection, empty when nothing
                            // matches, so the Count test below decides whether a candidate line
                            // exists.
                            ObservableCollection<CartItem> ItemExists = new ObservableCollection<CartItem>();
                            if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                            {
                                ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).ToObservableCollection();

                            }
                            else
                            {
                                ItemExists = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower()).ToObservableCollection();
                            }
                            if (ItemExists != null)
                            {
                                if (ItemExists.Count() > 0)
                                {
                                    // A line counts as equal only if it has the same number of
                                    // sub-items and each of its sub-items has a match in arg's
                                    // list by SubSKUCode and MainSKUCode, compared in lower case.
                                    bool boolEqual = false;
                                    foreach (CartItem variableCartItem in ItemExists)
                                    {
                                        // Lines with a different number of sub-items are skipped,
                                        // and boolEqual stays false for them.
                                        if (variableCartItem.SubItemList.Count() == arg.SubItemList.Count())
                                        {
                                            // Two lines that both have zero sub-items never match,
                                            // because this loop does not run and boolEqual stays
                                            // false. Each such scan adds a new line.
                                            foreach (CMYSUBItemDisplay varArgData in variableCartItem.SubItemList)
                                            {
                                                // For example, an existing line with sub-items A and
                                                // B matches an arg with B and A, but not one with A
                                                // and C; the C case breaks out as unequal.
                                                if (arg.SubItemList.Where(a => a.SubSKUCode.ToLower() == varArgData.SubSKUCode.ToLower() && a.MainSKUCode.ToLower() == varArgData.MainSKUCode.ToLower()).Any())
                                                {
                                                    boolEqual = true;
                                                }
                                                else
                                                {
                                                    boolEqual = false;
                                                    break;
                                                }
                                            }
                                        }
                                        // The first equal line wins. Its line number is used below
                                        // to find it in the cart.
                                        if (boolEqual)
                                        {
                                            intSubItemListEqualLineNo = variableCartItem.LineNo;
                                            break;
                                        }
                                    }

                                    if (boolEqual)
                                    {
                                        CartItem cartItem;
                                        if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                                        {
                                            // The line is found again by line number, so two lines
                                            // with the same SKU but different sub-items are kept
                                            // apart.
                                            cartItem = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.LineNo == intSubItemListEqualLineNo && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                                        }
                                        else
                                        {
                                            cartItem = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.LineNo == intSubItemListEqualLineNo).FirstOrDefault();
                                        }
                                        // The count of that line is used both for scaling sub-item
                                        // quantities and for the new count.
                                        ItemAlreadyAvilable = cartItem.ItemCount;
                                        var ics = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(cartItem);
                                        ics = ics < 0 ? 0 : ics;
                                        ObservableCollection<CMYSUBItemDisplay> SubItem = new ObservableCollection<CMYSUBItemDisplay>();
                                        if (arg.SubItemList != null && arg.SubItemList.Count > 0)
                                        {
                                            foreach (CMYSUBItemDisplay SubItems in arg.SubItemList)
                                            {
                                                // For example, a sub-item Qty of 1 on a line that
                                                // already holds 2 becomes 3, so the sub-items follow
                                                // the combo count.
                                                SubItems.Qty = SubItems.Qty * (ItemAlreadyAvilable + 1);
                                                SubItem.Add(SubItems);
                                            }
                                        }
                                        arg.SubItemList = SubItem;
                                        // The replacement has one more unit than the matched line,
                                        // but it takes arg.LineNo instead of the matched line's
                                        // number.
                                        CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, arg.LineNo, arg.MultiPriceId, arg.BatchNo);
                                        OnPropertyChanged();
                                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[ics] = cc;
                                        cc = PromoValidateNew(cc, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);
                                        ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cc;
                                    }
                                    else
                                    {
                                        // A combo with a different sub-item set becomes its own
                                        // line. Its count is 1, because ItemAlreadyAvilable is
                                        // still 0 here, and its line number follows the current highest.
                                        CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Max(a => a.LineNo) + 1, arg.MultiPriceId, arg.BatchNo);
                                        // The add is skipped only if the cart already holds an
                                        // item equal to cc by CartItem's own equality.
                                        if (!((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Contains(cc))
                                        {
                                            ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(cc);
                                        }
                                        // Promotions run with the new separate line already in the
                                        // cart, and the result becomes StaticCartItem.
                                        cc = PromoValidateNew(cc, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);
                                        ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cc;
                                    }
                                }
                                else
                                {
                                    // No line with this SKU and price id exists: a new line of one
                                    // unit with line number 1 is added.
                                    CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, 1, arg.MultiPriceId, arg.BatchNo);
                                    if (!((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Contains(cc))
                                    {
                                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(cc);
                                    }
                                    cc = PromoValidateNew(cc, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);
                                }
                            }
                            else
                            {
                                // This branch is reached only if ItemExists is null, which
                                // ToObservableCollection does not produce. It builds the same
                                // one-unit line as the branch above.
                                CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, 1, arg.MultiPriceId, arg.BatchNo);
                                if (!((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Contains(cc))
                                {
                                    ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(cc);
                                }
                                cc = PromoValidateNew(cc, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);
                            }
                        }
                        else
                        {
                            // Empty cart: the first line is one unit with line number 1, and it
                            // becomes StaticCartItem.
                            CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), ItemAlreadyAvilable + 1, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, 1, arg.MultiPriceId, arg.BatchNo);
                            if (!((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Contains(cc))
                            {
                                ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Add(cc);
                            }
                            cc = PromoValidateNew(cc, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);
                            ((FlexiSalesMainNewModel)BindingContext).StaticCartItem = cc;
                        }
                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at SendListCMY  MessagingCenter   With error :" + ex.Message, manager);
                    }
                });

                // Replaces the combo line with the same SKU, price id, line number and, if
                // batched, batch by the edited item.
                MessagingCenter.Subscribe<string, CartItem>("LORDALIA", "CMCYOSendListNew", (sender, arg) =>
                {
                    try
                    {
                        // Unlike the add handlers, this one does not count existing units. The
                        // edited combo's count is taken as sent.
                        AuditController.AuditLog("Lordalia Sale", "Updating item cart for " + arg.SkuCode + " ", null);
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleInVisble = false;
                        CartItem cartItem;
                        if (arg.BatchFlag && !string.IsNullOrWhiteSpace(arg.BatchNo))
                        {
                            // Matching includes LineNo, so only the edited combo line is picked
                            // even when several lines share the SKU.
                            cartItem = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.LineNo == arg.LineNo && a.BatchNo.ToLower() == arg.BatchNo.ToLower()).FirstOrDefault();
                        }
                        else
                        {
                            cartItem = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Where(a => a.SkuCode.ToLower() == arg.SkuCode.ToLower() && a.MultiPriceId.ToLower() == arg.MultiPriceId.ToLower() && a.LineNo == arg.LineNo).FirstOrDefault();
                        }
                        // If no line matches, the clamp replaces the first cart line.
                        var ics = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.IndexOf(cartItem);
                        ics = ics < 0 ? 0 : ics;
                        // The replacement keeps arg's line number, count and sub-items, with the
                        // SKU lower-cased.
                        CartItem cc = new CartItem(arg.Header, arg.ItemPrice.ToString(), arg.ItemCount, arg.LongDesc, arg.ImageName, arg.SkuCode.ToLower(), arg.EanCode, arg.SubItemList, false, arg.LineNo, arg.MultiPriceId, arg.BatchNo);
                        OnPropertyChanged();
                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[ics] = cc;
                        // Promotions run after the replacement. The returned item is not stored as
                        // StaticCartItem here.
                        cc = PromoValidateNew(cc, ((FlexiSalesMainNewModel)BindingContext).ItemsSelected);

                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at CMCYOSendListNew  MessagingCenter   With error :" + ex.Message, manager);

                    }
                });

                // The first argument of Subscribe is the subscriber, and every page instance uses
                // the same "LORDALIA" string for it. So the Unsubscribe inside the handler removes
                // this subscription for all instances after the first SendScantext message, and
                // the text itself is not used.
                MessagingCenter.Subscribe<string, string>("LORDALIA", "SendScantext", (sender, arg) =>
                {
                    MessagingCenter.Unsubscribe<string, string>("LORDALIA", "SendScantext");
                });
                // Many handlers above send this message after an alert or a UI reset. Only a true
                // argument moves focus to the scan entry, and that is done on the main thread.
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "ScanentryFocus", (sender, arg) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            if (arg)
                            {
                                scanEntry.Focus();
                            }
                        }
                        catch (Exception)
                        {

                        }
                    });
                });
                // Starts a new sale. It empties the cart and the voided items, recalculates, turns
                // payment back on and resets the customer. If a refund bill was loaded, it also
                // restores the controls that BillRefund changed and leaves refund mode.
                MessagingCenter.Subscribe<string, string>("LORDALIA", "ClearSelectedItemsNew", (sender, arg) =>
                {
                    try
                    {
                        // mprp is the same model object as BindingContext, used below for the
                        // customer and list settings.
                        var mprp = (FlexiSalesMainNewModel)BindingContext;
                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Clear();
                        ((FlexiSalesMainNewModel)BindingContext).ItemsVoid.Clear();
                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                        ((FlexiSalesMainNewModel)BindingContext).PaymentButtonEnableDisable = true;
                        ((FlexiSalesMainNewModel)BindingContext).SelectedCustomer = new CustomerMasterLocal();
                        // Re-enables adding a customer and focuses the scan entry on the main
                        // thread. The other UI changes in this handler happen on the calling
                        // thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ((FlexiSalesMainNewModel)BindingContext).AddCustomerenabled = true;
                            scanEntry.Focus();
                        });
                        ((FlexiSalesMainNewModel)BindingContext).BillCancelNo = 0;
                        // Closes the side drawer so the cashier is back on the sale screen.
                        drawer.IsOpen = false;
                        // Refund mode is checked before the flag is cleared further down, so the
                        // UI restore runs exactly once for a loaded refund.
                        if (((FlexiSalesMainNewModel)BindingContext).BillRefundEnable)
                        {
                            lstNumbers.IsEnabled = true;
                            lstFulleItems.IsVisible = true;
                            // Because lstFulleItems was just made visible, this hides the number
                            // list, which BillRefund had shown.
                            lstNumbers.IsVisible = !lstFulleItems.IsVisible;
                            lblSearchIcon.IsEnabled = true;
                            EditKeyboardicon.IsEnabled = true;
                            ItemSearchImg.IsEnabled = true;
                            CustomerSelectionLabel.IsEnabled = true;
                            btnCancel.IsVisible = true;
                            btnPay.IsVisible = true;
                            radListViewCategory.IsVisible = true;
                            radListViewDepartment.IsVisible = true;
                            ((FlexiSalesMainNewModel)BindingContext).HideOrShowMainList(true);
                            ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleInVisble = true;
                            ((FlexiSalesMainNewModel)BindingContext).ItemCountAndDetailbtnVisibility = true;
                            ((FlexiSalesMainNewModel)BindingContext).BillRefundEnable = false;
                            ((FlexiSalesMainNewModel)BindingContext).BillCancelEnable = false;
                            // Also clears the static refund flag on FlexiLocalDBController, along
                            // with the model's BillRefundEnable and BillCancelEnable.
                            FlexiLocalDBController.BillRefundStatic = false;
                            btnCancel.IsVisible = false;
                            btnRefund.IsVisible = false;

                        }
                        else
                        {
                            // Passes true, where the BillCancel and BillRefund handlers pass
                            // false.
                            BillCancellationVisibleProperiets(true);
                            ((FlexiSalesMainNewModel)BindingContext).BillCancelEnable = false;
                        }
                        // The design type is read again from the tenant settings, not from the
                        // model. For "d2" the main item list is shown in place of the
                        // selected-items list.
                        if (FlexiLocalDBController.Instance.GetTenantAPIURLInfo().DesignType == "d2")
                        {
                            mprp.BoolMainListVisible = true;
                            mprp.BoolSelectedMainListVisible = false;
                        }
                        // SelectedCustomer was just replaced by a new CustomerMasterLocal, so this
                        // takes the white-icon branch unless that type's constructor fills
                        // MobileNo.
                        if (!string.IsNullOrEmpty(mprp.SelectedCustomer.MobileNo))
                        {
                            mprp.CustomerFontIconColor = "#3b578f";
                            mprp.CustMobileNo = mprp.SelectedCustomer.MobileNo;
                        }
                        else
                        {
                            mprp.CustomerFontIconColor = "#FFFFFF";
                            mprp.CustMobileNo = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at ClearSelectedItemsNew  MessagingCenter   With error :" + ex.Message, manager);

                    }
                });
                // A product picked in the item search (F4) is added as a typed code is; only the
                // newest sales page takes it, so one pick adds one line.
                MessagingCenter.Unsubscribe<string, SKUDetailsLocal>("LORDALIA", "SendPopSearchProduct");
                MessagingCenter.Subscribe<string, SKUDetailsLocal>("LORDALIA", "SendPopSearchProduct", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)BindingContext).SearchedText = arg.SkuCode;
                });
                // Puts the code scanned on iOS into ScannedText, the same model property the scan
                // entry uses.
                MessagingCenter.Subscribe<string, string>("LORDALIA", "ScannedItemFromIOS", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)BindingContext).ScannedText = arg.ToString();

                });
                // These handlers each copy the sent bool into the model property of the same name,
                // with no other checks.
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckQuantity", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckQuantity = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckVoid", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckVoid = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckBillCancel", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckBillCancel = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckBillRefund", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckBillRefund = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckCreditReceipt", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckCreditReceipt = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckBillReprint", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckBillReprint = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckResumeBill", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckResumeBill = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckHoldBill", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckHoldBill = arg;
                });
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckBillClearCart", (sender, arg) =>
                {
                    ((FlexiSalesMainNewModel)(BindingContext)).CheckBillClearCart = arg;
                });
                // Logs the page load before the bill resume, cancel and refund subscriptions are
                // added.
                AuditController.AuditLog("Lordalia Sale", "LORDALIA Sales page loaded ", null);
                // Resuming a held bill replaces the whole ItemsSelected collection with the one
                // sent, then recalculates the total and closes the drawer.
                MessagingCenter.Subscribe<string, ObservableCollection<CartItem>>("LORDALIA", "BillResume", (sender, arg) =>
                {
                    try
                    {
                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected = arg;
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).CalculateTotal();
                        // Closing the drawer returns the cashier to the cart after picking the
                        // held bill.
                        drawer.IsOpen = false;
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception at Lordalia Sales", "Exception at BillResume  MessagingCenter " + arg + "   With error :" + ex.Message, manager); ;
                    }
                });
                // Loads a bill for cancellation. The bill number arrives as a string, the bill's
                // lines fill the cart, the total is rebuilt from them and the bill's round-off,
                // and Pay is swapped for Cancel.
                MessagingCenter.Subscribe<string, string>("LORDALIA", "BillCancel", async (sender, arg) =>
                {
                    try
                    {
                        ((FlexiSalesMainNewModel)BindingContext).BillCancelNo = Convert.ToInt32(arg);
                        // The string argument is parsed into BillCancelNo first, so a non-numeric
                        // value throws before any bill is loaded.
                        FlexiSalesMainNewModel mprp = ((FlexiSalesMainNewModel)BindingContext);
                        // GenerateCancelledItems builds the cart lines for this bill, and they
                        // replace ItemsSelected as a new collection.
                        var billItems = await GenerateCancelledItems(arg);
                        mprp.ItemsSelected = billItems;
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).BillCancelEnable = true;
                        drawer.IsOpen = false;
                        // Passes false, which is also what the refund handler passes when it loads
                        // a bill.
                        BillCancellationVisibleProperiets(false);
                        // The total is the sum of each line's SelectedItemPrice plus the price of
                        // each sub-item that has a CmyType other than "###" and a group mode other
                        // than "bogo".
                        decimal Sum = 0;
                        for (int i = 0; i < ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Count; i++)
                        {
                            Sum += Convert.ToDecimal(((FlexiSalesMainNewModel)BindingContext).ItemsSelected[i].SelectedItemPrice);
                            var prm = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[i].SubItemList;
                            if (prm != null && prm.Count > 0)
                            {
                                foreach (var ks in prm)
                                {
                                    // This throws if CyoSUBItemGroupMode is null while CmyType is
                                    // set. The catch logs that.
                                    if (!String.IsNullOrWhiteSpace(ks.CmyType) && ks.CmyType != "###" && ks.CyoSUBItemGroupMode.ToLower() != "bogo")
                                    {
                                        // For example, a line of 100 with a CYO sub-item at 20 and
                                        // a "bogo" sub-item at 15 adds 120.
                                        Sum += ks.Price;
                                    }
                                }
                            }
                        }
                        // The bill header is found by the user's location, POS number and the
                        // cancel number. Its RoundOffAmount is added to the displayed total, so a
                        // sum of 120 with a round-off of -0.40 shows "119.60". A null
                        // RoundOffAmount throws at .Value.
                        var mpsmast = FlexiLocalDBController.Instance.GetBillMastWithBillNo(FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(FlexiLocalDBController.UserInfo.POSNo), ((FlexiSalesMainNewModel)BindingContext).BillCancelNo);
                        ((FlexiSalesMainNewModel)BindingContext).TotalSum = Sum;
                        ((FlexiSalesMainNewModel)BindingContext).SumString = (Sum + mpsmast.RoundOffAmount.Value).ToString("0.00");
                        // In cancel mode Pay is hidden and Cancel shown, and the selected-items
                        // list replaces the main item list.
                        btnPay.IsVisible = false;
                        btnCancel.IsVisible = true;
                        ((FlexiSalesMainNewModel)BindingContext).BoolMainListVisible = false;
                        ((FlexiSalesMainNewModel)BindingContext).BoolSelectedMainListVisible = true;
                        ((FlexiSalesMainNewModel)BindingContext).EraseItemprice_name();
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at BillCancel  MessagingCenter With error :" + ex.Message, manager);
                    }
                });
                // Loads a bill for refund. The handler enters refund mode, fills the cart with the
                // bill's items, copies the bill's totals and tax values into the model, and shows
                // the refund button. Later scans in this mode go through the refund-limited
                // handlers above.
                MessagingCenter.Subscribe<string, string>("LORDALIA", "BillRefund", async (sender, arg) =>
                {
                    try
                    {

                        // On devices other than Windows the number list replaces the full item
                        // list and the Cancel button gives way to Refund.
                        if (Device.OS != TargetPlatform.Windows)
                        {
                            #region Table Enable

                            lstNumbers.IsVisible = true;
                            lstFulleItems.IsVisible = false;
                            ((FlexiSalesMainNewModel)BindingContext).ItemCountAndDetailbtnVisibility = false;
                            #endregion

                            btnCancel.IsVisible = false;
                            btnRefund.IsVisible = true;
                            btnRefund.IsVisible = true;
                        }
                        // Refund mode is switched on and the cart emptied before the bill is read,
                        // so later messages see the refund state even while the bill loads.
                        decimal Sum = 0;
                        ((FlexiSalesMainNewModel)BindingContext).BillRefundEnable = true;
                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected = new ObservableCollection<CartItem>();
                        ((FlexiSalesMainNewModel)BindingContext).BillRefundBillNo = arg;
                        // BillRefundBillNo is the string just stored, parsed again to find the
                        // bill header for this location and POS.
                        var mpsmast = FlexiLocalDBController.Instance.GetBillMastWithBillNo(FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(FlexiLocalDBController.UserInfo.POSNo), Convert.ToInt32(((FlexiSalesMainNewModel)BindingContext).BillRefundBillNo));
                        ((FlexiSalesMainNewModel)BindingContext).SelectedCustomer = FlexiLocalDBController.Instance.GellAllCustomerListObserveCollection().Where(a => a.CustCode == mpsmast.CusCode).FirstOrDefault();
                        ((FlexiSalesMainNewModel)BindingContext).SelectedBillNo = mpsmast.Counter + Convert.ToString(mpsmast.BillPrefix) + Convert.ToString(mpsmast.BillNo);
                        ((FlexiSalesMainNewModel)BindingContext).BoolItemAvailbleVisble = true;
                        ((FlexiSalesMainNewModel)BindingContext).BillCancelEnable = true;
                        BillCancellationVisibleProperiets(false);
                        // The bill's items are loaded asynchronously and replace the empty cart
                        // set above.
                        var billItems = await FlexiLocalDBController.Instance.GetBillItemsFoRefund(Convert.ToInt32(arg));
                        ((FlexiSalesMainNewModel)BindingContext).ItemsSelected = billItems;
                        drawer.IsOpen = false;
                        // Same total rule as for cancellation: line prices plus priced sub-items
                        // that are neither "###" nor "bogo".
                        for (int i = 0; i < ((FlexiSalesMainNewModel)BindingContext).ItemsSelected.Count; i++)
                        {
                            Sum += Convert.ToDecimal(((FlexiSalesMainNewModel)BindingContext).ItemsSelected[i].SelectedItemPrice);
                            var prm = ((FlexiSalesMainNewModel)BindingContext).ItemsSelected[i].SubItemList;
                            if (prm != null && prm.Count > 0)
                            {
                                foreach (var ks in prm)
                                {
                                    if (!String.IsNullOrWhiteSpace(ks.CmyType) && ks.CmyType != "###" && ks.CyoSUBItemGroupMode.ToLower() != "bogo")
                                    {
                                        Sum += ks.Price;
                                    }
                                }
                            }
                        }
                        ((FlexiSalesMainNewModel)BindingContext).TotalSum = Sum;
                        ((FlexiSalesMainNewModel)BindingContext).SumString = (Sum + mpsmast.RoundOffAmount.Value).ToString("0.00");
                        ((FlexiSalesMainNewModel)BindingContext).RefundRoundOffAmount = mpsmast.RoundOffAmount.Value.ToString("0.00");
                        ((FlexiSalesMainNewModel)BindingContext).RefundTaxAmount = mpsmast.TaxAmount.ToString("0.00");
                        ((FlexiSalesMainNewModel)BindingContext).RefundTransFromTaxValue = mpsmast.TransFromTax.ToString();
                        ((FlexiSalesMainNewModel)BindingContext).RefundMRPTaxValue = mpsmast.MRPTax.ToString();
                        ((FlexiSalesMainNewModel)BindingContext).RefundNoRateTaxValue = mpsmast.NoRateTax.ToString();
                        ((FlexiSalesMainNewModel)BindingContext).RefundTaxValue = mpsmast.TaxValue.ToString();
                        ((FlexiSalesMainNewModel)BindingContext).RefundInvDiscValue = mpsmast.InvLvlDiscAmountPrecentage.ToString();
                        // Pay is hidden in refund mode on every platform, while the Refund button
                        // is shown at the end.
                        btnPay.IsVisible = false;
                        ((FlexiSalesMainNewModel)BindingContext).BoolMainListVisible = false;
                        ((FlexiSalesMainNewModel)BindingContext).BoolSelectedMainListVisible = true;
                        ((FlexiSalesMainNewModel)BindingContext).EraseItemprice_name();
                        btnRefund.IsVisible = true;
                        btnRefund.IsVisible = true;
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Exception Lordalia Sales", "Exception at BillRefund  MessagingCenter With error :" + ex.Message, manager);
                    }
                });
            }
            catch (Exception e)
            {
                // Load failures are logged with a null manager and also shown to the cashier in a
                // popup.
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at loading flexi sale page due to " + e.Message + " ", null);
                pv.PopupAlertMethod("alert", "Exception at loading" + e.Message, "Return");
            }
        }
    }
}
