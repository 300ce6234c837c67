/*
 * Mirrors MenuRawCyoGroups as a sqlite-net table keyed on Id but without ModifiedDate, so copying
 * a MenuRawCyoGroups into it drops that timestamp.
 */
namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawCyoGroupsLocal
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string CyoMainGroup { get; set; }
        public string CyoGroupCode { get; set; }
        public string CyoGroupMode { get; set; }
        public string CyoGroupType { get; set; }
        public string MenuServiceCode { get; set; }
        /// <summary>
        /// CyoGroupInactive defaults to false, so a row whose flag is never set is stored as not
        /// inactive.
        /// </summary>
        public bool CyoGroupInactive { get; set; }
        public string ItemCode { get; set; }
        public decimal Qty { get; set; }
        public string UOC { get; set; }
        public decimal ConvFactor { get; set; }
        public decimal Price { get; set; }
        public bool OpenRate { get; set; }

    }
}
