/*
 * Rebuilds cart items from the saved lines of a cancelled bill and sets a cart item's promo state
 * from the locally stored promotions. GenerateCancelledItems reads the bill's non-void lines and
 * builds a CartItem for each main line whose SKU is known locally. It attaches that line's combo
 * sub-lines through ReturnSubItems, which matches them by the SKU code after the '-' in MenuType.
 * PromoValidateNew reloads the active promos into the shared static
 * FlexiLocalDBController.PromosLocalList on every call and picks a promo that is inside its date
 * window for the item. It then changes the styling of the item, or of a related line in the view
 * model's ItemsSelected. The cart list's selection handler stores the tapped item on the view
 * model.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// Runs when a row in the cart list is selected and keeps the tapped CartItem in the view
        /// model's StaticCartItem. Failures go to the audit log with the POS number, and nothing is
        /// stored. Such failures include a sender that is not a ListView, or a BindingContext that
        /// is not a FlexiSalesMainNewModel.
        /// </summary>
        private void LvCart_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            try
            {
                // When the selection is cleared, SelectedItem is null and the cast yields null, so
                // StaticCartItem is set to null.
                CartItem selectedItem = (CartItem)((Xamarin.Forms.ListView)sender).SelectedItem;
                (BindingContext as FlexiSalesMainNewModel).StaticCartItem = selectedItem;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at  ListView Cart Item Selected with " + ex.Message + " & device " + FlexiLocalDBController.UserInfo.POSNo, null);
                return;
            }


        }
        /// <summary>
        /// Rebuilds cart items for one bill number at this POS and location. The method contains no
        /// await, so it runs synchronously and returns an already completed task. The bill number
        /// goes through Convert.ToInt32, so non-numeric text throws and lands in the catch, which
        /// returns the empty list. Items added before any failure stay in the returned list.
        /// </summary>
        public async Task<ObservableCollection<CartItem>> GenerateCancelledItems(string strSelectedCancelBillNo)
        {
            ObservableCollection<CartItem> lstSelectedItems = new ObservableCollection<CartItem>();
            try
            {
                var eosDBController = FlexiDBController.DefaultManager;
                List<BillTran> varBillTranResult = FlexiLocalDBController.Instance.GetBillTranForCancelBill(FlexiLocalDBController.UserInfo.POSNo, FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(strSelectedCancelBillNo));
                #region NormalOrder


                // Only rows whose VoidFlag is "n" in any case are used. Main lines are those whose
                // MenuType does not contain "ccmb". The rest are combo sub-lines, kept as a list
                // so ReturnSubItems can scan them again for every main line.
                IEnumerable<BillTran> varBillTranMenu = varBillTranResult.Where(a => a.VoidFlag.ToLower() == "n" && !(a.MenuType.ToLower().Contains("ccmb")));
                List<BillTran> varBillTranSubMenu = varBillTranResult.Where(a => a.VoidFlag.ToLower() == "n" && a.MenuType.ToLower().Contains("ccmb")).ToList();

                foreach (var varMenu in varBillTranMenu)
                {
                    SKUDetailsLocal objDataItem = FlexiLocalDBController.Instance.GetSingleSKUFull(varMenu.SkuCode);
                    // A line whose SKU is not in the local SKU table is skipped, so the rebuilt
                    // cart can hold fewer lines than the bill.
                    if (objDataItem == null)
                        continue;
                    CartItem objItem = new CartItem();
                    // Header is empty when the short name is blank; otherwise it takes the long
                    // name.
                    objItem.Header = string.IsNullOrWhiteSpace(objDataItem.SkuShortName) ? "" : objDataItem.SkuLongName;
                    objItem.ItemPrice = varMenu.SalePrice.ToString();
                    // The count is 0 when Qty converts to blank text; otherwise Qty is converted
                    // to an int.
                    objItem.ItemCount = (string.IsNullOrWhiteSpace(Convert.ToString(varMenu.Qty)) ? 0 : Convert.ToInt32(varMenu.Qty));

                    objItem.SelectedItemPrice = Convert.ToDecimal(varMenu.Price);
                    objItem.ShortTitle = objDataItem.SkuShortName;
                    objItem.ShortDesc = objDataItem.SkuShortName;
                    objItem.LongTitle = objDataItem.SkuLongName;
                    objItem.LongDesc = objDataItem.SkuLongName;
                    objItem.ItemFontColor = "#000000";
                    objItem.PromoItemColor = "#646669";
                    objItem.PromoItemColorTest = "";
                    objItem.EanCode = varMenu.EanCode;
                    objItem.SkuCode = varMenu.SkuCode;
                    objItem.Discount = 0;
                    objItem.ArrowFontIcon = "\uF044";
                    objItem.DeleteFontIcon = "\uF1F8";
                    objItem.LineNo = varMenu.LineNo;
                    // A blank PromoCondition counts as no promo; only "y", in any case, fills the
                    // promo fields.
                    if ((string.IsNullOrWhiteSpace(varMenu.PromoCondition) ? "" : varMenu.PromoCondition.ToLower()) == "y")
                    {
                        objItem.ItemPromoType = varMenu.PromoType;
                        // For a discount promo the shown figure is the fixed amount when OfferType
                        // is "value" and the percentage otherwise. Both are formatted with two
                        // decimals, so 5 becomes "5.00".
                        if (varMenu.PromoType.ToLower() == "discount")
                        {
                            if (varMenu.OfferType.ToLower() == "value")
                            {
                                objItem.ItemPromoDiscValueBogo = varMenu.PromoDiscvalue.ToString("0.00");
                            }
                            else
                            {
                                objItem.ItemPromoDiscValueBogo = varMenu.PromoDiscPer.ToString("0.00");
                            }
                        }
                        if (varMenu.PromoType.ToLower() == "bogo")
                        {
                            objItem.FreeQty = Convert.ToInt32(varMenu.FreeQty);
                        }
                        // PromoPrice adds the discount amount back onto the stored price; for
                        // example, Price 90 and PromoDiscAmt 10 give "100.00".
                        objItem.PromoPrice = (Convert.ToDecimal(varMenu.Price) + Convert.ToDecimal(varMenu.PromoDiscAmt)).ToString("0.00");
                        objItem.ItemType = "Promo";
                    }


                    // A main line with any matching sub-line is flagged as a combo modifier and
                    // carries those sub-lines in SubItemList.
                    ObservableCollection<CMYSUBItemDisplay> objCMYSUbItemCYO = ReturnSubItems(varBillTranSubMenu, varMenu.SkuCode);
                    if (objCMYSUbItemCYO.Any())
                    {
                        objItem.IsCombiModifierCYO = true;
                        objItem.SubItemList = objCMYSUbItemCYO;
                    }
                    lstSelectedItems.Add(objItem);
                }
                #endregion
            }
            catch (Exception ex)
            {
                pv.PopupAlertMethod("Oops", "Unable load items due to " + ex.Message, "Return");
                // The failure is written to the audit log, and the items built so far are
                // returned.
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception : Unable load items due to " + ex.Message, null);
                return lstSelectedItems;
            }
            return lstSelectedItems;
        }
        /// <summary>
        /// Builds the display list of combo sub-items for one main SKU. MenuType is split on '-'
        /// and its second part is compared case-insensitively with strMainSKUCOde, so "CCMB-ab12"
        /// matches "AB12". A MenuType with no '-' makes the index throw while the loop runs; when
        /// called from GenerateCancelledItems, that exception reaches its catch.
        /// </summary>
        public ObservableCollection<CMYSUBItemDisplay> ReturnSubItems(List<BillTran> varBillTranSubMenu, string strMainSKUCOde)
        {
            IEnumerable<BillTran> varBillTranSubMenuFilter = varBillTranSubMenu.Where(a => a.MenuType.Split('-')[1].ToString().ToLower() == strMainSKUCOde.ToLower());

            ObservableCollection<CMYSUBItemDisplay> lstCMYSUBItems = new ObservableCollection<CMYSUBItemDisplay>();
            foreach (var varSubMenu in varBillTranSubMenuFilter)
            {
                // MainSKUCode keeps the second part of MenuType in its stored case.
                string strSubMenuSKU = varSubMenu.MenuType.Split('-')[1].ToString();
                CMYSUBItemDisplay objCMYSUBItem = new CMYSUBItemDisplay();
                SKUDetailsLocal imageone = FlexiLocalDBController.Instance.GetSingleSKUFull(varSubMenu.SkuCode);
                // Rows whose SKU is missing locally are dropped. Each kept row is marked selected,
                // typed "CCMB", and takes its quantity and price from the bill row.
                if (imageone != null)
                {
                    objCMYSUBItem.MainSKUCode = strSubMenuSKU;
                    objCMYSUBItem.SubSKUCode = imageone.SkuCode;
                    objCMYSUBItem.EanCode = varSubMenu.EanCode;
                    objCMYSUBItem.Title = imageone.SkuShortName.ToUpper();
                    objCMYSUBItem.ImagePath = imageone.ImagePath;
                    objCMYSUBItem.Selected = true;
                    objCMYSUBItem.CMYSelectFont = "\uF10C";
                    objCMYSUBItem.Qty = Convert.ToDecimal(varSubMenu.Qty);
                    objCMYSUBItem.Price = Convert.ToDecimal(varSubMenu.Price);
                    objCMYSUBItem.CmyType = "CCMB";
                    lstCMYSUBItems.Add(objCMYSUBItem);
                }

            }
            return lstCMYSUBItems;
        }


        /// <summary>
        /// Sets the promo state of one cart item and returns that same instance after changing it
        /// in place. The active promo list is reloaded first into the static PromosLocalList, which
        /// is shared with any other code reading that list. This reload sits outside the try, so a
        /// failure while loading is not caught here. When the view model's BillRefundEnable is
        /// true, the item is returned untouched.
        /// </summary>
        public CartItem PromoValidateNew(CartItem item, ObservableCollection<CartItem> lstSelectedItems)
        {
            FlexiLocalDBController.PromosLocalList = FlexiLocalDBController.Instance.GetPromosLocalWithoutAsync().Where(a => a.IsActive == true).ToObservableCollection();

            try
            {
                // The first candidate is a promo whose ProductCode is the item's SKU and whose
                // PurchaseQty the item count has reached. Its window must have started and not
                // ended, or have no end, and the earliest FromDate wins. For example, PurchaseQty
                // 3 matches a count of 3 or more.
                PromosLocal varData = FlexiLocalDBController.PromosLocalList.Where(a => a.ProductCode.ToLower() == item.SkuCode.ToLower() && Convert.ToDecimal(item.ItemCount) >= a.PurchaseQty && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();


                #region FreeQty For Current SKUcheck
                if ((BindingContext as FlexiSalesMainNewModel).BillRefundEnable == false)
                {
                    // With no qualifying promo for the item as the bought product, the item may be
                    // the offer product of another promo. In that case, the earliest in-date promo
                    // for that promo's bought product is taken, with no quantity test.
                    if (varData == null)
                    {
                        varData = new PromosLocal();
                        ObservableCollection<PromosLocal> varDatacount = new ObservableCollection<PromosLocal>();
                        int varFreeQtyPromocount = FlexiLocalDBController.PromosLocalList.Where(a => a.OfferProductCode.ToLower() == item.SkuCode.ToLower() && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().Count();
                        varData = FlexiLocalDBController.PromosLocalList.Where(a => a.OfferProductCode.ToLower() == item.SkuCode.ToLower() && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();
                        if (varData != null)
                        {
                            varData = FlexiLocalDBController.PromosLocalList.Where(a => a.ProductCode.ToLower() == varData.ProductCode.ToLower() && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();
                        }
                        // If nothing is found yet, the code looks for a promo on this SKU whose
                        // PurchaseQty is not reached, with an offer product different from the
                        // SKU. For PurchaseQty 3 and a count of 2, it finds that offer product's
                        // cart line. It resets that line's total to count times unit price and
                        // clears its promo fields and colours.
                        if (varData == null)
                        {
                            PromosLocal objPromoQtyLess = FlexiLocalDBController.PromosLocalList.Where(a => a.ProductCode.ToLower() == item.SkuCode.ToLower() && Convert.ToDecimal(item.ItemCount) < a.PurchaseQty && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();
                            if (objPromoQtyLess != null && objPromoQtyLess.ProductCode != objPromoQtyLess.OfferProductCode)
                            {
                                CartItem objQtyLessCartItem = (BindingContext as FlexiSalesMainNewModel).ItemsSelected.Where(a => a.SkuCode.ToLower() == objPromoQtyLess.OfferProductCode.ToLower()).FirstOrDefault();
                                if (objQtyLessCartItem != null)
                                {
                                    // Writing the line back at its own index raises a Replace
                                    // change on the ObservableCollection, so bound views redraw
                                    // that row.
                                    int index = (BindingContext as FlexiSalesMainNewModel).ItemsSelected.IndexOf(objQtyLessCartItem);
                                    objQtyLessCartItem.SelectedItemPrice = objQtyLessCartItem.ItemCount * Convert.ToDecimal(objQtyLessCartItem.ItemPrice);
                                    objQtyLessCartItem.PromoCondition = false;
                                    objQtyLessCartItem.PromoItemColor = "#646669";
                                    objQtyLessCartItem.ItemFontColor = "#000000";
                                    objQtyLessCartItem.PromoPrice = "";
                                    objQtyLessCartItem.ItemType = "";
                                    (BindingContext as FlexiSalesMainNewModel).ItemsSelected[index] = objQtyLessCartItem;
                                }
                            }
                        }
                    }
                    if (varData != null)
                    {
                        if (!string.IsNullOrWhiteSpace(varData.ProductCode))
                        {

                            ObservableCollection<PromosLocal> varFreeQtyPromo = new ObservableCollection<PromosLocal>();
                            int varFreeQtyPromocount = FlexiLocalDBController.PromosLocalList.Where(a => a.OfferProductCode.ToLower() == varData.OfferProductCode.ToLower() && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().Count();

                            #region CustomerType Check

                            // A promo not open to "all" is checked against the selected customer's
                            // type with a substring test on the promo's CustomerType. A mismatch
                            // shows an alert that is not awaited and returns the item unchanged.
                            // No selected customer, or a customer with a blank type, passes the
                            // check.
                            if (varData.CustomerType.ToLower() != "all")
                            {
                                var CustomerType = (BindingContext as FlexiSalesMainNewModel).SelectedCustomer;
                                if (CustomerType != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(CustomerType.CustomerType) && !varData.CustomerType.ToLower().Contains(CustomerType.CustomerType.ToLower()))
                                    {
                                        Application.Current.MainPage.DisplayAlert("Customer Type issue", "Unable to apply promo for this Customer type,This promo available for " + varData.CustomerType + " customers", "Return");
                                        return item;
                                    }
                                }
                            }
                            #endregion

                            #region Happyhours check
                            // A happy-hours promo is replaced by a new lookup. It takes the
                            // earliest in-date promo that has the SKU as product or offer product
                            // and whose FromTime to ToTime range holds the current time of day. If
                            // none is found, control goes to the else branch below.
                            if (varData.HappyHours == true)
                            {
                                varData = FlexiLocalDBController.PromosLocalList.Where(a =>
                                (a.ProductCode.ToLower() == item.SkuCode.ToLower() || a.OfferProductCode.ToLower() == item.SkuCode.ToLower())
                                && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate) &&
                                a.FromTime <= DateTime.Now.TimeOfDay && a.ToTime >= DateTime.Now.TimeOfDay).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();
                            }

                            #endregion
                            // A valid promo gives the item the promo colours and its PromoCode;
                            // the line total and PromoPrice are left as they are.
                            if (varData != null && !string.IsNullOrWhiteSpace(varData.ProductCode))
                            {
                                item.PromoItemColor = "#8f9296";
                                item.ItemFontColor = "#FFFFFF";
                                item.PromoCode = varData.PromoCode;
                                if (varData.ProductCode == varData.OfferProductCode)
                                {
                                    bool varCheckQty = true;
                                    if (item.ItemCount > varData.PurchaseQty)
                                        varCheckQty = true;
                                }

                                return item;
                            }
                            else
                            {
                                // Without a valid promo, an in-date promo involving the SKU keeps
                                // the promo colours but clears PromoCondition, PromoPrice and
                                // ItemType. With no such promo, the item goes back to plain
                                // colours and its total is recomputed.
                                PromosLocal varDatapurchseQtycheck = FlexiLocalDBController.PromosLocalList.Where(a => (a.ProductCode.ToLower() == item.SkuCode.ToLower() || a.OfferProductCode.ToLower() == item.SkuCode.ToLower()) && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();
                                if (varDatapurchseQtycheck != null)
                                {
                                    item.PromoCondition = false;
                                    item.PromoItemColor = "#8f9296";
                                    item.ItemFontColor = "#FFFFFF";

                                    item.PromoPrice = "";
                                    item.ItemType = "";
                                }
                                else
                                {
                                    item.PromoCondition = false;
                                    // The line total is recomputed as count times unit price.
                                    // For example, count 2 and 50 give 100.
                                    item.SelectedItemPrice = item.ItemCount * Convert.ToDecimal(item.ItemPrice);
                                    item.PromoItemColor = "#646669";
                                    item.ItemFontColor = "#000000";
                                    item.PromoPrice = "";
                                    item.ItemType = "";

                                }
                                return item;

                            }
                        }
                        else
                        {
                            // A matched promo with a blank ProductCode only restyles the item,
                            // clears its display fields and copies the PromoCode, and only when
                            // some in-date promo involves the SKU. PromoCondition is left as it
                            // is.
                            PromosLocal varDatapurchseQtycheck = FlexiLocalDBController.PromosLocalList.Where(a => (a.ProductCode.ToLower() == item.SkuCode.ToLower() || a.OfferProductCode.ToLower() == item.SkuCode.ToLower()) && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();
                            if (varDatapurchseQtycheck != null)
                            {
                                item.PromoItemColor = "#8f9296";
                                item.ItemFontColor = "#FFFFFF";
                                item.PromoPrice = "";
                                item.ItemType = "";
                                item.PromoCode = varDatapurchseQtycheck.PromoCode;
                            }
                            return item;
                        }
                    }
                    else
                    {
                        // When no lookup above found a promo, the same in-date check decides
                        // whether the item gets the promo colours and a PromoCode; otherwise it is
                        // returned unchanged.
                        PromosLocal varDatapurchseQtycheck = FlexiLocalDBController.PromosLocalList.Where(a => (a.ProductCode.ToLower() == item.SkuCode.ToLower() || a.OfferProductCode.ToLower() == item.SkuCode.ToLower()) && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();
                        if (varDatapurchseQtycheck != null)
                        {
                            item.PromoItemColor = "#8f9296";
                            item.ItemFontColor = "#FFFFFF";
                            item.PromoPrice = "";
                            item.ItemType = "";
                            item.PromoCode = varDatapurchseQtycheck.PromoCode;
                        }
                        return item;
                    }
                    #endregion
                }
                else
                {
                    return item;
                }
            }
            catch (Exception ex)
            {
                // Failures are audit-logged, and the item is returned with whatever changes were
                // made before the exception.
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at PromoValidateNew Method   with error Msg" + ex.Message, null);
                return item;
            }


        }

    }
}
