/*
 * Links a CyoCode to a CyoMainGroup and a MenuServiceCode for one TenantId and LocCode, with a
 * ModifiedDate and no key attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawCyoMaster
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string MenuServiceCode { get; set; }
        public string CyoCode { get; set; }
        public string CyoMainGroup { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
