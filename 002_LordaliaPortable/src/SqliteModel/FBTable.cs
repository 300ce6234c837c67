/*
 * Table definition for a location: number, description, seating range, phone, AC and smoking
 * flags, and an AC price.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class FBTable
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string FbTableNo { get; set; }
        public string FbTableDesc { get; set; }
        /// <summary>
        /// Min and max pax are plain ints, and nothing here checks one against the other.
        /// </summary>
        public int FbTableMinPax { get; set; }
        public int FbTableMaxPax { get; set; }
        public string FbTablePhone { get; set; }
        public bool FbTableAC { get; set; }
        public decimal FbTableACPrice { get; set; }
        public bool FbTableSmoke { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
