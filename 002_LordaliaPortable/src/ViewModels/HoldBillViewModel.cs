/*
 * Saves the current cart as a named held bill and then empties the cart. The constructor receives
 * the cart lines and builds SaveHoldBillCommand, which checks the name and copies each CartItem
 * into a HoldResumeMainLocal row. Each sub-item that has a sub SKU code becomes a
 * HoldResumeSubLocal row, and every row carries the hold name and one shared eight-character id.
 * Both lists are inserted in one call, after which the crash snapshot is deleted, the sales screen
 * is messaged to clear its cart and the popup closes. ButtonEnDB and RunSpinnerED are always set
 * as opposites.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Holds the cart under a name: its lines become HoldResumeMainLocal rows and their sub-items
    /// HoldResumeSubLocal rows sharing one Guid, and the cart is cleared.
    /// </summary>
    public class HoldBillViewModel : ViewModelBase
    {
        /// <summary>
        /// Hold name from the user; it tags every main and sub row saved by this command.
        /// </summary>
        string holdType;
        bool runSpinnerED;
        bool buttonEnDB;
        /// <summary>
        /// Used only to show the alert when the hold name is blank.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();

        public string HoldType { get { return holdType; } set { holdType = value; OnPropertyChanged("HoldType"); } }
        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public bool ButtonEnDB { get { return buttonEnDB; } set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); } }
        public Command SaveHoldBillCommand { get; set; }

        public HoldBillViewModel(ObservableCollection<CartItem> lstBillItems)
        {
            // The button starts enabled, and RunSpinnerED stays false until a save begins.
            ButtonEnDB = true;
            SaveHoldBillCommand = new Command(async () =>
            {
                try
                {
                    // A blank or whitespace-only name returns before any state changes, so nothing
                    // is written and the button stays enabled.
                    if (string.IsNullOrWhiteSpace(HoldType))
                    {
                        pv.PopupAlertMethod("Required", "Please enter hold bill name", "Return");
                        return;
                    }
                    // The button goes off and the spinner on for the rest of the save, and both
                    // are restored at the end whether the save succeeded or failed.
                    ButtonEnDB = false;
                    RunSpinnerED = !ButtonEnDB;
                    AuditController.AuditLog("Hold Bill", "Holding bill " + HoldType + " with " + lstBillItems.Count + " items");
                    // A Guid string starts with eight hex digits before its first dash, so this
                    // keeps a value such as "3f2a9c1d". The same value goes on all main and sub
                    // rows of this hold, which links them together.
                    string guid = Guid.NewGuid().ToString().Substring(0, 8);
                    List<HoldResumeMainLocal> lstMain = new List<HoldResumeMainLocal>();
                    List<HoldResumeSubLocal> lstSub = new List<HoldResumeSubLocal>();
                    // Each cart line gives exactly one main row. An empty cart gives empty lists
                    // but still reaches the insert, the crash delete and the cart clear.
                    foreach (var item in lstBillItems)
                    {
                        // Fields are copied from the line as they are, and the user ID, the
                        // current time and IsActive true are added.
                        lstMain.Add(new HoldResumeMainLocal
                        {
                            HoldType = HoldType, Guid = guid, header = item.Header, isDone = item.IsDone, expanderVisible = item.ExpanderVisible,
                            promoPriceVisible = item.PromoPriceVisible, isCombi = item.IsCombiModifierCYO, selectedItemPrice = item.SelectedItemPrice,
                            promoPrice = item.PromoPrice, itemPrice = item.ItemPrice, itemCount = item.ItemCount, MRP = item.MRP, qOH = item.QOH,
                            imageName = item.ImageName, shortTitle = item.ShortTitle, shortDesc = item.ShortDesc, longTitle = item.LongTitle,
                            longDesc = item.LongDesc, itemSelectColor = item.ItemSelectColor, skuCode = item.SkuCode, promoItemColor = item.PromoItemColor,
                            itemFontColor = item.ItemFontColor, promoItemColorTest = item.PromoItemColorTest, itemType = item.ItemType,
                            itemPromoType = item.ItemPromoType, itemPromoDiscValueBogo = item.ItemPromoDiscValueBogo, arrowFontIcon = item.ArrowFontIcon,
                            deleteFontIcon = item.DeleteFontIcon, removeEnableDisable = item.RemoveEnableDisable, cmyType = item.CmyType,
                            lineNo = item.LineNo, subLineNo = item.SubLineNo, promoCode = item.PromoCode, promoCondition = item.PromoCondition,
                            UserID = FlexiLocalDBController.UserInfo.UserId, Datetime = DateTime.Now, MultiPriceId = item.MultiPriceId, IsActive = true,
                            BatchFlag = item.BatchFlag, BatchNo = item.BatchNo, EanCode = item.EanCode
                        });
                        // A line with a null sub list produces only its main row.
                        if (item.SubItemList != null)
                        {
                            foreach (var sub in item.SubItemList)
                            {
                                // Sub-items without a sub SKU code are not stored, as in StoreHoldType.
                                if (string.IsNullOrWhiteSpace(sub.SubSKUCode))
                                    continue;
                                // mainSKUCode is taken from the sub-item itself, not from the
                                // parent line's skuCode.
                                lstSub.Add(new HoldResumeSubLocal
                                {
                                    HoldType = HoldType, Guid = guid, mainSKUCode = sub.MainSKUCode, subSKUCode = sub.SubSKUCode, title = sub.Title,
                                    groupName = sub.GroupName, imagePath = sub.ImagePath, selected = sub.Selected, cyoSUBItemGroupMode = sub.CyoSUBItemGroupMode,
                                    forcedOrOptionalItemColor = sub.ForcedOrOptionalItemColor, forcedOrOptionalTextColor = sub.ForcedOrOptionalTextColor,
                                    price = sub.Price, actPrice = sub.ActPrice, priceEnableDisable = sub.PriceEnableDisable, qtyEnableDisable = sub.QtyEnableDisable,
                                    qty = sub.Qty, cyoGroupInactive = sub.CyoGroupInactive, uOC = sub.UOC, convFactor = sub.ConvFactor, openRate = sub.OpenRate,
                                    cMYSelectFont = sub.CMYSelectFont, groupCode = sub.GroupCode, EanCode = sub.EanCode
                                });
                            }
                        }
                    }
                    // If this insert or any later step throws, the remaining steps are skipped, so
                    // the cart is not cleared and the popup stays open.
                    FlexiLocalDBController.Instance.InsertHoldResumeLocal(lstMain, lstSub);
                    // As at clear cart: the crash snapshot goes, then the sales screen empties the cart.
                    FlexiLocalDBController.Instance.DeleteCrashed("crash");
                    // The subscriber must listen with a string sender type and the
                    // "ClearSelectedItemsNew" key for the cart to clear.
                    MessagingCenter.Send<string, string>("LORDALIA", "ClearSelectedItemsNew", "Clear");
                    // The popup closes only after the rows are stored and the clear message has
                    // been sent.
                    await PopupNavigation.Instance.PopAsync();
                }
                catch (Exception ex)
                {
                    // Failures are only logged; the user sees no alert.
                    AuditController.AuditLog("Hold Bill", "Exception at SaveHoldBillCommand with error Msg : " + ex.Message);
                }
                // Runs after success or after a caught exception and turns the button back on.
                ButtonEnDB = true;
                RunSpinnerED = !ButtonEnDB;
            });
        }
    }
}
