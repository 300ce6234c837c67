/*
 * Holds Min and Max limits for one CyoLevelCode within a CyoMainGroup and CyoGroupCode, per
 * TenantId and LocCode, with no key attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawCyoLevels
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string CyoMainGroup { get; set; }
        public string CyoGroupCode { get; set; }
        public string CyoLevelCode { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
