/*
 * A flat record of string codes and names, two flags and two decimal amounts. It holds values only
 * and checks none of them.
 */
namespace Lordalia.Portable.SqliteModel
{
    public class CMYItem
    {
        public string CMYTYPE { get; set; }
        public string CMYItemCode { get; set; }
        public string CMYMainItemName { get; set; }
        /// <summary>
        /// CMYItemPrice is a string while CMYSUBItemPrice is a decimal, so callers must parse this
        /// one before doing any arithmetic with the other.
        /// </summary>
        public string CMYItemPrice { get; set; }
        public bool CMYInactive { get; set; }

        public string CyoMainGroup { get; set; }

        public string CyoGroupCode { get; set; }

        public string CyoSUBItemGroupMode { get; set; }

        public string CMYSUBItemCode { get; set; }

        public string CMYSUBItemName { get; set; }

        public string CMYSUBItemImagePath { get; set; }

        public decimal CMYSUBItemOty { get; set; }

        public decimal CMYSUBItemPrice { get; set; }
        public bool OpenRate { get; set; }

        public string CyoGroupCodeMIN { get; set; }
        public string CyoGroupCodeMAX { get; set; }
    }
}
