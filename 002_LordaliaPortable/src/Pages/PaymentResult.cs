/*
 * Holds the result of a payment. It mixes Pascal-case status, message and gateway fields with
 * camel-case success, code, transaction and refund fields. The Object-typed members can hold any
 * value, including numbers, strings or null.
 */
using System;

namespace Lordalia.Portable.Pages
{
    public class PaymentResult
    {
        public string Status { get; set; }
        public string Mesg { get; set; }
        public string GWLoccode { get; set; }
        public Object GWTransactionid { get; set; }
        /// <summary>
        /// If this is never assigned, it stays at its default of false.
        /// </summary>
        public bool success { get; set; }
        public string code { get; set; }
        public Object message { get; set; }
        public string transactionId { get; set; }
        public Object amount { get; set; }
        public string merchantId { get; set; }
        public string mobileNumber { get; set; }
        public Object providerReferenceId { get; set; }
        public Object payResponseCode { get; set; }
        public Object paymentState { get; set; }
        public Object amazonTransactionId { get; set; }
        public Object refundReferenceId { get; set; }
        public Object amazonRefundId { get; set; }
        public Object reasonDescription { get; set; }
        public Object reasonCode { get; set; }
    }
}
