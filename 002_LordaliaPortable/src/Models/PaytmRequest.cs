/*
 * Plain data bag of identifiers, location, terminal, token and transaction fields for one Paytm
 * payment request, with no logic of its own.
 */
namespace Lordalia.Portable.Models
{
	public class PaytmRequest
	{
		public string TransactionNumber { get; set; }
		public string ApiType { get; set; }

		public string CorporateId { get; set; }

		public string LocCode { get; set; }

		public string MobileNumber { get; set; }

		public string ShopName { get; set; }

		public string PosNo { get; set; }

		public string Token { get; set; }

        public string TokenFile { get; set; }
        /// <summary>
        /// Amount is a double here, while PhonePeRequest uses an int amount.
        /// </summary>
        public double Amount { get; set; }

        public string OTP { get; set; }

        public string ipaddress { get; set; }

        public string comment { get; set; }

        public string version { get; set; }

        public string txnRefNumber { get; set; }
		public string ServiceType { get; set; }

	}
}
