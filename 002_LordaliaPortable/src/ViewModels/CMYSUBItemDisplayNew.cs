/*
 * Holds the display state of one sub-item as bindable properties: its codes, title, group,
 * colours, font, image path, price, quantity, flags and unit fields. Every setter stores a new
 * value only when it differs from the current one, and then calls OnPropertyChanged with the
 * property's name. Qty is the one property with a side effect: it recomputes the price from
 * ActPrice and reports both changes. Because of this, ActPrice has to be set before Qty for Price
 * to match.
 */
using System;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// The type has no constructor, so each field starts at its default: null strings, false flags
    /// and decimal zero. For example, Price stays 0 until Price is assigned or Qty changes.
    /// </summary>
    public class CMYSUBItemDisplay : ViewModelBase
    {
        string mainSKUCode;
        string subSKUCode;
        string title;
        string groupName;
        string imagePath;
        Boolean selected;
        String cyoSUBItemGroupMode;
        string forcedOrOptionalItemColor;
        string forcedOrOptionalTextColor;

        /// <summary>
        /// Backing value for Price. It is written by the Price setter and also, directly, by the
        /// Qty setter, so the last of these to run decides what it holds.
        /// </summary>
        decimal price;
        /// <summary>
        /// Unit amount that the Qty setter multiplies by. Changing it does not touch price, so a
        /// Price that was already computed goes stale until Qty changes again.
        /// </summary>
        decimal actPrice;
        Boolean priceEnableDisable;
        Boolean qtyEnableDisable;
        /// <summary>
        /// Starts at 0. Assigning 0 to a new instance therefore changes nothing and raises no
        /// notifications.
        /// </summary>
        decimal qty;
        Boolean cyoGroupInactive;
        string uOC;
        decimal convFactor;
        Boolean openRate;
        string cMYSelectFont;
        string groupCode;
        string cmyType;

        public string CmyType
        {
            get
            {
                return cmyType;
            }
            set
            {
                // string != compares the text, not the reference. Assigning an equal string from
                // another source raises no notification, and assigning null to a null field does
                // nothing.
                if (cmyType != value)
                {
                    cmyType = value;
                    OnPropertyChanged("CmyType");
                }
            }
        }

        public String MainSKUCode
        {
            get
            {
                return mainSKUCode;
            }
            set
            {
                if (mainSKUCode != value)
                {
                    mainSKUCode = value;
                    OnPropertyChanged("MainSKUCode");
                }
            }
        }

        public string GroupCode
        {
            get
            {
                return groupCode;
            }
            set
            {
                if (groupCode != value)
                {
                    groupCode = value;
                    OnPropertyChanged("GroupCode");
                }
            }
        }

        public String SubSKUCode
        {
            get
            {
                return subSKUCode;
            }
            set
            {
                if (subSKUCode != value)
                {
                    subSKUCode = value;
                    OnPropertyChanged("SubSKUCode");
                }
            }
        }

        public String Title
        {
            get
            {
                return title;
            }
            set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public String GroupName
        {
            get
            {
                return groupName;
            }
            set
            {
                if (groupName != value)
                {
                    groupName = value;
                    OnPropertyChanged("GroupName");
                }
            }
        }

        public string ForcedOrOptionalItemColor
        {
            get
            {
                return forcedOrOptionalItemColor;
            }
            set
            {
                if (forcedOrOptionalItemColor != value)
                {
                    forcedOrOptionalItemColor = value;
                    OnPropertyChanged("ForcedOrOptionalItemColor");
                }
            }
        }

        public string ForcedOrOptionalTextColor
        {
            get
            {
                return forcedOrOptionalTextColor;
            }
            set
            {
                if (forcedOrOptionalTextColor != value)
                {
                    forcedOrOptionalTextColor = value;
                    OnPropertyChanged("ForcedOrOptionalTextColor");
                }
            }
        }

        public decimal Price
        {
            get
            {
                return price;
            }
            set
            {
                // Decimal equality ignores trailing zeros, so changing 1.0 to 1.00 is treated as
                // no change and raises no notification.
                if (price != value)
                {
                    price = value;
                    OnPropertyChanged("Price");
                }
            }
        }

        public decimal ActPrice
        {
            get
            {
                return actPrice;
            }
            set
            {
                // Only "ActPrice" is reported here. Anything that shows Price is not told about
                // the change, because Price is not recomputed.
                if (actPrice != value)
                {
                    actPrice = value;
                    OnPropertyChanged("ActPrice");
                }
            }
        }

        public Boolean PriceEnableDisable
        {
            get
            {
                return priceEnableDisable;
            }
            set
            {
                if (priceEnableDisable != value)
                {
                    priceEnableDisable = value;
                    OnPropertyChanged("PriceEnableDisable");
                }
            }
        }

        public Boolean QtyEnableDisable
        {
            get
            {
                return qtyEnableDisable;
            }
            set
            {
                if (qtyEnableDisable != value)
                {
                    qtyEnableDisable = value;
                    OnPropertyChanged("QtyEnableDisable");
                }
            }
        }

        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                // If Qty is assigned its current value, the price is not recalculated, even when
                // ActPrice has changed since the last assignment.
                if (qty != value)
                {
                    qty = value;
                    // The backing field is written directly instead of going through the Price
                    // setter. That skips the Price setter's equality check, and the notification
                    // is raised explicitly two lines below. Example: ActPrice 2.50, then Qty goes
                    // from 0 to 3, so price becomes 7.50.
                    price = qty * ActPrice;
                    // Qty is reported before Price. Both are raised even if the computed price
                    // happens to equal the old one.
                    OnPropertyChanged("Qty");
                    OnPropertyChanged("Price");
                }
            }
        }

        public String ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                if (imagePath != value)
                {
                    imagePath = value;
                    OnPropertyChanged("ImagePath");
                }
            }
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // Same guard as the other setters, with the operands in the other order.
                // Re-selecting an item that is already selected raises nothing.
                if (value != selected)
                {
                    selected = value;
                    OnPropertyChanged("Selected");
                }
            }
        }

        public String CyoSUBItemGroupMode
        {
            get
            {
                return cyoSUBItemGroupMode;
            }
            set
            {
                if (cyoSUBItemGroupMode != value)
                {
                    cyoSUBItemGroupMode = value;
                    OnPropertyChanged("CyoSUBItemGroupMode");
                }
            }
        }

        public Boolean CyoGroupInactive
        {
            get
            {
                return cyoGroupInactive;
            }
            set
            {
                if (cyoGroupInactive != value)
                {
                    cyoGroupInactive = value;
                    OnPropertyChanged("CyoGroupInactive");
                }
            }
        }

        public string UOC
        {
            get
            {
                return uOC;
            }
            set
            {
                if (uOC != value)
                {
                    uOC = value;
                    OnPropertyChanged("UOC");
                }
            }
        }

        public decimal ConvFactor
        {
            get
            {
                return convFactor;
            }
            set
            {
                // A new value is stored here with no other property recalculated. Qty and Price do
                // not depend on it in the shown code.
                if (convFactor != value)
                {
                    convFactor = value;
                    OnPropertyChanged("ConvFactor");
                }
            }
        }

        public Boolean OpenRate
        {
            get
            {
                return openRate;
            }
            set
            {
                if (openRate != value)
                {
                    openRate = value;
                    OnPropertyChanged("OpenRate");
                }
            }
        }

        public string CMYSelectFont
        {
            get
            {
                return cMYSelectFont;
            }
            set
            {
                if (cMYSelectFont != value)
                {
                    cMYSelectFont = value;
                    OnPropertyChanged("CMYSelectFont");
                }
            }
        }
        string eanCode;
        /// <summary>
        /// The same compare, store and notify pattern, in compact form. nameof keeps the reported
        /// name in step with the property if it is renamed, unlike the string literals used above.
        /// </summary>
        public string EanCode { get { return eanCode; } set { if (eanCode != value) { eanCode = value; OnPropertyChanged(nameof(EanCode)); } } }
    }
}
