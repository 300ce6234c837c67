/*
 * Handles promotions for the sales page, with two jobs. PromoRefundValidateNew resets a refunded
 * cart item's price from its original bill rows. In refund mode it then looks up that bill's promo
 * in the shared FlexiLocalDBController.PromosLocalList and checks it through IsPromoValidMethod,
 * which may hand off to ISHappyHours. Depending on the result, the item is tagged as a promo line,
 * or an alert is shown and the item is removed from the selected-items collection. The
 * GetPromoCalculation methods build quantity-to-price or quantity-to-discount tables, and
 * ConvertToStrikethrough renders text with a strike overlay.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    /// <summary>
    /// Page Of FlexiSalesTab.xaml
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    public partial class FlexiSalesTab : ContentPage
    {
        #region lstSelected Items Promos, Your Cart
        /// <summary>
        /// To Promo Refund Validate Newly
        /// </summary>
        /// <param name="item">item</param>
        /// <param name="lstSelectedItems">List Items</param>
        /// <param name="varBT">Bill Tran</param>
        /// <param name="strRefundBillNo">Refund BillNo</param>
        /// <returns></returns>
        public CartItem PromoRefundValidateNew(CartItem item,  ObservableCollection<CartItem> lstSelectedItems, List<BillTran> varBT, string strRefundBillNo)
        {

            // The unit price comes from the first bill row, as total price divided by quantity:
            // Price 30 with Qty 3 gives 10. These lines run before the try block, so an empty
            // varBT, a null Qty or a zero quantity throws straight to the caller instead of being
            // logged.
            decimal price;
            price = Convert.ToDecimal(varBT.FirstOrDefault().Price / (decimal)varBT.FirstOrDefault().Qty.Value);
            // Both the format and the parse here use the current culture, so the price
            // round-trips; for example, 10 becomes "10.00".
            item.ItemPrice = price.ToString("0.00");
            // The line total is the unit price times the cart count, so 10.00 × 2 gives 20.00.
            item.SelectedItemPrice = Convert.ToDecimal(item.ItemPrice) * item.ItemCount;
            try
            {
                // Picks the earliest-starting promo for this SKU, matched case-insensitively,
                // whose purchase quantity the cart count meets and whose date window covers now,
                // treating NoEndDate as open-ended. A null ProductCode throws and lands in the
                // catch below.
                PromosLocal promoData = FlexiLocalDBController.PromosLocalList.Where(a => a.ProductCode.ToLower() == item.SkuCode.ToLower() && Convert.ToDecimal(item.ItemCount) >= a.PurchaseQty && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).OrderBy(a => a.FromDate).ToObservableCollection().FirstOrDefault();

                // If BindingContext is not a FlexiSalesMainNewModel, the cast yields null and the
                // property access throws, so the catch logs the error and removes the item. When
                // refund mode is off, the item is returned with only its repriced values.
                if ((BindingContext as FlexiSalesMainNewModel).BillRefundEnable)
                {
                    // With no refund bill number, the item keeps the recalculated price and no
                    // promo checks run.
                    if (!string.IsNullOrEmpty(strRefundBillNo))
                    {
                        // A non-numeric bill number makes Convert.ToInt32 throw, which goes to the
                        // catch that removes the item. The query is deferred, so each
                        // FirstOrDefault call below re-filters varBT from the start.
                        var BillTrandata = varBT.Where(a => a.BillNo == Convert.ToInt32(strRefundBillNo));
                        if (BillTrandata.Count() > 0)
                        {
                            // Bill rows with no PromoCondition skip every promo branch and reach
                            // the plain return further down.
                            if (BillTrandata.FirstOrDefault().PromoCondition != null)
                            {
                                if (BillTrandata.FirstOrDefault().PromoType != null && BillTrandata.FirstOrDefault().PromoType.ToLower() == "discount")
                                {
                                    // Looks up the bill's promo code with an exact, case-sensitive
                                    // match. IsPromoValidMethod only checks the first match, so
                                    // with no match the promo counts as invalid and the refund is
                                    // refused.
                                    var getPromoData = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode).ToList();
                                    bool isPromoValid = false;

                                    if (getPromoData.Count() > 0)
                                    {
                                        isPromoValid = IsPromoValidMethod(getPromoData);
                                    }

                                    if (isPromoValid)
                                    {
                                        // A null OfferType throws here and is handled by the
                                        // catch, which removes the item. Any OfferType other than
                                        // "percentage" is tagged as a "value" promo.
                                        if (BillTrandata.FirstOrDefault().OfferType.ToLower() == "percentage")
                                        {
                                            bool OfferSameItem= BillTrandata.FirstOrDefault().OfferSameItem.ToLower() == "y" ? true : false;                                               
                                            // Tags the line as a promo item with grey background
                                            // and white text, and records the bill's promo code so
                                            // later promo handling can identify it.
                                            item.PromoItemColor =  "#8f9296";
                                            item.ItemFontColor = "#FFFFFF";
                                            item.ItemType = "Promo";
                                            item.ItemPromoType = "percentage";
                                            item.PromoCode = BillTrandata.FirstOrDefault().PromoCode;
                                            return item;
                                        }
                                        else
                                        {
                                            bool OfferSameItem = varBT.FirstOrDefault().OfferSameItem.ToLower() == "y" ? true : false;                                              
                                            item.PromoItemColor =  "#8f9296";
                                            item.ItemFontColor = "#FFFFFF";
                                            item.ItemType = "Promo";
                                            item.ItemPromoType = "value";
                                            item.PromoCode = BillTrandata.FirstOrDefault().PromoCode;
                                            return item;
                                        }

                                    }
                                    else
                                    {
                                        // DisplayAlert is not awaited, so the item is removed and
                                        // returned while the alert is still on screen. The caller
                                        // gets back an item that is no longer in lstSelectedItems.
                                        DisplayAlert("Info", "This is Promo Item.Promo Peroid Expired.so, Not Refundable", "OK");
                                        lstSelectedItems.Remove(item);
                                        return item;
                                    }

                                }
                                else if (BillTrandata.FirstOrDefault().PromoType == null || BillTrandata.FirstOrDefault().PromoType.ToLower() == "bogo")
                                {
                                    // This branch also takes bill rows whose PromoType is null. It
                                    // is the only branch that checks the promo type stored
                                    // locally, not the one on the bill.
                                    var getPromoData = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode).ToList();
                                    bool isPromoValid = false;

                                    if (getPromoData.Count() > 0)
                                    {
                                        isPromoValid = IsPromoValidMethod(getPromoData);
                                    }

                                    if (isPromoValid)
                                    {
                                        // A promo that is currently valid and recorded locally as
                                        // BOGO blocks the refund. Otherwise, the item is tagged
                                        // only when the bill row has neither OfferType nor
                                        // OfferSameItem; in every other case it falls through
                                        // untagged.
                                        if (getPromoData.FirstOrDefault().PromoCode == BillTrandata.FirstOrDefault().PromoCode
                                            && getPromoData.FirstOrDefault().PromosType.ToLower() == "bogo")
                                        {
                                            DisplayAlert("Info", "This is BOGO Promo Item Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);

                                            return item;
                                        }
                                        else
                                        {
                                            if (BillTrandata.FirstOrDefault().OfferType == null && BillTrandata.FirstOrDefault().OfferSameItem == null)
                                            {                                                 
                                                item.PromoItemColor =  "#8f9296";
                                                item.ItemFontColor = "#FFFFFF";
                                                item.ItemType = "Promo";
                                                item.ItemPromoType = "percentage";
                                                item.PromoCode = BillTrandata.FirstOrDefault().PromoCode;
                                                return item;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        DisplayAlert("Info", "This is Promo Item.Promo Peroid Expired.so, Not Refundable", "OK");
                                        lstSelectedItems.Remove(item);
                                        return item;
                                    }
                                }
                                else if (BillTrandata.FirstOrDefault().PromoType.ToLower() == "threshold")
                                {
                                    // A threshold bill row can hold several promo codes separated
                                    // by commas. The first code is checked against unexpired local
                                    // promos, and if it is BOGO the refund is refused. Otherwise
                                    // the row's PromoCode is cut down to the last code; for
                                    // example, "A,B" becomes "B" when A is not BOGO. Because the
                                    // row object itself is changed, the lookup below uses "B".
                                    if (BillTrandata.FirstOrDefault().PromoCode.Contains(","))
                                    {
                                        var getPromoData = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode.Split(',').First() && a.ToDate >= DateTime.Now).ToList();
                                        if (getPromoData.Count() > 0 && getPromoData.FirstOrDefault().PromosType.ToLower() == "bogo")
                                        {
                                            DisplayAlert("Info", "This is BOGO Promo Item Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);

                                            return item;
                                        }
                                        else
                                        {
                                            BillTrandata.FirstOrDefault().PromoCode = BillTrandata.FirstOrDefault().PromoCode.Split(',').Last().ToString();
                                        }

                                    }

                                    // The rest of this branch validates the single remaining code,
                                    // either the original one or the last one kept from a comma
                                    // list.
                                    var getPromoData1 = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode).ToList();
                                    bool isPromoValid = false;

                                    if (getPromoData1.Count() > 0)
                                    {
                                        isPromoValid = IsPromoValidMethod(getPromoData1);
                                    }

                                    if (isPromoValid)
                                    {
                                        if (BillTrandata.FirstOrDefault().OfferType.ToLower() == "percentage")
                                        {
                                            // The flag is true when OfferSameItem is "n", so
                                            // percentage threshold items are tagged only when the
                                            // offer applies to a different item. A "y" leaves the
                                            // item untagged and it falls through.
                                            bool OfferSameItem = BillTrandata.FirstOrDefault().OfferSameItem.ToLower() == "n" ? true : false;
                                            if (OfferSameItem)
                                            {
                                                item.PromoItemColor =  "#8f9296";
                                                item.ItemFontColor = "#FFFFFF";
                                                item.ItemType = "Promo";
                                                item.ItemPromoType = "percentage";
                                                item.PromoCode = BillTrandata.FirstOrDefault().PromoCode;
                                                return item;
                                            }
                                        }
                                        else
                                        {
                                            // Value-type threshold items are tagged only when the
                                            // first varBT row's OfferSameItem is not "y". A null
                                            // flag throws and goes to the catch.
                                            bool OfferSameItem = varBT.FirstOrDefault().OfferSameItem.ToLower() == "y" ? true : false;
                                            if (!OfferSameItem)
                                            {
                                                item.PromoItemColor =  "#8f9296";
                                                item.ItemFontColor = "#FFFFFF";
                                                item.ItemType = "Promo";
                                                item.ItemPromoType = "value";
                                                item.PromoCode = BillTrandata.FirstOrDefault().PromoCode;
                                                return item;
                                            }
                                        }


                                    }
                                    else
                                    {
                                        // An invalid or expired threshold promo makes the item
                                        // non-refundable, so it is removed from the selection.
                                        DisplayAlert("Info", "This is threshold promo item, promo period is expired .so ,not refundable.", "OK");
                                        lstSelectedItems.Remove(item);
                                        return item;

                                    }
                                }
                                else if (BillTrandata.FirstOrDefault().PromoType.ToLower() == "multi pack")
                                {
                                    // For multi pack, percentage offers get no promo tag whatever
                                    // their OfferSameItem flag is. Only value offers whose first
                                    // bill row is not flagged "y" are tagged.
                                    var getPromoData = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode).ToList();
                                    bool isPromoValid = false;

                                    if (getPromoData.Count() > 0)
                                    {
                                        isPromoValid = IsPromoValidMethod(getPromoData);
                                    }

                                    if (isPromoValid)
                                    {
                                        if (getPromoData.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode).ToList().Count > 0)
                                        {
                                            if (BillTrandata.FirstOrDefault().OfferType.ToLower() == "percentage")
                                            {
                                                if (BillTrandata.FirstOrDefault().OfferSameItem.ToLower() == "y")
                                                {

                                                }
                                                else
                                                {
                                                    return item;
                                                }

                                            }
                                            else
                                            {
                                                bool OfferSameItem = varBT.FirstOrDefault().OfferSameItem.ToLower() == "y" ? true : false;

                                                if (!OfferSameItem)
                                                {
                                                    item.PromoItemColor = "#8f9296";
                                                    item.ItemFontColor = "#FFFFFF";
                                                    item.ItemType = "Promo";
                                                    item.ItemPromoType = "value";
                                                    item.PromoCode = BillTrandata.FirstOrDefault().PromoCode;
                                                    return item;
                                                }


                                            }
                                        }
                                        else
                                        {
                                            DisplayAlert("Info", "This is Promo Item,Promo period Expired.so, Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);
                                            return item;
                                        }
                                    }
                                    else
                                    {
                                        // In this branch the bill's PromoType is "multi pack", so
                                        // the check here compares that bill value against "bogo".
                                        if (BillTrandata.FirstOrDefault().PromoType.ToLower() == "bogo")
                                        {
                                            DisplayAlert("Info", "This is BOGO Promo Item Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);

                                            return item;
                                        }
                                        else
                                        {
                                            DisplayAlert("Info", "This is MultiPack Promo Item,Promo period Expired.so, Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);
                                            return item;
                                        }
                                    }
                                }
                                else if (BillTrandata.FirstOrDefault().PromoType.ToLower() == "bill value")
                                {
                                    // Bill value promos follow the same pattern as multi pack.
                                    // Valid value offers whose first bill row is not flagged "y"
                                    // are tagged; percentage offers fall through untagged.
                                    var getPromoData = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode).ToList();
                                    bool isPromoValid = false;

                                    if (getPromoData.Count() > 0)
                                    {
                                        isPromoValid = IsPromoValidMethod(getPromoData);
                                    }

                                    if (isPromoValid)
                                    {
                                        if (getPromoData.Where(a => a.PromoCode == BillTrandata.FirstOrDefault().PromoCode).ToList().Count > 0)
                                        {
                                            if (BillTrandata.FirstOrDefault().OfferType.ToLower() == "percentage")
                                            {
                                                if (BillTrandata.FirstOrDefault().OfferSameItem.ToLower() == "y")
                                                {

                                                }

                                            }
                                            else
                                            {
                                                bool OfferSameItem = varBT.FirstOrDefault().OfferSameItem.ToLower() == "y" ? true : false;
                                                if (!OfferSameItem)
                                                {
                                                    item.PromoItemColor = "#8f9296";
                                                    item.ItemFontColor = "#FFFFFF";
                                                    item.ItemType = "Promo";
                                                    item.ItemPromoType = "value";
                                                    item.PromoCode = BillTrandata.FirstOrDefault().PromoCode;
                                                    return item;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            DisplayAlert("Info", "This is Promo Item,Promo period Expired.so, Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);
                                            return item;
                                        }
                                    }
                                    else
                                    {
                                        if (BillTrandata.FirstOrDefault().PromoType.ToLower() == "bogo")
                                        {
                                            DisplayAlert("Info", "This is BOGO Promo Item Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);
                                            return item;
                                        }
                                        else
                                        {
                                            DisplayAlert("Info", "This is Billvalue Promo Item,Promo period Expired.so, Not Refundable", "OK");
                                            lstSelectedItems.Remove(item);
                                            return item;
                                        }
                                    }
                                }
                            }
                        }
                        // Reached when the bill has no rows for this bill number, has no
                        // PromoCondition, or no branch above returned. The item comes back
                        // repriced but untagged.
                        return item;
                    }
                    return item;
                }
                return item;
            }
            catch (Exception ex)
            {
                // Any failure is logged and the item is removed from the selection. The returned
                // item looks the same as on success, so callers can only tell by checking
                // lstSelectedItems.
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at PromoValidateNew Method   with error Msg" + ex.Message);
                lstSelectedItems.Remove(item);
                return item;
            }
        }
        /// <summary>
        /// To check whether is promo valid
        /// </summary>
        /// <param name="promoData"></param>
        /// <returns></returns>
        private bool IsPromoValidMethod(List<PromosLocal> promoData)
        {
            // The outer catch returns false even if the inner catch's audit logging throws.
            try
            {
                var isValidPromo = false;
                try
                {
                    var data = promoData;
                    // Only the first promo row is checked. An empty list makes FirstOrDefault
                    // return null, which throws and yields false. A row with no OfferProductCode
                    // is always invalid.
                    if (data.FirstOrDefault().OfferProductCode == null)
                        isValidPromo = false;
                    else if (data.FirstOrDefault().NoEndDate)
                    {
                        // Open-ended promos count as valid without checking IsActive or FromDate,
                        // unless happy hours apply.
                        isValidPromo = true;

                        if (data.FirstOrDefault().HappyHours)
                        {
                            isValidPromo = ISHappyHours(promoData);
                        }
                    }
                    else
                    {
                        // Dated promos must be active and have FromDate ≤ now ≤ ToDate, with both
                        // ends inclusive.
                        if (data.FirstOrDefault().IsActive && data.FirstOrDefault().FromDate <= DateTime.Now && data.FirstOrDefault().ToDate >= DateTime.Now)
                        {
                            isValidPromo = true;
                        }
                        else
                        {
                            isValidPromo = false;
                        }

                        // When HappyHours is set, the time-of-day check replaces the date result
                        // entirely. An active promo whose date range has passed still counts as
                        // valid inside its daily window.
                        if (data.FirstOrDefault().HappyHours)
                        {
                            isValidPromo = ISHappyHours(promoData);
                        }
                    }
                    return isValidPromo;
                }
                catch (Exception ex)
                {
                    AuditController.AuditLog("Lordalia Payment", "Exception at Lordalia Payment  IsPromoValidMethod Method with return value false and  error Msg : " + ex.Message);

                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Is happy hours
        /// </summary>
        /// <param name="promoData"></param>
        /// <returns></returns>
        private bool ISHappyHours(List<PromosLocal> promoData)
        {
            // Only the first row is used. An empty list makes FirstOrDefault return null, which
            // throws, is logged, and returns false. An inactive promo is never in happy hours.
            bool isValidPromo = false;
            try
            {
                var data = promoData;
                if (data != null && data.FirstOrDefault().IsActive)
                {
                    // The window check is inclusive, compares the current local time of day, and
                    // does not wrap past midnight. For example, FromTime 22:00 with ToTime 02:00
                    // never matches, because no time is both at least 22:00 and at most 02:00.
                    if (data.FirstOrDefault().FromTime <= DateTime.Now.TimeOfDay && data.FirstOrDefault().ToTime >= DateTime.Now.TimeOfDay)
                    {
                        isValidPromo = true;
                    }
                }
                else
                {
                    isValidPromo = false;
                }

                return isValidPromo;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Refund", "Exception at Lordalia Payment  ISHappyHours Method with return value false and error Msg : " + ex.Message);

                return false;
            }
        }

        #endregion

        #region Promo Calculations in CartPromosOrChange( )
        /// <summary>
        /// Get Promo Calculation
        /// </summary>
        /// <param name="purchaseQty">Items Purchase Quantity</param>
        /// <param name="itemPrice">Item price</param>
        /// <param name="bogoQty">BOGO Quantity</param>
        /// <param name="intSelectedItemCount"> Selected Item Count</param>
        /// <returns></returns>
        public List<PromoCalculationsQty> GetPromoCalculation(decimal purchaseQty, decimal itemPrice, decimal bogoQty,int intSelectedItemCount) 
        {
            // Builds one row per quantity from purchaseQty up to intSelectedItemCount + bogoQty
            // inclusive, or none if purchaseQty is larger. PromoPrice starts at purchaseQty ×
            // itemPrice. It rises by one itemPrice, and that row gets FreeQty = bogoQty, whenever
            // the countdown reaches -1.
            List<PromoCalculationsQty> promoCalculationsQty = new List<PromoCalculationsQty>();
            try
            {
                decimal totCount = (decimal)intSelectedItemCount + bogoQty;
                decimal bogoQtyNew = 0;
                bogoQtyNew = bogoQty;
                decimal freeItemPrice = itemPrice * purchaseQty;
                // Trace for purchaseQty 2, itemPrice 10, bogoQty 1 and count 4, which gives
                // totCount 5. Qty 2 gives 20 with the counter going 1→0. Qty 3 gives 20 with the
                // counter going 0→-1. Qty 4 resets the counter to 1 and gives 30 with FreeQty 1,
                // then the counter drops to 0. Qty 5 gives 30.
                for (decimal qtyCount = purchaseQty; qtyCount <= totCount; qtyCount++)
                {
                    PromoCalculationsQty promoCalculations = new PromoCalculationsQty();
                    promoCalculations.Qty = qtyCount;
                    promoCalculations.ItemPrice = itemPrice;
                    promoCalculations.FreeQty = 0;
                    // The countdown is shared across iterations. It starts at bogoQty, drops by
                    // one after each row, and is reset to bogoQty when it hits -1. The decrement
                    // at the bottom of the loop applies straight after the reset.
                    if (bogoQtyNew == -1)

                    {
                        bogoQtyNew = bogoQty;
                        promoCalculations.FreeQty += bogoQty;
                        freeItemPrice = freeItemPrice + itemPrice;
                        promoCalculations.PromoPrice = freeItemPrice;
                    }
                    else
                    {
                        promoCalculations.PromoPrice = freeItemPrice;
                    }
                    promoCalculationsQty.Add(promoCalculations);
                    bogoQtyNew = bogoQtyNew - 1;
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at GetPromoCalculation Method   with error Msg" + ex.Message);
                return promoCalculationsQty;
            }
            return promoCalculationsQty;
        }
        /// <summary>
        /// Get Promo Calculation OtherProduct
        /// </summary>
        /// <param name="purchaseQty">purchase Quantity</param>
        /// <param name="itemPrice">item Price</param>
        /// <param name="bogoQty">BOGO Quantity</param>
        /// <param name="intSelectedItemCount">Selected Item Count</param>
        /// <returns></returns>
        public List<PromoCalculationsOtherQty> GetPromoCalculationOtherProduct(decimal purchaseQty, decimal itemPrice, decimal bogoQty, int intSelectedItemCount)
        {
            // Returns an empty list when purchaseQty is 1. Otherwise, for each quantity from 0 to
            // totCount it adds 101 rows, one for each OtherQty from 0 to 100. Count 4 with bogoQty
            // 1 therefore gives 6 × 101 = 606 rows.
            List<PromoCalculationsOtherQty> promoCalculationsQtyOther = new List<PromoCalculationsOtherQty>();
            try
            {
                decimal totCount = (decimal)intSelectedItemCount + bogoQty;
                if (purchaseQty != 1)
                {
                    decimal bogoQtyNew = 0;
                    bogoQtyNew = bogoQty;
                    decimal freeItemPrice = itemPrice * purchaseQty;
                    for (int qtyCount = 0; qtyCount <= totCount; qtyCount++)
                    {
                        // The bogo countdown and running price carry across the flattened row
                        // sequence, not per qty. With purchaseQty 2, itemPrice 10 and bogoQty 1,
                        // rows go 20, 20, 30, 30, 40, and so on, even within one qty. FreeQty is
                        // left at its default here.
                        for (int otherQtyNew = 0; otherQtyNew <= 100; otherQtyNew++)
                        {
                            PromoCalculationsOtherQty promoCalculations = new PromoCalculationsOtherQty();
                            promoCalculations.Qty = qtyCount;
                            promoCalculations.OtherQty = otherQtyNew;
                            promoCalculations.ItemPrice = itemPrice;
                            if (bogoQtyNew == -1)
                            {
                                bogoQtyNew = bogoQty;
                                freeItemPrice = freeItemPrice + itemPrice;
                                promoCalculations.PromoPrice = freeItemPrice;
                            }
                            else
                            {
                                promoCalculations.PromoPrice = freeItemPrice;
                            }
                            promoCalculationsQtyOther.Add(promoCalculations);
                            bogoQtyNew = bogoQtyNew - 1;
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at GetPromoCalculationOtherProduct Method   with error Msg" + ex.Message);
                return promoCalculationsQtyOther;
            }
            return promoCalculationsQtyOther;
        }
        /// <summary>
        /// Get Promo Calculation DiscountValue
        /// </summary>
        /// <param name="purchaseQty">purchase Quantity</param>
        /// <param name="discountOrValue">Discount Or Value</param>
        /// <param name="intSelectedItemCount">Selected ItemCount</param>
        /// <returns></returns>
        public List<PromoCalculationsDiscount> GetPromoCalculationDiscountValue(decimal purchaseQty, decimal discountOrValue, int intSelectedItemCount)
        {
            // Builds quantity-to-discount rows up to 50 past the selected count, which gives
            // lookups headroom beyond the current cart.
            List<PromoCalculationsDiscount> promoCalculationsdiscount = new List<PromoCalculationsDiscount>();
            try
            {
                decimal totCount = intSelectedItemCount+50;
                decimal purchaseQtyNew = purchaseQty;
                decimal discountOrValueNew = discountOrValue;
                // When purchaseQty is 1, the discount grows linearly, qty × discountOrValue, for
                // qty 1 to totCount inclusive; a discount of 5 gives 5, 10, 15 and so on.
                if (purchaseQty == 1)
                {

                    for (decimal qtyCount = 1; qtyCount <= totCount; qtyCount++)
                    {


                        PromoCalculationsDiscount promoCalculations = new PromoCalculationsDiscount();
                        promoCalculations.Qty = qtyCount;
                        promoCalculations.DiscountValue = discountOrValueNew;
                        promoCalculationsdiscount.Add(promoCalculations);
                        discountOrValueNew = discountOrValueNew + discountOrValue;
                    }


                }
                else
                {
                    // For other purchase quantities, rows run from purchaseQty up to totCount - 1,
                    // and the countdown starts at purchaseQty. Trace for purchaseQty 2, discount 5
                    // and count 1: qty 2, 3 and 4 get 5 while the counter goes 2, 1, 0. Qty 5 sees
                    // -1 and gets 10. The counter then goes below -1 and is never reset, so every
                    // later row stays at 10.
                    for (decimal qtyCount = purchaseQty; qtyCount < totCount; qtyCount++)
                    {
                        PromoCalculationsDiscount promoCalculations = new PromoCalculationsDiscount();
                        promoCalculations.Qty = qtyCount;
                        if (purchaseQtyNew == -1)
                        {                           
                                discountOrValueNew = discountOrValue + discountOrValueNew;
                                promoCalculations.DiscountValue = discountOrValueNew;
                                                    
                        }
                        else
                        {
                            promoCalculations.DiscountValue = discountOrValueNew;
                        }
                        promoCalculationsdiscount.Add(promoCalculations);
                        purchaseQtyNew = purchaseQtyNew - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at GetPromoCalculationDiscountValue Method   with error Msg" + ex.Message);

                return promoCalculationsdiscount;
            }

            return promoCalculationsdiscount;
        }

        #endregion
        private string ConvertToStrikethrough(string stringToChange)
        {
            string result = "";
            foreach (var letter in stringToChange)
            {
                result += string.Format("{0}\u0336", letter);
            }

            return result;
        }



    }



}
