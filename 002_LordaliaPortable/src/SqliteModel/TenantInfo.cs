namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// The tenant's company name and logo. MarketType "retail" or another value selects the sales
    /// screen design.
    /// </summary>
    public class TenantInfo
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string CompanyName { get; set; }
        public string CompanyLogo { get; set; }
        public string MarketType { get; set; }
    }
}
