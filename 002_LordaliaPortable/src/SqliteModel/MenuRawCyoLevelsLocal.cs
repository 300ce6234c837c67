/*
 * Mirrors MenuRawCyoLevels field for field as a sqlite-net table keyed on Id.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawCyoLevelsLocal
    {

        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string CyoMainGroup { get; set; }
        public string CyoGroupCode { get; set; }
        public string CyoLevelCode { get; set; }
        /// <summary>
        /// Min and Max default to 0, so a level whose bounds are never set reads as 0 to 0.
        /// </summary>
        public int Min { get; set; }
        public int Max { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
