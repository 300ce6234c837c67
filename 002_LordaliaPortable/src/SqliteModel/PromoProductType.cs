using System;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// The name of a promo product type. It has no primary key.
    /// </summary>
    public class PromoProductType
    {
        public string Id { get; set; }
        public string TenantID { get; set; }
        public string PromoProductTypeName { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
