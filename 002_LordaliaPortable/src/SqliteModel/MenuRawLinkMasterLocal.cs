/*
 * Mirrors MenuRawLinkMaster field for field as a sqlite-net table keyed on Id.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawLinkMasterLocal
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string ItemCode { get; set; }
        public string KitSectCode { get; set; }
        public string UOP { get; set; }
        public string UOC { get; set; }
        /// <summary>
        /// ConvFactor is a decimal that defaults to 0 when unset, so any quantity multiplied by it
        /// from such a row comes out 0.
        /// </summary>
        public decimal ConvFactor { get; set; }
        public string ItemMenu { get; set; }
        public bool NonReceipe { get; set; }
        public bool NonPurchase { get; set; }
        public bool NonSale { get; set; }
        public string MenuRawType { get; set; }
        public string MenuRawStyle { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
