/*
 * Holds person-level details (name, member type, birth and anniversary dates) attached to a
 * customer code at a tenant and location.
 */
namespace Lordalia.Portable.SqliteModel
{    
    using System;
    
    public class CustomerPersonalDetails
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string Cust_Code { get; set; }
        public string SINo { get; set; }
        public string MemberType { get; set; }
        public string Name { get; set; }
        public Nullable<System.DateTime> DOB { get; set; }
        public Nullable<System.DateTime> AnnivDate { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until assigned, unlike the nullable DOB and
        /// AnnivDate.
        /// </summary>
        public System.DateTime ModifiedDate { get; set; }
    }
}
