/*
 * Two plain data holders that describe a bill, the customer's contact details and its
 * message-delivery state; neither contains logic. ServiceModelNew adds the location name, email
 * and SMS sending settings, the store logo, the total, and the bill header, line and payment
 * records. ServiceModel carries only the core bill, contact and status fields.
 */
using System;
using System.Collections.Generic;

namespace Lordalia.Portable.Controller
{
    public class ServiceModelNew
    {
        public string LocCode { get; set; }
        public string LocName { get; set; }
        public string PosNo { get; set; }
        public string BillNo { get; set; }
        public string MobileNo { get; set; }
        public string CustomerEmailId { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerNo2 { get; set; }
        public string EmailStatus { get; set; }
        public string SMSStatus { get; set; }
        public string WhatsappStatus { get; set; }

        /// <summary>
        /// This is the only typed date; every other field, including EmailPort and Total, is held
        /// as a string.
        /// </summary>
        public DateTime Shoppingdate { get; set; }
        public string BillContent { get; set; }

        public string EmailFrom { get; set; }
        public string EmailUserName { get; set; }
        public string EmailPassword { get; set; }
        public string EmailHost { get; set; }
        public string EmailPort { get; set; }
        public string StoreLogo { get; set; }
        public string Total { get; set; }

        public string SMSUserName { get; set; }
        public string SMSPassword { get; set; }
        
        public string SMSUrl { get; set; }
        /// <summary>
        /// The bill header and its line and payment lists from the SQLite model, kept alongside the
        /// text form in BillContent.
        /// </summary>
        public SqliteModel.BillMast BillMastData { get; set; }
        public List<SqliteModel.BillTran> BillTranData { get; set; }
        public List<SqliteModel.BillPay> BillPayData { get; set; }
    }

    public class ServiceModel
    {
        public string LocCode { get; set; }
        public string PosNo { get; set; }
        public string BillNo { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerNo2 { get; set; }
        public string EmailStatus { get; set; }
        public string SMSStatus { get; set; }
        public string WhatsappStatus { get; set; }

        public DateTime Shoppingdate { get; set; }
        public string BillContent { get; set; }
    }
}
