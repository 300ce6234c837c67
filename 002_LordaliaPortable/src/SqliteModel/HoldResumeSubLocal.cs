/*
 * Sub-item row of a hold record, carrying Guid, HoldType and mainSKUCode alongside its own
 * subSKUCode, with group, display, price and quantity details.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class HoldResumeSubLocal
    {
        public string Id { get; set; }
        public string Guid { get; set; }
        public string HoldType { get; set; }
        public string mainSKUCode { get; set; }
        public string subSKUCode { get; set; }
        public string title { get; set; }
        public string groupName { get; set; }
        public string imagePath { get; set; }
        public bool selected { get; set; }
        public string cyoSUBItemGroupMode { get; set; }
        public string forcedOrOptionalItemColor { get; set; }
        public string forcedOrOptionalTextColor { get; set; }
        public string MRP { get; set; }
        /// <summary>
        /// price and actPrice are separate decimals, and qty and convFactor are decimal too, while
        /// MRP stays a string and needs parsing for arithmetic.
        /// </summary>
        public decimal price { get; set; }
        public decimal actPrice { get; set; }
        public bool priceEnableDisable { get; set; }
        public bool qtyEnableDisable { get; set; }
        public decimal qty { get; set; }
        public bool cyoGroupInactive { get; set; }
        public string uOC { get; set; }
        public decimal convFactor { get; set; }
        /// <summary>
        /// openRate and the other bools in this class default to false until set.
        /// </summary>
        public bool openRate { get; set; }
        public string cMYSelectFont { get; set; }
        public string groupCode { get; set; }
        public string EanCode { get; set; }
    }
}
