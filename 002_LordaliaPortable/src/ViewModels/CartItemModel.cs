using System;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{

    /// <summary>
    /// Bindable cart line. One instance holds either a priced item with a count or, through the
    /// single-string constructor, only a sum total.
    /// </summary>
    public class CartItemModel : ViewModelBase
    {
        
        string header;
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

        bool isDone;
        int selectedItemPrice;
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

        public int SelectedItemPrice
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
        /// Inverse view of IsDone: the arrow shows while the item is not done. The setter raises
        /// both notifications even when nothing changed, so bindings to either name stay in step.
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
        int itemCount, subTotal ;
        public int ItemCount
        {
            get
            {
                return itemCount;
            }
            set
            {
                // An equal count skips the recompute, so a first count of 0 leaves
                // SelectedItemPrice at whatever the constructor set, such as the unit price.
                if (itemCount != value)
                {
                    itemCount = value;
                    // The line total is unit price times count, for example ItemPrice "25" and
                    // count 3 give 75. ItemPrice must hold integer text or Convert throws
                    // FormatException. A null ItemPrice converts to 0. Only the field is written
                    // here, so no SelectedItemPrice notification is raised.
                    selectedItemPrice = Convert.ToInt32((Convert.ToInt32(ItemPrice) * itemCount).ToString());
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
      
        public CartItemModel(string header, string selItemPrice, int intSelectedItemCount, bool isDone = false)
        {
            this.header = header;
            this.isDone = isDone;
            // Seeds the line total with the unit price. It stays that way when the count is 0,
            // because the ItemCount setter then sees no change.
            selectedItemPrice = Convert.ToInt32(selItemPrice);
            // ItemPrice must be set before ItemCount, because the ItemCount setter reads ItemPrice
            // to compute the line total.
            this.ItemPrice = selItemPrice;
            this.ItemCount = intSelectedItemCount;
        }
        public CartItemModel(string header, string selItemPrice, int intSelectedItemCount, string shortTitle, string shortDesc, string longTitle, string longDesc, string itemSelectColor, string imgName, bool isDone = false)
        {
            this.Header = header;
            this.IsDone = isDone;
            // Same ordering as the short constructor: price first, then count. The count then
            // overwrites this value with price times count unless the count is 0.
            this.SelectedItemPrice = Convert.ToInt32(selItemPrice);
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
        /// Total-only row. Every other field keeps its default, and non-numeric text throws
        /// FormatException.
        /// </summary>
        public CartItemModel(string StrSumTotal)
        {
               this.SubTotal= Convert.ToInt32(StrSumTotal); 
        }
    }
 

}
