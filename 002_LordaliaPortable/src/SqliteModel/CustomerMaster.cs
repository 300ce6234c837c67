/*
 * Core customer record with identity, card number, contact and address fields, tagged with
 * Cust_Code, TenantId and LocCode.
 */
namespace Lordalia.Portable.SqliteModel
{    
    using System;
    
    public class CustomerMaster
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        public string CardNo { get; set; }
        public string Cust_SurName { get; set; }
        public string Cust_Name { get; set; }
        /// <summary>
        /// DateOfBirth is text, while CardActivateOn and ModifiedDate are nullable DateTime, so
        /// date logic must parse this one first.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string Sex { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostCode { get; set; }
        public string MobileNumber { get; set; }
        public string ContactNo2 { get; set; }
        public string ContactNo3 { get; set; }
        public string ContactNo4 { get; set; }
        public string Email { get; set; }
        public Nullable<System.DateTime> CardActivateOn { get; set; }
        /// <summary>
        /// Defaults to false, so a new instance reads as not activated until this is set.
        /// </summary>
        public bool CustomerActivate { get; set; }
        public Nullable<System.DateTime> ModifiedDate { get; set; }
    }
}
