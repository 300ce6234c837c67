/*
 * Mirrors MenuRawCyoMaster field for field as a sqlite-net table keyed on Id, so each Id holds at
 * most one row.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawCyoMasterLocal
    {
      
            [SQLite.PrimaryKey]
            public string Id { get; set; }
            public string TenantId { get; set; }
            public string LocCode { get; set; }
            public string MenuServiceCode { get; set; }
            public string CyoCode { get; set; }
            public string CyoMainGroup { get; set; }
            public DateTime ModifiedDate { get; set; }

        }
}
