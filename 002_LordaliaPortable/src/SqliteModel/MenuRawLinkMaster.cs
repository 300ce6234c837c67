/*
 * Holds per-item link data for one TenantId and LocCode: KitSectCode, UOP and UOC with their
 * ConvFactor, ItemMenu, type and style, and the bool flags NonReceipe, NonPurchase and NonSale. No
 * key attribute is set; MenuRawLinkMasterLocal carries the same fields keyed on Id.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawLinkMaster
    {
      
            public string Id { get; set; }
            public string TenantId { get; set; }
            public string LocCode { get; set; }
            public string ItemCode { get; set; }
            public string KitSectCode { get; set; }
            public string UOP { get; set; }
            public string UOC { get; set; }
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
