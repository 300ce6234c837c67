/*
 * Backs the detail popup for one cart line. PopupItemModel copies a CartItem into bindable
 * properties, reads stock and open-rate data for its SKU, and builds a promotion sentence from the
 * local promo list. Its ItemPrice, ItemCount and Discount setters each recompute SelectedItemPrice
 * from price and count; the last two also apply the discount. Price edits need the signed-in
 * user's "price" access whenever CheckPrice has been switched on by a MessagingCenter message.
 * Popup_ViewModel holds the text and buttons of one alert popup and also builds them:
 * PopupAlertMethod, ClearMethod and PopupChangeMethodAsync each fill a fresh instance, and its
 * commands close the topmost popup.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// The constructor reads the CartItem once. Apart from SubItemList, which is assigned the
    /// CartItem's own collection, its values are copied into this model's fields.
    /// </summary>
    public class PopupItemModel : ViewModelBase
    {
        string header;
        private bool isDone;
        int subTotal;
        /// <summary>
        /// These public fields back ItemCount and Discount. Writing them directly changes the value
        /// without recomputing SelectedItemPrice and without raising change notifications.
        /// </summary>
        public decimal itemCount;
        public decimal discount;
        bool displayArrowImage;
        
        decimal itemCountDec;
        bool validItempriceorNot;


        /// <summary>
        /// Independent of itemCount: setting it changes neither the quantity nor the total.
        /// </summary>
        public decimal ItemCountDec
        {
            get { return itemCountDec; }
            set
            {
                if (itemCountDec != value)
                {
                    itemCountDec = value;
                    OnPropertyChanged(nameof(ItemCountDec));
                }
            }
        }

        public bool ValidItempriceorNot
        {
            get { return validItempriceorNot; }
            set
            {
                if (validItempriceorNot != value)
                {
                    validItempriceorNot = value;
                    OnPropertyChanged(nameof(ValidItempriceorNot));
                }
            }
        }
        //Short Title
        string shortTitle;

        public string ShortTitle
        {
            get { return shortTitle; }
            set
            {
                if (shortTitle != value)
                {
                    shortTitle = value;
                    OnPropertyChanged(nameof(ShortTitle));
                }
            }
        }

        public string Header
        {
            get { return header; }
            set
            {
                if (header != value)
                {
                    header = value;
                    OnPropertyChanged(nameof(Header));
                }
            }
        }

        int lineNo;

        public int LineNo
        {
            get { return lineNo; }
            set
            {
                if (lineNo != value)
                {
                    lineNo = value;
                    OnPropertyChanged(nameof(LineNo));
                }
            }
        }

        string imageName;
        public string ImageName { get { return imageName; } set { imageName = value; OnPropertyChanged(nameof(ImageName)); } }
        string vendorName;
        public string VendorName { get { return vendorName; } set { vendorName = value; OnPropertyChanged(nameof(VendorName)); } }


        string longTitle;
        public string LongTitle
        {
            get { return longTitle; }
            set
            {
                if (longTitle != value)
                {
                    longTitle = value;
                    OnPropertyChanged(nameof(LongTitle));
                }
            }
        }

        string longDesc;
        public string LongDesc
        {
            get { return longDesc; }
            set
            {
                if (longDesc != value)
                {
                    longDesc = value;
                    OnPropertyChanged(nameof(LongDesc));
                }
            }
        }

        string shortDesc;

        public string ShortDesc
        {
            get { return shortDesc; }
            set
            {
                if (shortDesc != value)
                {
                    shortDesc = value;
                    OnPropertyChanged(nameof(ShortDesc));
                }
            }
        }

        string itemSelectColor;

        CartItem lstItem;

        /// <summary>
        /// The constructor never assigns this, so it stays null unless a caller sets it.
        /// </summary>
        public CartItem LstItem
        {
            get { return lstItem; }
            set
            {
                if (lstItem != value)
                {
                    lstItem = value;
                    OnPropertyChanged(nameof(LstItem));
                }
            }
        }

        string name;

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        string skuCode;

        public string SkuCode
        {
            get { return skuCode; }
            set
            {
                if (skuCode != value)
                {
                    skuCode = value;
                    OnPropertyChanged(nameof(SkuCode));
                }
            }
        }

        string imagePath;
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                if (imagePath != value)
                {
                    imagePath = value;
                    OnPropertyChanged(nameof(ImagePath));
                }
            }
        }

        decimal defaultItemPrice;
        /// <summary>
        /// The price the line had when the popup opened. ItemPrice goes back to it whenever a price
        /// edit is refused.
        /// </summary>
        public decimal DefaultItemPrice { get { return defaultItemPrice; } set { if (defaultItemPrice != value) { defaultItemPrice = value; OnPropertyChanged(nameof(DefaultItemPrice)); } } }

        string eanCode;
        public string EanCode { get { return eanCode; } set { if (eanCode != value) { eanCode = value; OnPropertyChanged(nameof(EanCode)); } } }

        decimal itemPrice;
        public decimal ItemPrice
        {
            get { return itemPrice; }
            set
            {
                // An equal value skips everything, including the access check, so re-entering the
                // current price never triggers a prompt.
                if (itemPrice != value)
                {
                    try
                    {
                        // CheckPrice decides whether a price edit needs the user's access right.
                        // It is false until a "CheckPrice" message arrives.
                        if (CheckPrice)
                        {
                            // Matches access entries for the current user whose sub-module name is
                            // "price" in any letter case and that grant access. The next test
                            // repeats the IsAccess filter, so any single match counts as access.
                            var hasAccess = from a in Lordalia.Portable.DB.FlexiLocalDBController.UserAccessList where a.UserId == Lordalia.Portable.DB.FlexiLocalDBController.UserInfo.UserId && a.SubModuleName.ToLower() == "price" && a.IsAccess == true select a;
                            if (hasAccess.Count() > 0 && hasAccess.FirstOrDefault().IsAccess)
                            {
                                itemPrice = value;
                                if (Convert.ToDecimal(ItemPrice) > 0)
                                {
                                    // The total here is price × count with no discount applied;
                                    // for example, 4.00 at count 3 gives 12.00, even if a discount
                                    // was set earlier.
                                    selectedItemPrice = Convert.ToDecimal((Convert.ToDecimal(ItemPrice) * itemCount).ToString());
                                    OnPropertyChanged(nameof(SelectedItemPrice));
                                    OnPropertyChanged(nameof(ItemCount));
                                }
                                else
                                {
                                    // A zero or negative price is refused. The alert is shown
                                    // without waiting for it, the price returns to
                                    // DefaultItemPrice, the total is rebuilt from that price, and
                                    // raising ItemPrice makes the bound entry show the restored
                                    // value.
                                    pv.PopupAlertMethod("Oops", "Invalid Entry,Price should be greater than 0", "Return");
                                    itemPrice = DefaultItemPrice;
                                    selectedItemPrice = Convert.ToDecimal((Convert.ToDecimal(ItemPrice) * itemCount).ToString());
                                    OnPropertyChanged(nameof(SelectedItemPrice));
                                    OnPropertyChanged(nameof(ItemCount));
                                    OnPropertyChanged(nameof(ItemPrice));
                                }
                            }
                            else
                            {
                                // Without access the edit is undone the same way, and then
                                // CallUserPopup offers to switch user. That method is async void,
                                // so this setter returns before the user chooses.
                                itemPrice = DefaultItemPrice;
                                selectedItemPrice = Convert.ToDecimal((Convert.ToDecimal(ItemPrice) * itemCount).ToString());
                                OnPropertyChanged(nameof(SelectedItemPrice));
                                OnPropertyChanged(nameof(ItemCount));
                                OnPropertyChanged(nameof(ItemPrice));
                                CallUserPopup();
                            }
                        }
                        else
                        {
                            // With the check off, any value is stored, zero and negative ones
                            // included.
                            itemPrice = value;

                            selectedItemPrice = Convert.ToDecimal((Convert.ToDecimal(ItemPrice) * itemCount).ToString());
                            OnPropertyChanged(nameof(SelectedItemPrice));
                            OnPropertyChanged(nameof(ItemCount));
                        }

                    }
                    catch (Exception ex)
                    { }
                }
            }
        }

        /// <summary>
        /// Builds a two-button dialog through the pv field's ClearMethod and waits for Show; a true
        /// result opens UserAccessPopup for the "Price" module. The local pv shadows the field, so
        /// this.pv is the factory and pv is the view. Exceptions are swallowed because an async
        /// void method has no caller to receive them.
        /// </summary>
        public async void CallUserPopup()
        {
            try
            {
                Popup_View pv = new Popup_View(this.pv.ClearMethod("No Access", "You donot have a permission to edit Item Price", "Login with other user", "Return"));
                if (await pv.Show())
                {
                    await PopupNavigation.Instance.PushAsync(new UserAccessPopup(new UserAccessPopupModel("Price")));
                }

            }
            catch (Exception ex)
            { }
        }

        decimal selectedItemPrice;
        /// <summary>
        /// The discounted line total shown in the popup. The setters below write the field directly
        /// and raise its notification themselves.
        /// </summary>
        public decimal SelectedItemPrice { get { return selectedItemPrice; } set { if (selectedItemPrice != value) { selectedItemPrice = value; OnPropertyChanged(nameof(SelectedItemPrice)); } } }

        public decimal ItemCount
        {
            get { return itemCount; }
            set
            {
                // An unchanged count does nothing. Assigning 0 on a new model therefore leaves the
                // total as it was.
                if (itemCount != value)
                {
                    try
                    {
                        itemCount = value;
                        // A quantity change recomputes the total as price × count less the
                        // discount, for example 4.00 × 2 = 8.00 with no discount. A discount set
                        // earlier is kept in the total.
                        var realprice = Convert.ToDecimal(ItemPrice) * itemCount;
                        selectedItemPrice = realprice - realprice * DiscountRate();
                        OnPropertyChanged(nameof(SelectedItemPrice));
                        OnPropertyChanged(nameof(ItemCount));
                    }
                    catch (Exception ex)
                    { }
                }
            }
        }

        public decimal Discount
        {
            get { return discount; }
            set
            {
                // A repeated discount value is skipped, so assigning 0 on a new model leaves the
                // undiscounted total in place.
                if (discount != value)
                {
                    try
                    {
                        discount = value;
                        string discountpercent = "0.0";
                        // The test is on the string length. So 5 gives "0.05", which is 5%, while
                        // 5.0 has three characters and goes through the division instead: 5.0 /
                        // 100 = 0.050. A two-digit value such as 10 goes through the division as
                        // well.
                        if (value.ToString().Length == 1)
                        {
                            discountpercent = "0.0" + value.ToString();
                        }
                        else
                        {
                            // A value of two or more characters is read as a percentage, so 10
                            // becomes 0.10.
                            discountpercent = (value / 100).ToString();
                        }
                        Convert.ToDecimal(discountpercent);
                        var discCalulation = Convert.ToDecimal(value).ToString();

                        // Worked case: price 4.00, count 2 and discount 10 give realprice 8.00 and
                        // a final 8.00 − 8.00 × 0.10 = 7.20.
                        var realprice = Convert.ToDecimal(Convert.ToDecimal(ItemPrice) * itemCount);

                        decimal displayfinalprice = Convert.ToDecimal(realprice) - ((Convert.ToDecimal(realprice)) * Convert.ToDecimal(discountpercent));

                        selectedItemPrice = displayfinalprice;
                        OnPropertyChanged(nameof(SelectedItemPrice));
                        OnPropertyChanged(nameof(Discount));
                    }
                    catch (Exception ex)
                    { }
                }
            }
        }

        /// <summary>
        /// Uses the same conversion as the Discount setter, so ItemCount keeps the current discount
        /// in the total: 0 gives 0.00, 7 gives 0.07, and 15 gives 0.15.
        /// </summary>
        private decimal DiscountRate()
        {
            return discount.ToString().Length == 1 ? Convert.ToDecimal("0.0" + discount.ToString()) : discount / 100;
        }

        /// <summary>
        /// Quantity on hand as text, taken from the SKU record in the constructor. It is "0" when
        /// that record's QOH is null.
        /// </summary>
        public string QOH { get { return qOH; } set { qOH = value; OnPropertyChanged("QOH"); } }
        string qOH;
        bool checkPrice;
        /// <summary>
        /// Set from the MessagingCenter subscription in the constructor. Until a message arrives it
        /// keeps the default false, so ItemPrice accepts any edit without checking access.
        /// </summary>
        public bool CheckPrice { get { return checkPrice; } set { checkPrice = value; OnPropertyChanged(nameof(CheckPrice)); } }

        string batchNo;
        public string BatchNo { get { return batchNo; } set { batchNo = value; OnPropertyChanged(nameof(BatchNo)); } }

        bool openRatePrice;
        public bool OpenRatePrice
        { get { return openRatePrice; } set { openRatePrice = value; OnPropertyChanged(nameof(OpenRatePrice)); } }


        System.Collections.ObjectModel.ObservableCollection<CMYSUBItemDisplay> subItemList;
        /// <summary>
        /// The constructor assigns the CartItem's collection reference rather than a copy, so items
        /// added or removed through either one are seen by both.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CMYSUBItemDisplay> SubItemList
        {
            get { return subItemList; }
            set
            {
                subItemList = value;
                OnPropertyChanged(nameof(SubItemList));
            }
        }

        string promoTextDisplay;
        /// <summary>
        /// Built by the constructor. It stays null when the promo code matches no promo row, and it
        /// is set to empty when the line has no promo code.
        /// </summary>
        public string PromoTextDisplay
        {
            get { return promoTextDisplay; }
            set
            {
                promoTextDisplay = value;
                OnPropertyChanged(nameof(PromoTextDisplay));
            }
        }
        string promoCode;
        public string PromoCode
        {
            get { return promoCode; }
            set
            {
                if (promoCode != value)
                {
                    promoCode = value;
                    OnPropertyChanged(nameof(PromoCode));
                }
            }
        }

        string multiPriceId;
        public string MultiPriceId
        {
            get { return multiPriceId; }
            set
            {
                if (multiPriceId != value)
                {
                    multiPriceId = value;
                    OnPropertyChanged(nameof(MultiPriceId));
                }
            }
        }


        string currencyType;



        public string CurrencyType
        {
            get { return currencyType; }
            set
            {
                if (currencyType != value)
                {
                    currencyType = value;
                    OnPropertyChanged(nameof(CurrencyType));
                }
            }
        }

        bool detailSaveVisibility;
        public bool DetailSaveVisibility { get { return detailSaveVisibility; } set { detailSaveVisibility = value; OnPropertyChanged(nameof(DetailSaveVisibility)); } }


        bool promoVisibility;
        public bool PromoVisibility { get { return promoVisibility; } set { promoVisibility = value; OnPropertyChanged(nameof(PromoVisibility)); } }


        /// <summary>
        /// One alert helper per item model. It raises the invalid-price alert and builds the
        /// no-access dialog.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// Copies the cart line, then loads SKU data and promo text. Any exception ends the
        /// constructor early without notice, leaving every later property at its default.
        /// </summary>
        public PopupItemModel(CartItem lst)
        {
            try
            {
                // Every popup instance subscribes to the same "LORDALIA"/"CheckPrice" message and
                // updates its own CheckPrice when it arrives.
                MessagingCenter.Subscribe<string, bool>("LORDALIA", "CheckPrice", (sender, arg) =>
                {
                    CheckPrice = arg;

                });

                DetailSaveVisibility = true;
                // DefaultItemPrice is set before ItemPrice, so a refused price edit has the
                // original value to fall back to.
                DefaultItemPrice = Convert.ToDecimal(lst.ItemPrice);
                Header = lst.Header;
                // This is only a starting value. Unless the price is 0, the ItemPrice assignment
                // below recomputes the total while itemCount is still 0, which gives 0. A non-zero
                // ItemCount then replaces it with price × count.
                SelectedItemPrice = Convert.ToDecimal(lst.SelectedItemPrice);
                ShortTitle = lst.ShortTitle;
                ShortDesc = lst.ShortDesc;
                LongTitle = lst.LongTitle;
                LongDesc = lst.LongDesc;
                ImageName = lst.ImageName;
                SkuCode = lst.SkuCode;
                ItemPrice = Convert.ToDecimal(lst.ItemPrice);
                // The count falls back to 0 when its string form is null or blank.
                ItemCount = string.IsNullOrWhiteSpace(Convert.ToString(lst.ItemCount)) ? 0 : lst.ItemCount;
                // Discount is assigned after ItemPrice and ItemCount, so it applies to their
                // total.
                Discount = lst.Discount;
                // The SKU code is lower-cased for this lookup. QOH and OpenRatePrice both read
                // from this one record.
                var skuDetails = Lordalia.Portable.DB.FlexiLocalDBController.Instance.GetSingleSKUFull(lst.SkuCode.ToLower());
                VendorName = string.Empty;
                QOH = skuDetails.QOH == null ? "0" : skuDetails.QOH.ToString();
                SubItemList = lst.SubItemList;
                MultiPriceId = lst.MultiPriceId;
                OpenRatePrice = Convert.ToBoolean(skuDetails.OpenRate);
                BatchNo = lst.BatchNo;
                // This assigns the field, so no LineNo change notification is raised here.
                lineNo = lst.LineNo;
                CurrencyType = lst.CurrencyType;
                EanCode = lst.EanCode;
                PromoVisibility = false;
                // A promo code that is null, empty or "0" counts as no promo.
                if (!string.IsNullOrEmpty(lst.PromoCode) && lst.PromoCode != "0")
                {
                    PromoVisibility = true;
                    // Only the first promo row with this code decides the type and most of the
                    // wording. If there is no such row, PromoVisibility stays true but no text is
                    // set.
                    var Promos = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == lst.PromoCode).FirstOrDefault();
                    if (Promos != null)
                    {
                        string ProductName = "";
                        // Type names are compared in lower case. A type other than bogo, discount,
                        // threshold, multi pack or lot leaves the text unset.
                        if (Promos.PromosType.ToLower() == "bogo")
                        {
                            // A bogo promo first looks for rows that offer this SKU as the free
                            // item. Each such row adds one line naming the product to buy, and
                            // after them the constructor returns.
                            var proData = FlexiLocalDBController.PromosLocalList.Where(a => a.OfferProductCode.ToLower() == SkuCode.ToLower());
                            if (proData.Count() > 0)
                            {
                                // On a new model this += starts from null, which string
                                // concatenation treats as empty.
                                PromoTextDisplay += "This item has Bogo promo \n";
                                foreach (var item in proData)
                                {
                                    ProductName = FlexiLocalDBController.Instance.GetSingleSKUFull(item.ProductCode).SkuLongName;
                                    PromoTextDisplay += item.PromoName + " on Purchase " + ProductName + " Quantity " + Promos.PurchaseQty.ToString() + " Get " + item.BogoQty.ToString() + " Free Item " + GetSKUName(Promos.OfferProductCode) + " ,\n ";
                                }
                                return;
                            }
                            // When this SKU is not the free item of any row, one sentence
                            // describes the promo from its first row, with this item as the one
                            // bought.
                            PromoTextDisplay = "This item has Bogo promo " + Promos.PromoName + " on Purchase " + GetSKUName(Promos.ProductCode) + " Quantity " + Promos.PurchaseQty.ToString() + " Get " + Promos.BogoQty.ToString() + " Free Item " + GetSKUName(Promos.OfferProductCode);

                        }
                        else if (Promos.PromosType.ToLower() == "discount")
                        {
                            // Value and percentage offers differ only in wording and the "%" sign.
                            // The amount comes from DiscValue in both.
                            if (Promos.OfferType.ToLower() == "value")
                            {
                                PromoTextDisplay = "This item has Value Discount promo " + Promos.PromoName + " on Purchase " + GetSKUName(Promos.ProductCode) + " with Quantity " + Promos.PurchaseQty.ToString() + " Get " + Promos.DiscValue.ToString() + " discount value on " + GetSKUName(Promos.OfferProductCode);
                            }
                            if (Promos.OfferType.ToLower() == "percentage")
                            {
                                PromoTextDisplay = "This item has Percentage Discount promo " + Promos.PromoName + " on Purchase " + GetSKUName(Promos.ProductCode) + " with Quantity " + Promos.PurchaseQty.ToString() + " Get " + Promos.DiscValue.ToString() + " % discount value on " + GetSKUName(Promos.OfferProductCode);
                            }
                        }
                        else if (Promos.PromosType.ToLower() == "threshold")
                        {

                            // All rows sharing this promo code are listed with one product name
                            // each. The closing bill value and discount are read from the first
                            // row, with the bill value taken from its OfferProductCode field.
                            var thrPromos = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == lst.PromoCode);
                            if (Promos.OfferType.ToLower() == "value")
                            {
                                PromoTextDisplay = "This item has Value Threshold promo " + Promos.PromoName + " on Purchase " + GetSKUName(Promos.ProductCode) + " with ";
                                if (thrPromos.Count() > 0)
                                {
                                    foreach (var at in thrPromos)
                                    {
                                        var getItemName = FlexiLocalDBController.Instance.GetSingleSKUFull(at.ProductCode);
                                        if (getItemName != null)
                                        {
                                            // A missing SKU record falls back to the row's product
                                            // code.
                                            PromoTextDisplay = PromoTextDisplay + " " + getItemName.SkuShortName + ", ";

                                        }
                                        else
                                        {
                                            PromoTextDisplay = PromoTextDisplay + " " + at.ProductCode + ", ";
                                        }
                                    }

                                    PromoTextDisplay = PromoTextDisplay + " with BillVaue =" + thrPromos.FirstOrDefault().OfferProductCode + ". You Will Get " + thrPromos.FirstOrDefault().DiscValue.ToString() + " Discount ";
                                }
                            }
                            if (Promos.OfferType.ToLower() == "percentage")
                            {
                                PromoTextDisplay = "This item has Percentage Threshold promo " + Promos.PromoName + " on Purchase ";
                                if (thrPromos.Count() > 0)
                                {
                                    foreach (var at in thrPromos)
                                    {
                                        var getItemName = FlexiLocalDBController.Instance.GetSingleSKUFull(at.ProductCode);

                                        // Unlike the value branch, an empty short name also falls
                                        // back to the product code.
                                        if (getItemName != null && getItemName.SkuShortName != "")
                                        {
                                            PromoTextDisplay = PromoTextDisplay + " " + getItemName.SkuShortName + ", ";
                                        }
                                        else
                                        {
                                            PromoTextDisplay = PromoTextDisplay + " " + at.ProductCode + ", ";
                                        }
                                    }

                                    PromoTextDisplay = PromoTextDisplay + " with BillVaue =" + thrPromos.FirstOrDefault().OfferProductCode + ". You Will Get " + thrPromos.FirstOrDefault().DiscValue.ToString() + " % Discount";
                                }

                            }

                        }
                        else if (Promos.PromosType.ToLower() == "multi pack")
                        {

                            var mpPromos = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == lst.PromoCode);
                            PromoTextDisplay = "This item has Multi Pack promo " + Promos.PromoName + " on Purchase " + GetSKUName(Promos.ProductCode) + " with ";
                            if (mpPromos.Count() > 0)
                            {
                                foreach (var at in mpPromos)
                                {
                                    // Each row adds one quantity tier. For example, PurchaseQty 3
                                    // and DiscValue 5 add " 3 Qty =5 " followed by
                                    // App.CurrencyCode and " Discount,".
                                    PromoTextDisplay = PromoTextDisplay + " " + at.PurchaseQty.ToString() + " Qty =" + at.DiscValue.ToString() + " " + App.CurrencyCode + " Discount,";
                                }
                            }

                        }
                        else if (Promos.PromosType.ToLower() == "lot")
                        {
                            // Lot promos get a fixed sentence with no details.
                            PromoTextDisplay = "This item has a Lot promo ";
                        }

                    }
                }
                else
                {
                    PromoVisibility = false;
                    this.PromoTextDisplay = string.Empty;
                }
            }
            catch (Exception ex)
            { }
        }


        /// <summary>
        /// Returns the SKU's short name for the promo text. The code is passed as given, not
        /// lower-cased as in the constructor's lookup. Any exception during the lookup or the read
        /// gives an empty string.
        /// </summary>
        public string GetSKUName(string strSKuCode)
        {
            try
            {
                var skuDetails = Lordalia.Portable.DB.FlexiLocalDBController.Instance.GetSingleSKUFull(strSKuCode);

                return skuDetails.SkuShortName;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }

    /// <summary>
    /// Holds the heading, body, heading colour and three buttons of one alert popup. Its setters
    /// raise no change notifications, so values must be in place before the instance is given to a
    /// Popup_View; later changes are not pushed to an existing view.
    /// </summary>
    public class Popup_ViewModel : ViewModelBase
    {
        /// <summary>
        /// These fields are public, and the factory methods below write contenttext directly, which
        /// has the same effect as setting ContentText.
        /// </summary>
        public string headtext;
        public string contenttext;
        public string headcolor;
        private bool isyesvisible;
        private bool isnovisible;
        private bool isokvisible;
        private string btntext1;
        private string btntext2;
        private string btntext3;

        public string HeadText
        {
            get { return headtext; }
            set
            {
                headtext = value;

            }
        }

        public string ContentText
        {
            get { return contenttext; }
            set
            {
                contenttext = value;

            }
        }

        public string HeadColor
        {
            get { return headcolor; }
            set

            {
                headcolor = value;
            }
        }

        /// <summary>
        /// Each visibility flag pairs with the button text of the same number: BtnText1, BtnText2
        /// and BtnText3.
        /// </summary>
        public bool IsBtxt1Visible
        {
            get { return isyesvisible; }
            set
            {
                isyesvisible = value;

            }
        }

        public bool IsBtxt2Visible
        {
            get { return isnovisible; }
            set
            {
                isnovisible = value;

            }
        }

        public bool IsBtxt3Visible
        {
            get { return isokvisible; }
            set
            {
                isokvisible = value;

            }
        }

        public string BtnText1
        {
            get { return btntext1; }
            set
            {
                btntext1 = value;

            }
        }
        public string BtnText2
        {
            get { return btntext2; }
            set
            {
                btntext2 = value;

            }
        }
        public string BtnText3
        {
            get { return btntext3; }
            set
            {
                btntext3 = value;

            }
        }

        /// <summary>
        /// Shows a one-button alert whose button 2 closes it through Button2Command. The method
        /// does not wait for the user, and null arguments become empty strings.
        /// </summary>
        public async void PopupAlertMethod(string Alert, string Msg, string ConfirmMsg)
        {
            try
            {
                Popup_ViewModel ch = new Popup_ViewModel();
                ch.HeadText = Alert == null ? "" : Alert;
                ch.contenttext = Msg == null ? "" : Msg;
                // All three factory methods use this same heading colour.
                ch.HeadColor = "#9dc353";
                ch.IsBtxt1Visible = false;
                ch.IsBtxt2Visible = true;
                ch.IsBtxt3Visible = false;
                ch.BtnText2 = ConfirmMsg == null ? "" : ConfirmMsg;

                // The view is pushed straight onto the popup stack, with no result awaited, unlike
                // the Show call that CallUserPopup awaits.
                await PopupNavigation.Instance.PushAsync(new Popup_View(ch));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds, but does not show, a dialog with buttons 1 and 3; the caller wraps it in a
        /// Popup_View. Unlike PopupAlertMethod, null texts are passed through unchanged.
        /// </summary>
        public Popup_ViewModel ClearMethod(string Alert, string Msg, string B1Msg, string B3msg)
        {
            Popup_ViewModel ch = new Popup_ViewModel();

            try
            {

                ch.HeadText = Alert;
                ch.contenttext = Msg;
                ch.HeadColor = "#9dc353";
                ch.IsBtxt1Visible = true;
                ch.IsBtxt2Visible = false;
                ch.IsBtxt3Visible = true;
                ch.BtnText1 = B1Msg;
                ch.BtnText3 = B3msg;

                // For this one exact message, only button 1 stays visible, so no second choice is
                // offered.
                if (Msg == "Transaction Not At Started Can't Proceed for EOD")
                {
                    ch.IsBtxt3Visible = false;
                }

                return ch;
            }
            catch (Exception ex)
            {
                // The setters above are plain assignments, so this returns the same partly or
                // fully filled instance.
                return ch;
            }
        }

        /// <summary>
        /// Each read creates a new Command that removes whatever popup is on top of the
        /// PopupNavigation stack, which is the alert when it is the topmost page.
        /// </summary>
        public Command Button2Command
        {
            get
            {

                return new Command(async () =>

                {
                    try
                    {
                        // Any exception from the pop is swallowed.
                        await PopupNavigation.Instance.PopAsync();
                    }
                    catch (Exception ex)
                    { }
                });
            }
        }

        /// <summary>
        /// Button 3's command, like Button2Command: it pops the topmost popup.
        /// </summary>
        public Command Button3Command
        {
            get
            {
                // A new Command is created on every read, as with Button2Command.
                return new Command(async () =>
                {
                    try
                    {
                        await PopupNavigation.Instance.PopAsync();
                    }
                    catch (Exception ex)
                    { }
                });
            }
        }

        /// <summary>
        /// Shows an alert whose one button (button 1) closes it and then runs onClosed, so the
        /// caller's change is made only once the cashier has read the alert.
        /// </summary>
        public async System.Threading.Tasks.Task PopupChangeMethodAsync(string Title, string Message, Action<bool> onClosed)
        {
            // Only button 1 is turned on; buttons 2 and 3 keep their default hidden state.
            try
            {
                Popup_ViewModel ch = new Popup_ViewModel();
                ch.HeadText = Title;
                ch.contenttext = Message;
                ch.HeadColor = "#9dc353";
                ch.IsBtxt1Visible = true;
                ch.BtnText1 = "Ok";
                // The result of Show is passed on unchanged. If Show or onClosed throws, the
                // exception is swallowed and the returned task still completes normally.
                onClosed(await new Popup_View(ch).Show());
            }
            catch (Exception ex)
            {
            }
        }
    }
}
