/*
 * Status entry for a table number, holding a boolean status, an optional time and a non-nullable
 * modification time.
 */
namespace Lordalia.Portable.SqliteModel
{    
    using System;
    
    public class FBTableTran
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string FbTableNo { get; set; }
        public bool FbTableStatus { get; set; }
        public Nullable<System.DateTime> FbTableTime { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
