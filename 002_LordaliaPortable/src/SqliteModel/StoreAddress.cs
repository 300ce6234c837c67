namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// Postal address and phone numbers of a store, printed on its bills.
    /// </summary>
    public class StoreAddress
    {
        public string Id { get; set; }
        public string LocCode { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string LandLineNo { get; set; }
        public string MobileNo { get; set; }
        public string Zip { get; set; }
    }
}
