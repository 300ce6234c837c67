/*
 * Stores payment modes in a sqlite-net table keyed by Code, so each code holds one row; compared
 * with PaymentMode it drops TenantId and ModifiedDate and adds a Deleted flag.
 */
using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    public class PaymentModeLocal
    {
        [PrimaryKey]
        public string Code { get; set; }
        public string Name { get; set; }
        public string CurrCode { get; set; }
        public string PayGroup { get; set; }
        public decimal? MinAmount { get; set; }
        public decimal? MaxAmount { get; set; }
        public string LocCode { get; set; }
        public string FontIcon { get; set; }
        public string ImageUrl { get; set; }
        public string ColorCode { get; set; }
        public bool Deleted { get; set; }
    }

  
}
