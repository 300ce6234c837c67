/*
 * Holds the bindable cart state of a sales screen and the operations that change the selected cart
 * lines. Selection, colour and delete actions work on ItemsSelected, often by removing a line and
 * inserting it back at the same index, and most then run CalculateTotal. CalculateTotal rebuilds
 * the total, line numbers, counts, bottom-of-screen details and refund button state, and ends by
 * writing the whole cart as a "crash" snapshot through StoreHoldType. InsertHold and
 * StoreHoldTypeSingle store a single line in the same snapshot tables, and
 * GenerateHoldResumeSubLocal copies each add-on into its storage form. Many methods catch
 * exceptions and discard them, so a failure leaves the cart as it was when the error happened.
 */
using Newtonsoft.Json;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
	public partial class FlexiSalesMainNewModel : BindableBase
    {
        /// <summary>
        /// This setter and the ones below raise a change notification only when the new value
        /// differs from the stored one, so assigning an equal value causes no UI refresh.
        /// </summary>
        public string SideArrowImage
        {
            get { return sideArrowImage; }
            set
            {
                if (sideArrowImage != value)
                {
                    sideArrowImage = value;
                    OnPropertyChanged(nameof(SideArrowImage));
                }
            }
        }

        public string UserNameWithPosNo
        {
            get { return userNameWithPosNo; }
            set
            {
                if (userNameWithPosNo != value)
                {
                    userNameWithPosNo = value;
                    OnPropertyChanged(nameof(UserNameWithPosNo));
                }
            }
        }

        public string BarcodeImage
        {
            get { return barcodeImage; }
            set
            {
                if (barcodeImage != value)
                {
                    barcodeImage = value;
                    OnPropertyChanged(nameof(BarcodeImage));
                }
            }
        }

        public string PurpleImage
        {
            get { return purpleImage; }
            set
            {
                if (purpleImage != value)
                {
                    purpleImage = value;
                    OnPropertyChanged(nameof(PurpleImage));
                }
            }
        }

        public string ItemName
        {
            get { return itemName; }
            set
            {
                if (itemName != value)
                {
                    itemName = value;
                    OnPropertyChanged(nameof(ItemName));
                }
            }
        }

        public int CartCount
        {
            get { return cartCount; }
            set
            {
                if (cartCount != value)
                {
                    cartCount = value;
                    OnPropertyChanged(nameof(CartCount));
                }
            }
        }

        /// <summary>
        /// CalculateTotal sets this only when the device is not a phone. It has the form "total
        /// quantity/line count", so quantities 1.5 and 1 on two lines give "2.500/2".
        /// </summary>
        public string CartCountString
        {
            get { return cartCountString; }
            set
            {
                if (cartCountString != value)
                {
                    cartCountString = value;
                    OnPropertyChanged(nameof(CartCountString));
                }
            }
        }

        /// <summary>
        /// CalculateTotal fills this with the sum of ItemCount over all cart lines. It is decimal
        /// because quantities can be fractional.
        /// </summary>
        public decimal AllQtyCount
        {
            get { return allQtyCount; }
            set
            {
                if (allQtyCount != value)
                {
                    allQtyCount = value;
                    OnPropertyChanged(nameof(AllQtyCount));
                }
            }
        }

        /// <summary>
        /// Like the other setters, this raises a notification only when the flag actually changes.
        /// </summary>
        public bool IsEnableQtyOverrideText
        {
            get { return isEnableQtyOverrideText; }
            set
            {
                if (isEnableQtyOverrideText != value)
                {
                    isEnableQtyOverrideText = value;
                    OnPropertyChanged(nameof(IsEnableQtyOverrideText));
                }
            }
        }

        /// <summary>
        /// The method is async void but contains no await, so it runs to the end before returning.
        /// It logs the removed line as JSON, moves it from ItemsSelected to ItemsVoid and
        /// recalculates the cart.
        /// </summary>
        public async void OnDelete(CartItem item)
        {
            try
            {
                Controller.AuditController.AuditLog("Lordalia Sale", "Remove item " + JsonConvert.SerializeObject(item));
                var localitem = ItemsSelected.Where(a => a.SkuCode.ToLower() == item.SkuCode.ToLower()).FirstOrDefault();
                var index = ItemsSelected.IndexOf(localitem);
                // The line is removed by the reference that was passed in, not by the SkuCode
                // match found above.
                ItemsSelected.Remove(item);
                ItemsVoid.Add(item);
                // When the last line goes, the void list is emptied as well. With design "d2" the
                // view then switches from the selected-items list back to the main list.
                if (ItemsSelected.Count() == 0)
                {
                    ItemsVoid.Clear();
                    if (DesignType == "d2")
                    {
                        Controller.AuditController.AuditLog("Lordalia Sale", JsonConvert.SerializeObject(item)+" is Last item to remove from Cart now moving to skuItems Page ");

                        BoolSelectedMainListVisible = false;
                        BoolMainListVisible = true;
                    }
                }
                // This also runs when the cart is now empty, so the totals reset and the crash
                // snapshot is rewritten with no lines.
                CalculateTotal();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Marks the given line as the only done line. Every line with a different SkuCode is set
        /// not done, greyed and reinserted. Lines that share the chosen SkuCode are left alone. The
        /// chosen line goes through UpdateCartItem, which recalculates the cart.
        /// </summary>
        public void ChangeOtherItemsColor(CartItem lstItem)
        {
            try
            {

                foreach (var listitem in ItemsSelected.Where(a => a.SkuCode != lstItem.SkuCode).ToList())
                {
                    listitem.IsDone = false;
                    listitem.ItemSelectColor = "#D3D3D3";
                    UpdateCartItemColor(listitem);
                }
                lstItem.IsDone = true;
                UpdateCartItem(lstItem);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Same steps as ChangeOtherItemsColor but with no try block, so an exception reaches the
        /// caller.
        /// </summary>
        public void PromoItemsColor(CartItem lstItem)
        {
            foreach (var listitem in ItemsSelected.Where(a => a.SkuCode != lstItem.SkuCode).ToList())
            {
                listitem.IsDone = false;
                listitem.ItemSelectColor = "#D3D3D3";
                UpdateCartItemColor(listitem);
            }
            lstItem.IsDone = true;
            UpdateCartItem(lstItem);
        }
        public void HideOrShowMainList(bool boolMainList)
        {

            try
            {

                BoolMainListVisible = boolMainList;
                // The number buttons are visible exactly when the main list is hidden.
                BoolNumberButtonVisible = !BoolMainListVisible;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Greys every other line except the "Total" header row. Each of those lines goes through
        /// UpdateCartItem, and each of those calls runs CalculateTotal and a snapshot write, so n
        /// other lines cause n+1 recalculations.
        /// </summary>
        public void HideOrShowItem(CartItem lstItem, bool boolFromCart)
        {
            try
            {


                foreach (var listitem in ItemsSelected.Where(a => (a.SkuCode != lstItem.SkuCode) && a.Header != "Total").ToList())
                {
                    listitem.ItemSelectColor = "#D3D3D3";
                    listitem.IsDone = false;
                    UpdateCartItem(listitem);
                }
                // SearchCommad is replaced with a command that does nothing.
                SearchCommad = new Command(() =>
               {
               });
                // A second tap on the same line toggles IsDone. A tap on a different line always
                // sets it done. Either way the line turns green, and _oldItem remembers it for the
                // next tap.
                if (_oldItem == lstItem)
                {
                    lstItem.IsDone = !lstItem.IsDone;
                    lstItem.ItemSelectColor = "#8abb2b";
                    UpdateCartItem(lstItem);
                }
                else
                {
                    lstItem.IsDone = true;
                    lstItem.ItemSelectColor = "#8abb2b";
                    UpdateCartItem(lstItem);
                }
                _oldItem = lstItem;

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Removing the line and inserting it again at its old index makes the ObservableCollection
        /// raise remove and add events, so bound views redraw the line with its new colour.
        /// </summary>
        public void UpdateCartItemColor(CartItem lstItem)
        {
            try
            {
                var index = ItemsSelected.IndexOf(lstItem);


                ItemsSelected.Remove(lstItem);

                // A line that is not in the list gets index -1. That is clamped to 0, so the line
                // is inserted at the top.
                index = index < 0 ? 0 : index;

                ItemsSelected.Insert(index, lstItem);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Reinserts the line at its position to refresh the view, updates its price where needed,
        /// may switch back to the main list, records the line for the bottom display and
        /// recalculates the cart.
        /// </summary>
        private void UpdateCartItem(CartItem lstItem)
        {
            try
            {
                var index = ItemsSelected.IndexOf(lstItem);


                ItemsSelected.Remove(lstItem);

                // For removable lines, the line price is recomputed as count times unit price, for
                // example 3 × "2.50" gives 7.50. The value passes through a string before it is
                // stored as decimal.
                if (lstItem.RemoveEnableDisable)
                {
                    string selectedPrice = (lstItem.ItemCount * Convert.ToDecimal(lstItem.ItemPrice)).ToString();
                    lstItem.SelectedItemPrice = Convert.ToDecimal(selectedPrice);
                }

                index = index < 0 ? 0 : index;

                ItemsSelected.Insert(index, lstItem);
                // A line that is not done sends the view back to the main list and hides the
                // number buttons.
                if (!lstItem.IsDone)
                {
                    BoolMainListVisible = true;
                    BoolNumberButtonVisible = false;
                }
                // staticCartItem is the line whose name, price and quantity CalculateTotal shows
                // at the bottom of the screen.
                staticCartItem = lstItem;
                CalculateTotal();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Adds up the line prices and the add-on prices that count toward the total, then updates
        /// the counts and display fields. It finishes by saving the cart snapshot.
        /// </summary>
        public void CalculateTotal()
        {
            TotalSum = Decimal.Zero;
            try
            {
                for (var i = 0; i < ItemsSelected.Count; i++)
                {
                    // Lines are numbered from 0 by their current position, so a reorder or delete
                    // renumbers them, and the snapshot stores these numbers.
                    ItemsSelected[i].LineNo = i;
                    TotalSum += Convert.ToDecimal(ItemsSelected[i].SelectedItemPrice);

                    var dataSub = ItemsSelected[i].SubItemList;
                    if (dataSub != null && dataSub.Count > 0)
                    {
                        foreach (var subItem in dataSub)
                        {
                            // An add-on price counts only if its type is not blank, not "###" and
                            // not "combi" (in any case), and its group mode is not "bogo". For
                            // example, a line at 5.00 with a counted add-on at 1.00 and a "combi"
                            // add-on at 2.00 adds 6.00.
                            if (!string.IsNullOrWhiteSpace(subItem.CmyType) && subItem.CmyType != "###" && subItem.CmyType.ToLower() != "combi" && (subItem.CyoSUBItemGroupMode.ToLower() != "bogo"))
                            {
                                TotalSum += subItem.Price;
                            }
                        }
                    }
                }
                // The total is shown with two decimals, so 6 becomes "6.00".
                SumString = TotalSum.ToString("0.00");
                if (ItemsSelected.Count > 0)
                {
                    BoolItemAvailbleVisble = true;
                }
                else
                {
                    BoolItemAvailbleVisble = false;
                }
                // This is always the inverse of the items-available flag.
                BoolItemAvailbleInVisble = (!BoolItemAvailbleVisble);

                if (itemsSelected.Count > 0)
                {
                    try
                    {

                       
                        CartCount = itemsSelected.Count;
                        AllQtyCount = ItemsSelected.Sum(a => a.ItemCount);
                        if (Device.Idiom != TargetIdiom.Phone)
                        {
                            CartCountString = AllQtyCount.ToString("0.000") + "/" + CartCount.ToString();
                        }
                        // The bottom display shows the line that UpdateCartItem touched last, not
                        // necessarily the last line in the cart.
                        if (staticCartItem != null)
                        {
                            DisplayItemPriceAtBottom = "Price : " + staticCartItem.ItemPrice;
                            DisplayItemIndividualQty = "Qty : " + staticCartItem.ItemCount.ToString("0.000");
                            DisplayItemNameAtBottom = staticCartItem.LongDesc;
                        }
                        BottomItemPriceCurrencyTypeVisisbility = true;
                    }
                    catch (Exception)
                    {
                        // This inner catch keeps a display error from skipping the refund-button
                        // update and the snapshot save that follow.
                        AuditController.AuditLog("Lordalia Sale", "Exception with CalculateTotal Method with skuname" + staticCartItem.LongDesc + "and qty" +
                            staticCartItem.ItemCount.ToString("0.000") + " with Price " + staticCartItem.ItemPrice+"& device "+FlexiLocalDBController.UserInfo.POSNo);
                    }
                }
                else
                {
                    CartCount = 0;
                    if (Device.Idiom != TargetIdiom.Phone)
                    {
                        CartCountString = "0/0";
                    }
                    // An empty cart clears the bottom display and sets the counts to zero.
                    EraseItemprice_name();
                }

                // The refund button is enabled only when refunds are allowed and the cart has at
                // least one line.
                if (billRefundEnable == true && ItemsSelected.Count() > 0)
                {
                    RefundButtonEnableDisable = true;
                }
                else
                {
                    RefundButtonEnableDisable = false;
                }
                // The open cart is kept as the "crash" snapshot, which the sales screen resumes if
                // the app stopped mid-sale.
                StoreHoldType(ItemsSelected);

            }
            catch (Exception ex)
            {
                // Any other failure is logged with the details of staticCartItem, and no snapshot
                // is saved.
                AuditController.AuditLog("Lordalia Sale", "Exception with CalculateTotal Method with skuname" + staticCartItem.LongDesc + "and qty" +
                            staticCartItem.ItemCount.ToString("0.000") + " with Price " + staticCartItem.ItemPrice + "& device " + FlexiLocalDBController.UserInfo.POSNo);
            }

        }

        /// <summary>
        /// Saves one line as a crash record. Batch items are looked up by SkuCode, MultiPriceId and
        /// BatchNo, and other items by SkuCode and MultiPriceId. A record found under that key is
        /// deleted first, so the line is stored once. Both branches end in InsertHold.
        /// </summary>
        public void StoreHoldTypeSingle(CartItem lstBillItem)
        {
            try
            {
                if (lstBillItem.BatchFlag)
                {
                    var data = FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalCrashMultiPriceBatch("crash", lstBillItem.SkuCode,lstBillItem.MultiPriceId,lstBillItem.BatchNo);
                    if (data == null)
                    {
                        InsertHold(lstBillItem);
                    }
                    else
                    {

                        FlexiLocalDBController.Instance.DeleteCrashedSingle("crash", lstBillItem.SkuCode, lstBillItem.MultiPriceId, lstBillItem.BatchNo);
                        InsertHold(lstBillItem);
                    }
                }
                else
                {
                    var data = FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalCrashMultiPrice("crash", lstBillItem.SkuCode,lstBillItem.MultiPriceId);
                    if (data == null)
                    {
                        InsertHold(lstBillItem);
                    }
                    else
                    {

                        FlexiLocalDBController.Instance.DeleteCrashedSingleMP("crash", lstBillItem.SkuCode, lstBillItem.MultiPriceId);
                        InsertHold(lstBillItem);
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Stores a crash snapshot of one cart line as a main record plus its add-on records.
        /// </summary>
        public void InsertHold(CartItem lstBillItem)
        {
            try
            {
                    var item = lstBillItem;
                    List<HoldResumeMainLocal> holdResumeMainLocals = new List<HoldResumeMainLocal>();
                    List<HoldResumeSubLocal> holdResumeSubLocals = new List<HoldResumeSubLocal>();
                    // The link value is the first eight hex characters of a new GUID. Each
                    // InsertHold call makes its own value, so a single saved line is not grouped
                    // with the whole-cart snapshot.
                    string guid = Guid.NewGuid().ToString().Substring(0, 8);
                    string holdType = "crash";
                    var newItem = new HoldResumeMainLocal();
                    newItem.HoldType = holdType;
                    newItem.Guid = guid;
                    newItem.header = item.Header;
                    newItem.isDone = item.IsDone;
                    newItem.expanderVisible = item.ExpanderVisible;
                    newItem.promoPriceVisible = item.PromoPriceVisible;
                    newItem.isCombi = item.IsCombiModifierCYO;
                    newItem.selectedItemPrice = item.SelectedItemPrice;
                    newItem.promoPrice = item.PromoPrice;
                    newItem.itemPrice = item.ItemPrice;
                    newItem.itemCount = item.ItemCount;
                    newItem.qOH = item.QOH;
                    newItem.imageName = item.ImageName;
                    newItem.shortTitle = item.ShortTitle;
                    newItem.shortDesc = item.ShortDesc;
                    newItem.longTitle = item.LongTitle;
                    newItem.longDesc = item.LongDesc;
                    newItem.itemSelectColor = item.ItemSelectColor;
                    newItem.skuCode = item.SkuCode;
                    newItem.promoItemColor = item.PromoItemColor;
                    newItem.itemFontColor = item.ItemFontColor;
                    newItem.promoItemColorTest = item.PromoItemColorTest;
                    newItem.itemType = item.ItemType;
                    newItem.itemPromoType = item.ItemPromoType;
                    newItem.itemPromoDiscValueBogo = item.ItemPromoDiscValueBogo;
                    newItem.arrowFontIcon = item.ArrowFontIcon;
                    newItem.deleteFontIcon = item.DeleteFontIcon;
                    newItem.removeEnableDisable = item.RemoveEnableDisable;
                    newItem.cmyType = item.CmyType;
                    newItem.lineNo = item.LineNo;
                    newItem.subLineNo = item.SubLineNo;
                    newItem.promoCode = item.PromoCode;
                    newItem.promoCondition = item.PromoCondition;
                    // The record is tagged with the current user and the local time of saving.
                    newItem.UserID = FlexiLocalDBController.UserInfo.UserId;
                    newItem.Datetime = DateTime.Now;
                    newItem.MultiPriceId = item.MultiPriceId;
                    newItem.IsActive = true;
                    newItem.BatchFlag = item.BatchFlag;
                    newItem.BatchNo = item.BatchNo;
                    newItem.EanCode = item.EanCode;
                    holdResumeMainLocals.Add(newItem);

                    if (item.SubItemList != null && item.SubItemList.Count > 0)
                    {
                        foreach (var subItem in item.SubItemList)
                        {
                            var storageItem = GenerateHoldResumeSubLocal(subItem);
                            // Add-ons with a blank sub SKU code are not stored. This also drops
                            // those whose copy failed in GenerateHoldResumeSubLocal.
                            if (!string.IsNullOrWhiteSpace(storageItem.subSKUCode))
                            {
                                storageItem.Guid = guid;
                                storageItem.HoldType = holdType;
                                holdResumeSubLocals.Add(storageItem);
                            }
                        }
                    }
                    // The main record and its add-on records are passed together and share the
                    // link value and hold type.
                    FlexiLocalDBController.Instance.InsertHoldResumeLocal(holdResumeMainLocals, holdResumeSubLocals);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Stores snapshot records for the whole cart. Every line shares one link value, so the
        /// cart is grouped as a single crash hold.
        /// </summary>
        public void StoreHoldType(ObservableCollection<CartItem> lstBillItems)
        {
            try
            {
                List<HoldResumeMainLocal> holdResumeMainLocals = new List<HoldResumeMainLocal>();
                List<HoldResumeSubLocal> holdResumeSubLocals = new List<HoldResumeSubLocal>();
                // One link value is made for the whole cart, and every main and add-on record
                // below carries it.
                string guid = Guid.NewGuid().ToString().Substring(0, 8);
                string holdType = "crash";
                // With an empty cart the loop adds nothing to either list.
                foreach (var item in lstBillItems)
                {
                    var newItem = new HoldResumeMainLocal();
                    newItem.HoldType = holdType;
                    newItem.Guid = guid;
                    newItem.header = item.Header;
                    newItem.isDone = item.IsDone;
                    newItem.expanderVisible = item.ExpanderVisible;
                    newItem.promoPriceVisible = item.PromoPriceVisible;
                    newItem.isCombi = item.IsCombiModifierCYO;
                    newItem.selectedItemPrice = item.SelectedItemPrice;
                    newItem.promoPrice = item.PromoPrice;
                    newItem.itemPrice = item.ItemPrice;
                    newItem.itemCount = item.ItemCount;
                    newItem.qOH = item.QOH;
                    newItem.imageName = item.ImageName;
                    newItem.shortTitle = item.ShortTitle;
                    newItem.shortDesc = item.ShortDesc;
                    newItem.longTitle = item.LongTitle;
                    newItem.longDesc = item.LongDesc;
                    newItem.itemSelectColor = item.ItemSelectColor;
                    newItem.skuCode = item.SkuCode;
                    newItem.promoItemColor = item.PromoItemColor;
                    newItem.itemFontColor = item.ItemFontColor;
                    newItem.promoItemColorTest = item.PromoItemColorTest;
                    newItem.itemType = item.ItemType;
                    newItem.itemPromoType = item.ItemPromoType;
                    newItem.itemPromoDiscValueBogo = item.ItemPromoDiscValueBogo;
                    newItem.arrowFontIcon = item.ArrowFontIcon;
                    newItem.deleteFontIcon = item.DeleteFontIcon;
                    newItem.removeEnableDisable = item.RemoveEnableDisable;
                    newItem.cmyType = item.CmyType;
                    newItem.lineNo = item.LineNo;
                    newItem.subLineNo = item.SubLineNo;
                    newItem.promoCode = item.PromoCode;
                    newItem.promoCondition = item.PromoCondition;
                    newItem.UserID = FlexiLocalDBController.UserInfo.UserId;
                    newItem.Datetime = DateTime.Now;
                    newItem.MultiPriceId = item.MultiPriceId;
                    newItem.IsActive = true;
                    newItem.BatchFlag = item.BatchFlag;
                    newItem.BatchNo = item.BatchNo;
                    newItem.EanCode = item.EanCode;
                    holdResumeMainLocals.Add(newItem);

                    if (item.SubItemList != null && item.SubItemList.Count > 0)
                    {
                        foreach (var subItem in item.SubItemList)
                        {
                            var storageItem = GenerateHoldResumeSubLocal(subItem);
                            if (!string.IsNullOrWhiteSpace(storageItem.subSKUCode))
                            {
                                storageItem.Guid = guid;
                                storageItem.HoldType = holdType;
                                holdResumeSubLocals.Add(storageItem);
                            }
                        }
                    }

                }
                // The new snapshot replaces the previous one.
                FlexiLocalDBController.Instance.DeleteCrashed(holdType);
                // The delete above is given the same hold type "crash" that InsertHold uses.
                FlexiLocalDBController.Instance.InsertHoldResumeLocal(holdResumeMainLocals, holdResumeSubLocals);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Copies an add-on field by field into its storage form. If the copy throws, the error is
        /// logged and the partly filled object is returned. Callers skip it when its sub SKU code
        /// is blank.
        /// </summary>
        public HoldResumeSubLocal GenerateHoldResumeSubLocal(CMYSUBItemDisplay objSubItem)
        {

            HoldResumeSubLocal objStorage = new HoldResumeSubLocal();
            try
            {
                objStorage.mainSKUCode = objSubItem.MainSKUCode;
                objStorage.subSKUCode = objSubItem.SubSKUCode;
                objStorage.title = objSubItem.Title;
                objStorage.groupName = objSubItem.GroupName;
                objStorage.imagePath = objSubItem.ImagePath;
                objStorage.selected = objSubItem.Selected;
                objStorage.cyoSUBItemGroupMode = objSubItem.CyoSUBItemGroupMode;
                objStorage.forcedOrOptionalItemColor = objSubItem.ForcedOrOptionalItemColor;
                objStorage.forcedOrOptionalTextColor = objSubItem.ForcedOrOptionalTextColor;
                objStorage.price = objSubItem.Price;
                objStorage.actPrice = objSubItem.ActPrice;
                objStorage.priceEnableDisable = objSubItem.PriceEnableDisable;
                objStorage.qtyEnableDisable = objSubItem.QtyEnableDisable;
                objStorage.qty = objSubItem.Qty;
                objStorage.cyoGroupInactive = objSubItem.CyoGroupInactive;
                objStorage.uOC = objSubItem.UOC;
                objStorage.convFactor = objSubItem.ConvFactor;
                objStorage.openRate = objSubItem.OpenRate;
                objStorage.cMYSelectFont = objSubItem.CMYSelectFont;
                objStorage.groupCode = objSubItem.GroupCode;
                objStorage.EanCode = objSubItem.EanCode;

                return objStorage;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception", "Exception at Hold,Due to " + ex.Message);
                return objStorage;

            }
        }

        /// <summary>
        /// Only flips the flag. It does not reinsert the line or recalculate the cart, unlike the
        /// selection methods above.
        /// </summary>
        public void OnDone(CartItem item)
        {
            item.IsDone = !item.IsDone;
        }

        /// <summary>
        /// Builds the resource name by adding the helpers namespace in front of the file name, so
        /// "a.json" becomes "Lordalia.Portable.Helpers.a.json". If no embedded resource has that
        /// name, GetManifestResourceStream returns null.
        /// </summary>
        private Stream GetStreamFromFile(string filename)
        {
            var assembly = typeof(App).GetTypeInfo().Assembly;
            var stream = assembly.GetManifestResourceStream("Lordalia.Portable.Helpers." + filename);
            return stream;
        }
    }
}
