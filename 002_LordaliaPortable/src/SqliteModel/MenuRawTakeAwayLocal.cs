/*
 * Mirrors MenuRawTakeAway field for field as a sqlite-net table keyed on Id, so each Id holds at
 * most one row.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawTakeAwayLocal
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string ItemCode { get; set; }
        public decimal Price { get; set; }
        public bool Inactive { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
