namespace Lordalia.Portable.Response
{
    /// <summary>
    /// A tender entered in the payment option popup, sent back to the payment page.
    /// </summary>
    public class PaymentDetails
    {
        public string PaymentCode { get; set; }
        public string Amount { get; set; }
        public string CardNo { get; set; }
        public string PhoneNo { get; set; }
        public string OTP { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerType { get; set; }
    }
}
