namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// A past bill listed for cancel or refund.
    /// </summary>
    public class BillCancelModel
    {
        public string BillNo { get; set; }
        public string BillDate { get; set; }
        public string Total { get; set; }
        public string User { get; set; }
        public string FontAsm { get; set; }
    }
}
