/*
 * Holds a KitSectCode and KitSectName pair per tenant and location, with a non-nullable
 * modification time.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class KitSection
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string KitSectCode { get; set; }
        public string KitSectName { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
