/*
 * Names one MenuServiceCode for a TenantId and LocCode, with Inactive and ModifiedDate;
 * MenuRawCyoMaster and MenuRawCyoGroups carry the same code field.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuServiceMaster
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string MenuServiceCode { get; set; }
        public string MenuServiceName { get; set; }
        public bool Inactive { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
