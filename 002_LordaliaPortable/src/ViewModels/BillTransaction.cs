namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// One tender line of the bill being paid. Amount and TenderChange are text; BillType holds the
    /// payment mode code and BillName its name.
    /// </summary>
    public class BillTransaction
    {
        public string BillType { get; set; }
        public string BillName { get; set; }
        public string Amount { get; set; }
        public string TenderChange { get; set; }
        public string CardNo { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyType { get; set; }
        public string DeleteFontIcon { get; set; }
    }
}
