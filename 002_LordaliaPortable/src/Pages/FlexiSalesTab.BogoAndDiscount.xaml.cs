/*
 * Applies three promotion passes to the cart lines in order: mark down, then discount, then
 * buy-one-get-one. Each pass loads its promotions from the local store and matches each cart line
 * by SKU code, ignoring case. A match lowers the line's SelectedItemPrice and tags it as a promo.
 * The passes share the cart items, so a line matched by more than one pass has each reduction
 * taken off its price in turn. Any exception, or a NO answer to a confirmation popup, re-enables
 * the payment button and returns false. The cart total is recalculated only when all three passes
 * finish.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// Returns true once every pass has run and the view model's total is recalculated, or
        /// false when a pass fails or the user declines to continue. It changes CartItem objects in
        /// itemsSelected directly. TotalSum is a by-value copy that each discount keeps in step,
        /// taking the old line price out and adding the new one in. The method awaits popups in the
        /// different-item discount and BOGO branches, so it can pause for user input partway
        /// through the cart.
        /// </summary>
        private async Task<bool> BogoandDiscountPromoLogic(System.Collections.ObjectModel.ObservableCollection<CartItem> itemsSelected, decimal TotalSum)
        {
            // The view model is used to re-enable the payment button on every failure path and to
            // recalculate the total at the end.
            FlexiSalesMainNewModel fs = BindingContext as FlexiSalesMainNewModel;
            try
            {

                #region Mark Down Offer

                // A failure anywhere in the mark-down pass is caught here, logged and ends the
                // whole method with false, so the discount and BOGO passes do not run.
                try
                {
                    //Find Mark Down Offer Type
                    var PromoData = GetAdvancedPromosDataFromLocalDB("mark down");
                    // The pass runs only if at least one row came back and the first row's
                    // PromosType reads "mark down" in any case. If the first row has some other
                    // type, the whole pass is skipped.
                    if (PromoData.Count() > 0 && PromoData.FirstOrDefault().PromosType.ToLower() == "mark down")
                    {
                        //Check Offer available..if the item buy count above offer item count,
                        foreach (CartItem lstitems in itemsSelected)
                        {
                            // Collects the mark-down rows whose ProductCode equals this line's
                            // SKU, ignoring case. Only the first matching row is used below, so a
                            // SKU with several mark-down rows gets just one.
                            var lstitemPromoData = PromoData.Where(a => a.ProductCode.ToLower() == lstitems.SkuCode.ToLower()).ToList();
                            if (lstitemPromoData.Count() > 0)
                            {
                                // This repeats the filter's match on the first row. Within this
                                // branch it always holds.
                                if (lstitems.SkuCode.ToLower() == lstitemPromoData.FirstOrDefault().ProductCode.ToLower())
                                {
                                    try
                                    {
                                        // This pass tests for the word "percent". The discount
                                        // pass below tests for "percentage", so the same OfferType
                                        // text can be read differently by the two passes.
                                        if (lstitemPromoData.FirstOrDefault().OfferType.ToLower() == "percent")
                                        {
                                            // Counts the complete purchase groups in the line.
                                            // With ItemCount 5 and PurchaseQty 2, Floor gives 2,
                                            // so the discount is applied twice.
                                            var applyToBeQty = System.Math.Floor(lstitems.ItemCount / lstitemPromoData.FirstOrDefault().PurchaseQty);
                                            // Price of one full group. With ItemPrice 10 and
                                            // PurchaseQty 2, this is 20.
                                            var itemMRPWithPurchaseQty = System.Convert.ToDecimal(lstitems.ItemPrice) * (lstitemPromoData.FirstOrDefault().PurchaseQty);
                                            // Groups times group price times the percentage. With
                                            // 2 groups, a group price of 20 and DiscValue 20, the
                                            // result is 2 * (20 * 0.2) = 8.
                                            decimal MarkDownPromoDisc = applyToBeQty * (itemMRPWithPurchaseQty * (lstitemPromoData.FirstOrDefault().DiscValue / 100));
                                            // TotalSum takes out the line's current price before
                                            // the reduction and adds back the new price after it,
                                            // so it changes by exactly the discount.
                                            TotalSum -= lstitems.SelectedItemPrice;
                                            //Discount Amt deducted items MRP * Stock , this amt show promo section.
                                            lstitems.SelectedItemPrice -= MarkDownPromoDisc;
                                            TotalSum += lstitems.SelectedItemPrice;
                                            // The line records this pass's discount amount, and
                                            // the Promo tags mark it as discounted for later
                                            // handling of the cart.
                                            lstitems.PromoDiscAmount = MarkDownPromoDisc;
                                            lstitems.ItemType = "Promo";
                                            lstitems.ItemPromoType = "Mark Down";
                                            lstitems.PromoCondition = true;
                                        }
                                        else
                                        {
                                            // The flat-amount form gives DiscValue once per
                                            // complete group. With ItemCount 5, PurchaseQty 2 and
                                            // DiscValue 3, the discount is 2 * 3 = 6. This branch
                                            // has no minimum-count check, so a line below
                                            // PurchaseQty gets Floor of 0 and a discount of 0, yet
                                            // it is still tagged as a promo.
                                            decimal discount_amt = System.Math.Floor(lstitems.ItemCount / lstitemPromoData.FirstOrDefault().PurchaseQty) * (lstitemPromoData.FirstOrDefault().DiscValue);
                                            TotalSum -= lstitems.SelectedItemPrice;
                                            lstitems.SelectedItemPrice -= discount_amt;
                                            TotalSum += lstitems.SelectedItemPrice;
                                            lstitems.PromoDiscAmount = discount_amt;
                                            lstitems.ItemType = "Promo";
                                            lstitems.ItemPromoType = "Mark Down";
                                            lstitems.PromoCondition = true;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        // A failure on one line re-enables payment, logs the SKU
                                        // and stops everything. Later lines and later passes are
                                        // not processed.
                                        fs.PaymentButtonEnableDisable = true;
                                        AuditController.AuditLog("Lordalia Payment", "Exception at Same Item Discount Promo Condition with Skucode(" + lstitems.SkuCode.ToLower() + ") and error Msg : " + ex.Message, null);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // This catches failures outside the per-line block, such as the promo lookup
                    // or the first-row check.
                    fs.PaymentButtonEnableDisable = true;
                    AuditController.AuditLog("Lordalia Payment", "Exception at Mark Down Promo Condition with error Msg : " + ex.Message, null);
                    return false;
                }


                #endregion

                #region Discount Offer

                // The discount pass starts from the prices the mark-down pass already lowered, so
                // SelectedItemPrice reductions stack.
                try
                {
                    //Find Discount Type
                    var DiscountPromoData = GetAdvancedPromosDataFromLocalDB("discount");
                    // As with mark down, only the first row's type decides whether the pass runs
                    // at all.
                    if (DiscountPromoData.Count() > 0 && DiscountPromoData.FirstOrDefault().PromosType.ToLower() == "discount")//check count > 0, then check 1st offer is Discount
                    {
                        //Check Offer available..if the item buy count above offer item count,
                        foreach (CartItem lstitems in itemsSelected)
                        {
                            // Matches rows where this SKU is either the purchased product or the
                            // offer product. A line that is only an offer product is matched here,
                            // but only lines holding the ProductCode act further down.
                            var lstitemPromoData = DiscountPromoData.Where(a => a.ProductCode.ToLower() == lstitems.SkuCode.ToLower() || a.OfferProductCode.ToLower() == lstitems.SkuCode.ToLower()).ToList();
                            if (lstitemPromoData.Count() > 0) // if count > 0, then check current Item is available this Offer Item
                            {
                                if (lstitems.SkuCode.ToLower() == lstitemPromoData.FirstOrDefault().ProductCode.ToLower() || lstitems.SkuCode.ToLower() == lstitemPromoData.FirstOrDefault().OfferProductCode.ToLower())//check current Item  skucode is available in this discount promotion
                                {
                                    // When ProductCode and OfferProductCode name the same SKU, the
                                    // discount goes on the purchased line itself. Otherwise it
                                    // goes on a separate offer line elsewhere in the cart.
                                    if (lstitemPromoData.FirstOrDefault().ProductCode.ToLower() == lstitemPromoData.FirstOrDefault().OfferProductCode.ToLower())//find Discount on SameItem
                                    {
                                        #region Same Item Discount Promo Condition

                                        try
                                        {
                                            // Same-item discounts need at least PurchaseQty units
                                            // in the line. Below that, the line is left unchanged.
                                            if (lstitems.ItemCount >= lstitemPromoData.FirstOrDefault().PurchaseQty)//check no of items added to basket is greater than required no of items
                                            {
                                                #region PurchaseQty Logic

                                                // The arithmetic is the same as the mark-down
                                                // percent case, but the match here is on
                                                // "percentage" and the tag is "discount".
                                                if (lstitemPromoData.FirstOrDefault().OfferType.ToLower() == "percentage")
                                                {
                                                    // With ItemCount 6 and PurchaseQty 3, there are 2
                                                    // groups. With ItemPrice 5, the group price is 15.
                                                    // At DiscValue 10, the discount is 2 * 1.5 = 3.
                                                    var applyToBeQty = System.Math.Floor(lstitems.ItemCount / lstitemPromoData.FirstOrDefault().PurchaseQty);
                                                    var itemMRPWithPurchaseQty = System.Convert.ToDecimal(lstitems.ItemPrice) * (lstitemPromoData.FirstOrDefault().PurchaseQty);

                                                    decimal MarkDownPromoDisc = applyToBeQty * (itemMRPWithPurchaseQty * (lstitemPromoData.FirstOrDefault().DiscValue / 100));
                                                    TotalSum -= lstitems.SelectedItemPrice;
                                                    //Discount Amt deducted items MRP * Stock , this amt show promo section.
                                                    lstitems.SelectedItemPrice -= MarkDownPromoDisc;
                                                    TotalSum += lstitems.SelectedItemPrice;
                                                    lstitems.PromoDiscAmount = MarkDownPromoDisc;
                                                    lstitems.ItemType = "Promo";
                                                    lstitems.ItemPromoType = "discount";
                                                    lstitems.PromoCondition = true;
                                                }
                                                else
                                                {
                                                    // Flat discount per complete group. With 6 units,
                                                    // PurchaseQty 3 and DiscValue 4, the discount is 2 *
                                                    // 4 = 8.
                                                    decimal discount_amt = System.Math.Floor(lstitems.ItemCount / lstitemPromoData.FirstOrDefault().PurchaseQty) * (lstitemPromoData.FirstOrDefault().DiscValue);
                                                    TotalSum -= lstitems.SelectedItemPrice;
                                                    lstitems.SelectedItemPrice -= discount_amt;
                                                    TotalSum += lstitems.SelectedItemPrice;
                                                    lstitems.PromoDiscAmount = discount_amt;
                                                    lstitems.ItemType = "Promo";
                                                    lstitems.ItemPromoType = "discount";
                                                    lstitems.PromoCondition = true;
                                                }

                                                #endregion
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            // Logs with the same-item wording and SKU, then ends
                                            // the method with false.
                                            fs.PaymentButtonEnableDisable = true;
                                            AuditController.AuditLog("Lordalia Payment", "Exception at Same Item Discount Promo Condition with Skucode(" + lstitems.SkuCode.ToLower() + ") and error Msg : " + ex.Message, null);
                                            return false;
                                        }

                                        #endregion
                                    }
                                    else //find Discount Different Item
                                    {
                                        #region Different Item Discount Promo Condition

                                        try
                                        {
                                            // Only the purchased product's line drives a
                                            // different-item discount. When the loop reaches the
                                            // offer product's own line, this test fails and
                                            // nothing happens for it.
                                            if (lstitemPromoData.FirstOrDefault().ProductCode.ToLower() == lstitems.SkuCode.ToLower())// search current item (item) , WHERE (it is present as the product code)
                                            {
                                                var varPromoDetail = lstitemPromoData.FirstOrDefault();

                                                // Finds the first cart line whose SKU matches the
                                                // promo's offer product. A null result means the
                                                // offer product is not in the cart.
                                                CartItem varOffferProduct = itemsSelected.Where(a => a.SkuCode.ToLower() == lstitemPromoData.FirstOrDefault().OfferProductCode.ToLower()).FirstOrDefault(); // Now added (item) is serachng for the Offer Product exists in cart or not
                                                if (varOffferProduct != null)
                                                {
                                                    // The purchased line must hold at least PurchaseQty
                                                    // units. If it does not, the offer line keeps its
                                                    // price and no prompt is shown.
                                                    if (lstitems.ItemCount >= varPromoDetail.PurchaseQty)//check no of items added to basket is greater than required no of items
                                                    {
                                                        #region Different Item Purchase Qty Logic

                                                        // The discount is worked out from the purchased
                                                        // line's price but taken off the offer product's
                                                        // line.
                                                        if (lstitemPromoData.FirstOrDefault().OfferType.ToLower() == "percentage")
                                                        {
                                                            decimal discountAmt = 0;
                                                            decimal applyToBeQty = System.Math.Floor(lstitems.ItemCount / lstitemPromoData.FirstOrDefault().PurchaseQty);
                                                            // This multiplies by one, so the value is the unit
                                                            // price of the purchased item, not of a group.
                                                            decimal itemMRPWithPurchaseQty = System.Convert.ToDecimal(lstitems.ItemPrice) * (decimal.One);
                                                            // Each complete purchase group entitles one offer
                                                            // unit to the discount. If the cart holds at least
                                                            // that many offer units, the full entitlement
                                                            // applies.
                                                            if (varOffferProduct.ItemCount >= applyToBeQty)//check no of Offer items added to basket is greater than apply to be qty
                                                            {
                                                                discountAmt = applyToBeQty * (itemMRPWithPurchaseQty * (lstitemPromoData.FirstOrDefault().DiscValue / 100));
                                                            }
                                                            else
                                                            {
                                                                // The offer SKU's long name is read from the local
                                                                // store so the prompt can show it.
                                                                var varOffferProductSKU = FlexiLocalDBController.Instance.GetSingleSKUFull(varPromoDetail.OfferProductCode);
                                                                // The shortfall shown is entitlement minus offer
                                                                // units in the cart. With 3 groups and 1 offer unit,
                                                                // the message says there are 2 less.
                                                                string msg = $"{ lstitems.LongDesc.ToUpper()} having Offer item(## { varOffferProductSKU.SkuLongName.ToUpper()} ##).There is less { applyToBeQty - varOffferProduct.ItemCount} quantity for  { varOffferProductSKU.SkuLongName.ToUpper()} .Do you want to continue with less Qunatity?";

                                                                // The code waits for the popup's answer. A true
                                                                // result continues with a reduced discount, and
                                                                // false abandons the promo run.
                                                                var ret = await new Popup_View(pv.ClearMethod("Alert!", msg, "YES", "NO")).Show();


                                                                if (ret)
                                                                {
                                                                    // After YES, the multiplier is the shortfall, not
                                                                    // the offer units present. With 3 groups, 1 offer
                                                                    // unit, a unit price of 10 and DiscValue 50, the
                                                                    // discount is (3 - 1) * 5 = 10.
                                                                    discountAmt = (applyToBeQty - varOffferProduct.ItemCount) * (itemMRPWithPurchaseQty * (lstitemPromoData.FirstOrDefault().DiscValue / 100));
                                                                }
                                                                else
                                                                {
                                                                    // Declining re-enables payment and returns false.
                                                                    // Earlier passes have already changed line prices.
                                                                    fs.PaymentButtonEnableDisable = true;
                                                                    return false;
                                                                }


                                                            }

                                                            // The offer line's price and TotalSum move by the
                                                            // same amount, and the offer line carries the
                                                            // discount tags.
                                                            TotalSum -= varOffferProduct.SelectedItemPrice;
                                                            varOffferProduct.SelectedItemPrice -= discountAmt;
                                                            TotalSum += varOffferProduct.SelectedItemPrice;
                                                            varOffferProduct.PromoDiscAmount = discountAmt;
                                                            varOffferProduct.ItemType = "Promo";
                                                            varOffferProduct.ItemPromoType = "discount";
                                                            varOffferProduct.PromoCondition = true;
                                                        }
                                                        else
                                                        {
                                                            // This is the flat-amount form of the different-item
                                                            // discount, applied to the offer line.
                                                            decimal discount_amt = 0;
                                                            decimal applyToBeQty = System.Math.Floor(lstitems.ItemCount / lstitemPromoData.FirstOrDefault().PurchaseQty);
                                                            decimal itemMRPWithPurchaseQty = System.Convert.ToDecimal(lstitems.ItemPrice) * (decimal.One);
                                                            if (varOffferProduct.ItemCount >= applyToBeQty)//check no of Offer items added to basket is greater than apply to be qty
                                                            {
                                                                // Each complete purchase group adds DiscValue once.
                                                                // With 3 groups and DiscValue 2, the discount is 6.
                                                                discount_amt = applyToBeQty * (lstitemPromoData.FirstOrDefault().DiscValue);
                                                            }
                                                            else
                                                            {
                                                                var varOffferProductSKU = FlexiLocalDBController.Instance.GetSingleSKUFull(varPromoDetail.OfferProductCode);
                                                                string msg = $"{ lstitems.LongDesc.ToUpper()} having Offer item(## { varOffferProductSKU.SkuLongName.ToUpper()} ##).There is less { applyToBeQty - varOffferProduct.ItemCount} quantity for  { varOffferProductSKU.SkuLongName.ToUpper()} .Do you want to continue with less Quantity?";

                                                                var ret = await new Popup_View(pv.ClearMethod("Alert!", msg, "YES", "NO")).Show();

                                                                if (ret)
                                                                {
                                                                    // After YES, DiscValue is multiplied by the
                                                                    // shortfall. With 3 groups and 1 offer unit, the
                                                                    // discount is 2 * DiscValue.
                                                                    discount_amt = (applyToBeQty - varOffferProduct.ItemCount) * (lstitemPromoData.FirstOrDefault().DiscValue);
                                                                }
                                                                else
                                                                {
                                                                    fs.PaymentButtonEnableDisable = true;
                                                                    return false;
                                                                }


                                                            }

                                                            TotalSum -= varOffferProduct.SelectedItemPrice;
                                                            varOffferProduct.SelectedItemPrice -= discount_amt;
                                                            TotalSum += varOffferProduct.SelectedItemPrice;
                                                            varOffferProduct.PromoDiscAmount = discount_amt;
                                                            varOffferProduct.ItemType = "Promo";
                                                            varOffferProduct.ItemPromoType = "discount";
                                                            varOffferProduct.PromoCondition = true;
                                                        }

                                                        #endregion
                                                    }
                                                }
                                                else
                                                {
                                                    // The offer product is not in the cart, so its name
                                                    // is fetched to warn the user.
                                                    var varOffferProductSKU = FlexiLocalDBController.Instance.GetSingleSKUFull(varPromoDetail.OfferProductCode);
                                                    string msg = $"{ lstitems.LongDesc.ToUpper()} having Offer item(## { varOffferProductSKU.SkuLongName.ToUpper()} ##).Do You Want to Continue without Offer Item?";
                                                    // YES goes on to the next cart line with no discount
                                                    // for this promo. NO stops the run.
                                                    var ret = await new Popup_View(pv.ClearMethod("Alert!", msg, "YES", "NO")).Show();
                                                    if (!ret)
                                                    {
                                                        fs.PaymentButtonEnableDisable = true;
                                                        return false;
                                                    }
                                                }
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            // Logs the different-item failure with the SKU. Like
                                            // the other catch blocks, it returns false.
                                            fs.PaymentButtonEnableDisable = true;
                                            AuditController.AuditLog("Lordalia Payment", "Exception at Different Item Discount Promo Condition " +
                                                "  with Skucode(" + lstitems.SkuCode.ToLower() + ") and error Msg : " + ex.Message, null);
                                            return false;
                                        }

                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Covers failures in the discount lookup or the first-row check. The BOGO pass
                    // is then skipped.
                    fs.PaymentButtonEnableDisable = true;
                    AuditController.AuditLog("Lordalia Payment", "Exception at Discount Promo Condition with error Msg : " + ex.Message, null);
                    return false;
                }


                #endregion

                #region Bogo Offer

                try
                {
                    //Find Bogo Type
                    var DiscountPromoData = GetAdvancedPromosDataFromLocalDB("bogo");
                    // The BOGO promotions are held in a variable named like the discount one, but
                    // they come from the "bogo" lookup. The first-row type check gates the pass
                    // here too.
                    if (DiscountPromoData.Count() > 0 && DiscountPromoData.FirstOrDefault().PromosType.ToLower() == "bogo")//check count > 0, then check 1st offer is Bogo
                    {
                        //Check Offer available..if the item buy count above offer item count,
                        foreach (CartItem lstitems in itemsSelected)
                        {
                            // Matches rows by purchased or offer SKU, the same way as the discount
                            // pass.
                            var lstitemPromoData = DiscountPromoData.Where(a => a.ProductCode.ToLower() == lstitems.SkuCode.ToLower() || a.OfferProductCode.ToLower() == lstitems.SkuCode.ToLower()).ToList();
                            if (lstitemPromoData.Count() > 0) // if count > 0, then check current Item is available this Offer Item
                            {
                                if (lstitems.SkuCode.ToLower() == lstitemPromoData.FirstOrDefault().ProductCode.ToLower() || lstitems.SkuCode.ToLower() == lstitemPromoData.FirstOrDefault().OfferProductCode.ToLower())//check current Item  skucode is available in this bogo peomtion
                                {
                                    // Same-item BOGO gives units of the purchased line back free.
                                    // Different-item BOGO frees units of another line.
                                    if (lstitemPromoData.FirstOrDefault().ProductCode.ToLower() == lstitemPromoData.FirstOrDefault().OfferProductCode.ToLower())//find Bogo Discount on SameItem
                                    {
                                        #region Same Item Bogo Promo Condition

                                        // The line needs strictly more than PurchaseQty units,
                                        // which is stricter than the discount pass's
                                        // greater-or-equal test. This block has no inner try, so a
                                        // failure here is caught by the pass-level catch.
                                        if (lstitems.ItemCount > lstitemPromoData.FirstOrDefault().PurchaseQty)//check no of items added to basket is greater than required no of items
                                        {
                                            // One full deal needs the paid units plus the free
                                            // units. With PurchaseQty 2 and BogoQty 1, each deal
                                            // uses 3 units.
                                            decimal TotalMatchingPromos = lstitemPromoData.FirstOrDefault().PurchaseQty + lstitemPromoData.FirstOrDefault().BogoQty;

                                            decimal BogoQty = 0;
                                            // Adds BogoQty for each complete deal that fits in
                                            // ItemCount. With 7 units and a deal size of 3: i=1
                                            // fits (3), i=2 fits (6), i=3 does not (9), so BogoQty
                                            // becomes 2.
                                            for (int i = 1; i < lstitems.ItemCount; i++)
                                            {
                                                if (i * TotalMatchingPromos <= lstitems.ItemCount)
                                                    BogoQty += lstitemPromoData.FirstOrDefault().BogoQty;
                                                else
                                                    break;
                                            }

                                            // The price is saved first so the actual reduction can
                                            // be worked out afterwards.
                                            decimal beforeChangePrice = lstitems.SelectedItemPrice;
                                            TotalSum -= lstitems.SelectedItemPrice;

                                            // Each free unit takes off one unit price. With 2 free
                                            // units at 10, the line drops by 20.
                                            lstitems.SelectedItemPrice -= (BogoQty * System.Convert.ToDecimal(lstitems.ItemPrice));

                                            TotalSum += lstitems.SelectedItemPrice;
                                            // Apply BOGO Promo Logic
                                            if (beforeChangePrice != lstitems.SelectedItemPrice)
                                            {
                                                // The tags are set only when the price actually
                                                // changed, so a line with no complete deal stays
                                                // untagged. The discount amount is the difference
                                                // between the saved and new prices.
                                                lstitems.PromoDiscAmount = beforeChangePrice - lstitems.SelectedItemPrice;
                                                lstitems.ItemType = "Promo";
                                                lstitems.ItemPromoType = "bogo";
                                                lstitems.PromoCondition = true;
                                            }
                                        }

                                        #endregion
                                    }
                                    else //find Bogo Discount Different Item
                                    {
                                        #region Different Item Bogo Promo Condition
                                        try
                                        {
                                            // As in the discount pass, only the purchased
                                            // product's line acts. The offer line is changed on
                                            // its behalf.
                                            if (lstitemPromoData.FirstOrDefault().ProductCode.ToLower() == lstitems.SkuCode.ToLower())// search current item (item) , WHERE (it is present as the product code)
                                            {
                                                var varPromoDetail = lstitemPromoData.FirstOrDefault();

                                                // Finds the first cart line whose SKU equals the
                                                // offer product code.
                                                CartItem varOffferProduct = itemsSelected.Where(a => a.SkuCode.ToLower() == lstitemPromoData.FirstOrDefault().OfferProductCode.ToLower()).FirstOrDefault(); // Now added (item) is serachng for the Offer Product exists in cart or not

                                                if (varOffferProduct != null)
                                                {
                                                    // BeforeItemCount on the offer line counts the units
                                                    // still available to be freed. Both the
                                                    // paid-quantity minimum and the BogoQty minimum must
                                                    // hold.
                                                    if (lstitems.ItemCount >= varPromoDetail.PurchaseQty && varOffferProduct.BeforeItemCount >= varPromoDetail.BogoQty)
                                                    {
                                                        //promot Product
                                                        decimal discount_amt = System.Math.Floor(lstitems.ItemCount / varPromoDetail.PurchaseQty);

                                                        // Caps the free units at those still available. With
                                                        // 2 earned and only 1 available, 1 unit is freed.
                                                        if (discount_amt >= varOffferProduct.BeforeItemCount)
                                                            discount_amt = varOffferProduct.BeforeItemCount;

                                                        // Free units times the offer product's unit price.
                                                        decimal updatePrice = System.Convert.ToDecimal(varOffferProduct.ItemPrice) * (System.Convert.ToDecimal(discount_amt));

                                                        // Uses -= and += so that several purchased lines
                                                        // sharing one offer product each add their share to
                                                        // that offer line.
                                                        varOffferProduct.SelectedItemPrice -= updatePrice;
                                                        varOffferProduct.PromoDiscAmount += updatePrice;

                                                        // Reducing BeforeItemCount stops later purchased
                                                        // lines from freeing the same offer units again.
                                                        varOffferProduct.BeforeItemCount -= discount_amt;
                                                        TotalSum -= varOffferProduct.PromoDiscAmount;

                                                        varOffferProduct.ItemType = "Promo";
                                                        varOffferProduct.ItemPromoType = "bogo";
                                                        varOffferProduct.PromoCondition = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // With no offer line in the cart, the code collects
                                                    // every promo in the shared PromosLocalList that has
                                                    // this offer product, so the prompt can name each
                                                    // product that offers it.
                                                    SKUDetailsLocal varOffferProductSKU;
                                                    SKUDetailsLocal varMatched_OffferProductSKU = null;
                                                    var matchedOffer = Lordalia.Portable.DB.FlexiLocalDBController.PromosLocalList.Where(a => a.OfferProductCode.ToLower() == varPromoDetail.OfferProductCode.ToLower());
                                                    string msg = "";
                                                    if (matchedOffer.Count() > 0)
                                                    {
                                                        foreach (var offers in matchedOffer)
                                                        {
                                                            varMatched_OffferProductSKU = FlexiLocalDBController.Instance.GetSingleSKUFull(offers.ProductCode);
                                                            // Each name is added with a leading comma, so the
                                                            // list text starts with a comma.
                                                            msg += ","+ varMatched_OffferProductSKU.SkuLongName;
                                                        }
                                                    }
                                                    // The offer product's name is fetched from the first
                                                    // matching promo for the prompt.
                                                    varOffferProductSKU = FlexiLocalDBController.Instance.GetSingleSKUFull(matchedOffer.FirstOrDefault().OfferProductCode);
                                                    // YES moves on without the free item. NO re-enables
                                                    // payment and ends the run.
                                                    var ret = await new Popup_View(pv.ClearMethod("Alert!", msg.ToUpper() + " having Offer item(## " + varOffferProductSKU.SkuLongName.ToUpper() + " ##).Do You Want to Continue without Offer Item?", "YES", "NO")).Show();
                                                    if (!ret)
                                                    {
                                                        fs.PaymentButtonEnableDisable = true;
                                                        return false;
                                                    }
                                                }


                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            // Logs the SKU for a failure in the different-item
                                            // BOGO branch, then returns false.
                                            fs.PaymentButtonEnableDisable = true;
                                            // The log uses the "Lordalia Sales" source, unlike the
                                            // payment source used in the discount passes.
                                            AuditController.AuditLog("Lordalia Sales", "Exception at Different Item Bogo Condition with Skucode(" + lstitems.SkuCode.ToLower() + ") and error Msg : " + ex.Message, null);
                                            return false;
                                        }

                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Catches BOGO failures outside the different-item block, including the
                    // same-item branch, and logs them under a lowercase "sales" source.
                    fs.PaymentButtonEnableDisable = true;
                    AuditController.AuditLog("Lordalia sales", "Exception at Bogo Promo Condition with error " + ex.Message, null);
                    return false;
                }


                #endregion
                // This is reached only when no pass returned early; the cart's total follows the discounted lines.
                fs.CalculateTotal();
                // True means every pass finished and the view model has recalculated the total
                // from the updated line prices.
                return true;
            }
            catch (System.Exception ex)
            {
                // The outer catch handles anything the pass-level catches did not. It logs the
                // error and re-enables the payment button.
                AuditController.AuditLog("Lordalia Sales", "Exception at BogoandDiscountPromoLogic method with error msg : " + ex.Message, null);
                fs.PaymentButtonEnableDisable = true;
                return false;
            }
        }
    }
}
