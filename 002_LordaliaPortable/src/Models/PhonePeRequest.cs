/*
 * Plain data bag describing one PhonePe payment request: location, terminal, transaction and
 * customer details plus token fields, with no logic.
 */
namespace Lordalia.Portable.Models
{
	public class PhonePeRequest
	{
		public string CorporateId { get; set; }

		public string LocCode { get; set; }

		public string PosNo { get; set; }

		public string ShopName { get; set; }
		public string ServiceType { get; set; }

		public string ApiType { get; set; }
		public string TransactionNumber { get; set; }

		/// <summary>
		/// Whole-number amount, unlike the double Amount in PaytmRequest.
		/// </summary>
		public int amount { get; set; }
		public string MobileNumber { get; set; }
		public string PayModemessage { get; set; }
		public string email { get; set; }
		public string PhonePePaymentTransactionId { get; set; }
        public string Token { get; set; }
        public string TokenFile { get; set; }
    }
}
