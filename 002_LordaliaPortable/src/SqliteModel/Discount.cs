/*
 * Holds a named discount code with a percentage and an inactive flag.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class Discount
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string DiscCode { get; set; }
        public string DiscDesc { get; set; }
        /// <summary>
        /// A float, so it needs an explicit cast before it can be combined with decimal amounts.
        /// </summary>
        public float DiscPerc { get; set; }
        public bool Inactive { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
