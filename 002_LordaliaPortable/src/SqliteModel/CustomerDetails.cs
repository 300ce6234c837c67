namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// A credit customer as the customer lookup returns it.
    /// </summary>
    public class CustomerDetails
    {
        public string CustCode { get; set; }
        public string FirstName { get; set; }
        public string CustType { get; set; }
        public decimal AvailableBalance { get; set; }
    }
}
