/*
 * Snapshot of one line item in a hold record, covering display state (colors, icons, visibility
 * flags), prices, quantities, promotion data, and batch and EAN details. Rows are grouped by Guid
 * and HoldType, which HoldResumeSubLocal rows also carry.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class HoldResumeMainLocal
    {
        public string Id { get; set; }
        public string Guid { get; set; }
        public string HoldType { get; set; }
        public string header { get; set; }
        public bool isDone { get; set; }
        public bool expanderVisible { get; set; }
        public bool promoPriceVisible { get; set; }
        public bool isCombi { get; set; }
        /// <summary>
        /// Among the price and quantity fields, selectedItemPrice and itemCount are decimal and
        /// freeqty is int. promoPrice, itemPrice, MRP and qOH are strings and need parsing before
        /// arithmetic.
        /// </summary>
        public decimal selectedItemPrice { get; set; }
        public string promoPrice { get; set; }
        public string itemPrice { get; set; }
        public decimal itemCount { get; set; }
        public string qOH { get; set; }
        public string imageName { get; set; }
        public string shortTitle { get; set; }
        public string shortDesc { get; set; }
        public string longTitle { get; set; }
        public string longDesc { get; set; }
        public string itemSelectColor { get; set; }
        public string skuCode { get; set; }
        public string promoItemColor { get; set; }
        public string itemFontColor { get; set; }
        public string promoItemColorTest { get; set; }
        public string MRP { get; set; }
        public string itemType { get; set; }
        public string itemPromoType { get; set; }
        public string itemPromoDiscValueBogo { get; set; }
        public string arrowFontIcon { get; set; }
        public string deleteFontIcon { get; set; }
        public bool removeEnableDisable { get; set; }
        public string cmyType { get; set; }
        /// <summary>
        /// lineNo and subLineNo are ints defaulting to 0, so rows left unset all share position 0.
        /// </summary>
        public int lineNo { get; set; }
        public int subLineNo { get; set; }
        public string UserID { get; set; }
        public DateTime Datetime { get; set; }
        public string promoCode { get; set; }
        public int freeqty { get; set; }
        public bool promoCondition { get; set; }
        /// <summary>
        /// Like every bool in this class, it defaults to false until set.
        /// </summary>
        public bool IsActive { get; set; }
        public string MultiPriceId { get; set; }
        public string BatchNo { get; set; }
        public bool BatchFlag { get; set; }
        public string EanCode { get; set; }
    

    }
}
