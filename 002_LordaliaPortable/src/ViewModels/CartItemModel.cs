/*
 * A bindable shopping-cart line. Every setter stores into a backing field and raises
 * OnPropertyChanged from ViewModelBase so bound views refresh. The line total SelectedItemPrice is
 * derived from the ItemPrice text times ItemCount. The constructors compute it up front, and the
 * ItemCount setter recomputes it when the count changes. IsDone and DisplayArrowImage share one
 * field as opposite values, and each raises both notifications. The constructors differ in that
 * the first writes some fields directly, which raises no events, while the others go through the
 * setters.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{

    public class CartItem : ViewModelBase
    {
        
        /// <summary>
        /// Backing field for Header. The first constructor writes it directly, so no Header
        /// notification is raised there.
        /// </summary>
        string header;
        /// <summary>
        /// Like most properties in the upper part of this class, the setter compares with the
        /// current value and raises ShortTitle only on a real change. The string comparison is by
        /// content, so assigning an equal string is silent.
        /// </summary>
        public string ShortTitle
        {
            get
            {
                return shortTitle;
            }
            set
            {
                if (shortTitle != value)
                {
                    shortTitle = value;
                    OnPropertyChanged("ShortTitle");
                }
            }
        }
        public string Header
        {
            get
            {
                return header;
            }
            set
            {
                if (header != value)
                {                   
                        header = value;
                   
                    OnPropertyChanged("Header");
                }
            }
        }
        public string LongTitle
        {
            get
            {
                return longTitle;
            }
            set
            {
                if (longTitle != value)
                {
                    longTitle = value;
                    OnPropertyChanged("LongTitle");
                }
            }
        }
        public string LongDesc
        {
            get
            {
                return longDesc;
            }
            set
            {
                if (longDesc != value)
                {
                    longDesc = value;
                    OnPropertyChanged("LongDesc");
                }
            }
        }
        public string ShortDesc
        {
            get
            {
                return shortDesc;
            }
            set
            {
                if (shortDesc != value)
                {
                    shortDesc = value;
                    OnPropertyChanged("ShortDesc");
                }
            }
        }

        /// <summary>
        /// Shared by IsDone and DisplayArrowImage. DisplayArrowImage reads and writes its negation,
        /// so the two can never disagree.
        /// </summary>
        bool isDone;
        /// <summary>
        /// Line total. It is written by the ItemCount setter, by the constructors and by the
        /// SelectedItemPrice setter, and the last writer wins.
        /// </summary>
        decimal selectedItemPrice;
        /// <summary>
        /// itemPrice keeps the unit price as text. Convert.ToDecimal parses it with the current
        /// culture, so the decimal separator in the text must match that culture.
        /// </summary>
        string itemPrice, shortTitle, shortDesc, longTitle, longDesc, itemSelectColor;
      
        public string ItemPrice
        {
            get
            {
                return itemPrice;
            }
            set
            {
                if (itemPrice != value)
                {
                    itemPrice = value;
                    OnPropertyChanged("ItemPrice");
                }
            }
        }

        public string ItemSelectColor
        {
            get
            {
                return itemSelectColor;
            }
            set
            {
                if (itemSelectColor != value)
                {
                    itemSelectColor = value;
                    OnPropertyChanged("ItemSelectColor");
                }
            }
        }

        /// <summary>
        /// Unlike the neighbouring setters, this one raises SelectedItemPrice on every assignment,
        /// even when the value is the same. A later change to ItemCount overwrites whatever was set
        /// here.
        /// </summary>
        public decimal SelectedItemPrice
        {
            get
            {
                return selectedItemPrice;
            }
            set
            {
                    selectedItemPrice = value;
               
                OnPropertyChanged("SelectedItemPrice");
               
            }
        }
        string imageName;
        /// <summary>
        /// No equality check, so every assignment raises ImageName.
        /// </summary>
        public string ImageName
        {
            get
            {
                return imageName;
            }
            set
            {
                imageName = value;
                OnPropertyChanged("ImageName");
            }
        }
        /// <summary>
        /// The inverse view of IsDone. Setting true stores isDone = false. Both names are raised
        /// unconditionally, so bindings to either property refresh even when the value did not
        /// change.
        /// </summary>
        public bool DisplayArrowImage
        {
            get
            {
                return !isDone;
            }
            set
            {
                isDone = !value;
                OnPropertyChanged("IsDone");
                OnPropertyChanged("DisplayArrowImage");
            }
        }
        /// <summary>
        /// Raises DisplayArrowImage as well, because that property is computed from the same field
        /// and its bindings would otherwise show a stale value.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return isDone;
            }
            set
            {
                if (isDone != value)
                {
                    isDone = value;
                    OnPropertyChanged("IsDone");
                    OnPropertyChanged("DisplayArrowImage");
                }
            }
        }
        /// <summary>
        /// The count is a decimal, so fractional quantities are allowed. For example, count 0.5
        /// with ItemPrice "4.00" gives a total of 2.00.
        /// </summary>
        decimal itemCount;
        /// <summary>
        /// Whole-number sum. Within this class it is only set through SubTotal, which the string
        /// constructor uses.
        /// </summary>
        int subTotal ;
        public decimal ItemCount
        {
            get
            {
                return itemCount;
            }
            set
            {
                // An equal count skips the recompute, so a first count of 0 leaves
                // SelectedItemPrice at whatever the constructor set.
                if (itemCount != value)
                {
                    itemCount = value;
                    // The line total is unit price times count, for example ItemPrice "2.50" and
                    // count 3 give 7.50. ItemPrice must hold numeric text or Convert throws
                    // FormatException. A null ItemPrice converts to 0. Only the field is written
                    // here, so no SelectedItemPrice notification is raised.
                    selectedItemPrice = Convert.ToDecimal(ItemPrice) * itemCount;
                    OnPropertyChanged("ItemCount");
                }
            }
        }

        public int SubTotal
       {
            get
            {
              return subTotal;
            }
            set
            {
                
                if (subTotal!= value)
                {
                    subTotal = value;
                    
                    OnPropertyChanged("SubTotal");
                }
            }
        }
      
        /// <summary>
        /// Header and isDone go straight into fields, so no events are raised for them. The title,
        /// description, colour and image fields stay null.
        /// </summary>
        public CartItem(string header, string selItemPrice, int intSelectedItemCount, bool isDone = false)
        {
            this.header = header;
            this.isDone = isDone;
            // Seeds the line total with price times count. The ItemCount setter sees no change
            // when the count is 0, so the seed is what keeps that total at 0.
            selectedItemPrice = Convert.ToDecimal(selItemPrice) * intSelectedItemCount;
            // ItemPrice has to be assigned before ItemCount because the ItemCount setter reads it.
            // With "3.00" and count 2, the setter computes 6.00. In the other order the price
            // would still be null and the total would become 0.
            this.ItemPrice = selItemPrice;
            this.ItemCount = intSelectedItemCount;
        }
        /// <summary>
        /// Every argument passes through a setter, so each one raises its own notification. isDone
        /// defaults to false, so the arrow image is displayed unless told otherwise.
        /// </summary>
        public CartItem(string header, string selItemPrice, int intSelectedItemCount, string shortTitle, string shortDesc, string longTitle, string longDesc, string itemSelectColor, string imgName, bool isDone = false)
        {
            this.Header = header;
            this.IsDone = isDone;
            // Same ordering as the short constructor: price first, then count. The count then
            // sets the same price times count unless the count is 0.
            this.SelectedItemPrice = Convert.ToDecimal(selItemPrice) * intSelectedItemCount;
            this.ItemPrice = selItemPrice;
            this.ItemCount = intSelectedItemCount;
            this.ShortTitle = shortTitle;
            this.ShortDesc = shortDesc;
            this.LongTitle = longTitle;
            this.LongDesc = longDesc;
            this.ItemSelectColor = itemSelectColor;
            this.ImageName = imgName;

        }
        /// <summary>
        /// Leaves every field at its default. Callers should set ItemPrice before ItemCount, or the
        /// total stays 0 until the count changes again.
        /// </summary>
        public CartItem()
        {
        }
        /// <summary>
        /// Cart line for a picked item. Price comes before count, as in the constructors above. The
        /// line starts removable with the arrow and delete icons, like the lines built from saved bills.
        /// </summary>
        public CartItem(string header, string selItemPrice, decimal itemCount, string longDesc, string imgName, string skuCode, string eanCode, ObservableCollection<CMYSUBItemDisplay> subItemList, bool isDone, int lineNo, string multiPriceId, string batchNo)
        {
            this.Header = header;
            this.IsDone = isDone;
            // The count here is a decimal. For example, price "1.20" with count 1.5 gives 1.80
            // before ItemCount recomputes the same value.
            this.SelectedItemPrice = Convert.ToDecimal(selItemPrice) * itemCount;
            this.ItemPrice = selItemPrice;
            this.ItemCount = itemCount;
            this.LongDesc = longDesc;
            this.ImageName = imgName;
            this.SkuCode = skuCode;
            this.EanCode = eanCode;
            // The caller's collection reference is stored, not copied. IsCombiModifierCYO below is
            // computed once, so items added to the collection later do not flip it.
            this.SubItemList = subItemList;
            // A line with sub-items (combo, modifier, create-your-own) shows them.
            this.IsCombiModifierCYO = subItemList != null && subItemList.Count > 0;
            // LineNo, MultiPriceId and BatchNo are stored exactly as given, with no validation.
            this.LineNo = lineNo;
            this.MultiPriceId = multiPriceId;
            this.BatchNo = batchNo;
            // Enables removal, and the next two lines assign icon glyph strings as literals
            // through their setters.
            this.RemoveEnableDisable = true;
            this.ArrowFontIcon = "\uf191";
            this.DeleteFontIcon = "\uf1f8";
        }
        /// <summary>
        /// Only SubTotal is set. Convert.ToInt32 needs whole-number text: "12" gives 12, "12.50"
        /// throws FormatException, and null gives 0. All other fields keep their defaults.
        /// </summary>
        public CartItem(string StrSumTotal)
        {
               this.SubTotal= Convert.ToInt32(StrSumTotal); 
        }
        /// <summary>
        /// From here on, each property raises its notification on every assignment with no equality
        /// check. nameof keeps the event name in step if a property is renamed.
        /// </summary>
        string arrowFontIcon;
        public string ArrowFontIcon { get { return arrowFontIcon; } set { arrowFontIcon = value; OnPropertyChanged(nameof(ArrowFontIcon)); } }
        bool batchFlag;
        public bool BatchFlag { get { return batchFlag; } set { batchFlag = value; OnPropertyChanged(nameof(BatchFlag)); } }
        string batchNo;
        public string BatchNo { get { return batchNo; } set { batchNo = value; OnPropertyChanged(nameof(BatchNo)); } }
        decimal beforeItemCount;
        /// <summary>
        /// BeforeItemCount and OldItemCount are plain stored values. The ItemCount setter does not
        /// update them.
        /// </summary>
        public decimal BeforeItemCount { get { return beforeItemCount; } set { beforeItemCount = value; OnPropertyChanged(nameof(BeforeItemCount)); } }
        string cmyType;
        public string CmyType { get { return cmyType; } set { cmyType = value; OnPropertyChanged(nameof(CmyType)); } }
        bool combiVisibility;
        public bool CombiVisibility { get { return combiVisibility; } set { combiVisibility = value; OnPropertyChanged(nameof(CombiVisibility)); } }
        string currencyType;
        public string CurrencyType { get { return currencyType; } set { currencyType = value; OnPropertyChanged(nameof(CurrencyType)); } }
        string deleteFontIcon;
        public string DeleteFontIcon { get { return deleteFontIcon; } set { deleteFontIcon = value; OnPropertyChanged(nameof(DeleteFontIcon)); } }
        decimal discount;
        /// <summary>
        /// Discount, like the promotion and markdown amounts below, is only stored here. None of
        /// them feeds into SelectedItemPrice.
        /// </summary>
        public decimal Discount { get { return discount; } set { discount = value; OnPropertyChanged(nameof(Discount)); } }
        string eanCode;
        public string EanCode { get { return eanCode; } set { eanCode = value; OnPropertyChanged(nameof(EanCode)); } }
        bool expanderVisible;
        public bool ExpanderVisible { get { return expanderVisible; } set { expanderVisible = value; OnPropertyChanged(nameof(ExpanderVisible)); } }
        int freeQty;
        public int FreeQty { get { return freeQty; } set { freeQty = value; OnPropertyChanged(nameof(FreeQty)); } }
        bool isCombiModifierCYO;
        /// <summary>
        /// Set by the picked-item constructor from SubItemList. Assigning SubItemList later does
        /// not recompute it.
        /// </summary>
        public bool IsCombiModifierCYO { get { return isCombiModifierCYO; } set { isCombiModifierCYO = value; OnPropertyChanged(nameof(IsCombiModifierCYO)); } }
        string itemFontColor;
        public string ItemFontColor { get { return itemFontColor; } set { itemFontColor = value; OnPropertyChanged(nameof(ItemFontColor)); } }
        string itemPromoCode;
        public string ItemPromoCode { get { return itemPromoCode; } set { itemPromoCode = value; OnPropertyChanged(nameof(ItemPromoCode)); } }
        string itemPromoDiscValueBogo;
        public string ItemPromoDiscValueBogo { get { return itemPromoDiscValueBogo; } set { itemPromoDiscValueBogo = value; OnPropertyChanged(nameof(ItemPromoDiscValueBogo)); } }
        string itemPromoType;
        public string ItemPromoType { get { return itemPromoType; } set { itemPromoType = value; OnPropertyChanged(nameof(ItemPromoType)); } }
        string itemType;
        public string ItemType { get { return itemType; } set { itemType = value; OnPropertyChanged(nameof(ItemType)); } }
        int lineNo;
        /// <summary>
        /// LineNo and SubLineNo are stored independently, and nothing in this class keeps them
        /// consistent with each other.
        /// </summary>
        public int LineNo { get { return lineNo; } set { lineNo = value; OnPropertyChanged(nameof(LineNo)); } }
        string mRP;
        public string MRP { get { return mRP; } set { mRP = value; OnPropertyChanged(nameof(MRP)); } }
        decimal mdiscountAmount;
        public decimal MdiscountAmount { get { return mdiscountAmount; } set { mdiscountAmount = value; OnPropertyChanged(nameof(MdiscountAmount)); } }
        decimal mdiscountPercent;
        public decimal MdiscountPercent { get { return mdiscountPercent; } set { mdiscountPercent = value; OnPropertyChanged(nameof(MdiscountPercent)); } }
        string multiPriceId;
        public string MultiPriceId { get { return multiPriceId; } set { multiPriceId = value; OnPropertyChanged(nameof(MultiPriceId)); } }
        decimal oldItemCount;
        public decimal OldItemCount { get { return oldItemCount; } set { oldItemCount = value; OnPropertyChanged(nameof(OldItemCount)); } }
        string promoCode;
        public string PromoCode { get { return promoCode; } set { promoCode = value; OnPropertyChanged(nameof(PromoCode)); } }
        bool promoCondition;
        public bool PromoCondition { get { return promoCondition; } set { promoCondition = value; OnPropertyChanged(nameof(PromoCondition)); } }
        decimal promoDiscAmount;
        public decimal PromoDiscAmount { get { return promoDiscAmount; } set { promoDiscAmount = value; OnPropertyChanged(nameof(PromoDiscAmount)); } }
        string promoItemColor;
        public string PromoItemColor { get { return promoItemColor; } set { promoItemColor = value; OnPropertyChanged(nameof(PromoItemColor)); } }
        string promoItemColorTest;
        public string PromoItemColorTest { get { return promoItemColorTest; } set { promoItemColorTest = value; OnPropertyChanged(nameof(PromoItemColorTest)); } }
        string promoPrice;
        public string PromoPrice { get { return promoPrice; } set { promoPrice = value; OnPropertyChanged(nameof(PromoPrice)); } }
        bool promoPriceVisible;
        public bool PromoPriceVisible { get { return promoPriceVisible; } set { promoPriceVisible = value; OnPropertyChanged(nameof(PromoPriceVisible)); } }
        string qOH;
        public string QOH { get { return qOH; } set { qOH = value; OnPropertyChanged(nameof(QOH)); } }
        bool removeEnableDisable;
        public bool RemoveEnableDisable { get { return removeEnableDisable; } set { removeEnableDisable = value; OnPropertyChanged(nameof(RemoveEnableDisable)); } }
        string skuCode;
        public string SkuCode { get { return skuCode; } set { skuCode = value; OnPropertyChanged(nameof(SkuCode)); } }
        ObservableCollection<CMYSUBItemDisplay> subItemList;
        /// <summary>
        /// Replacing the collection raises SubItemList. Adding to or removing from the same
        /// collection raises that collection's own events instead.
        /// </summary>
        public ObservableCollection<CMYSUBItemDisplay> SubItemList { get { return subItemList; } set { subItemList = value; OnPropertyChanged(nameof(SubItemList)); } }
        int subLineNo;
        public int SubLineNo { get { return subLineNo; } set { subLineNo = value; OnPropertyChanged(nameof(SubLineNo)); } }
    }
 

}
