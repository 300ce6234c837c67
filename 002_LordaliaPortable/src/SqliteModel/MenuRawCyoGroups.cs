/*
 * Holds one group line linking a CyoMainGroup and CyoGroupCode to an ItemCode with Qty, UOC,
 * ConvFactor and Price, under a MenuServiceCode. No key attribute is set, unlike
 * MenuRawCyoGroupsLocal, which keys on Id.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawCyoGroups
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string CyoMainGroup { get; set; }
        public string CyoGroupCode { get; set; }
        public string CyoGroupMode { get; set; }
        public string CyoGroupType { get; set; }
        public string MenuServiceCode { get; set; }
        public bool CyoGroupInactive { get; set; }
        public string ItemCode { get; set; }
        public decimal Qty { get; set; }
        public string UOC { get; set; }
        public decimal ConvFactor { get; set; }
        public decimal Price { get; set; }
        public bool OpenRate { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
