/*
 * Maps an ItemCode to a POSLocCode for one TenantId and LocCode, with a ModifiedDate and no key
 * attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawPOSPrinter
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string ItemCode { get; set; }
        public string POSLocCode { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
