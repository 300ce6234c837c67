/*
 * Cached login profile of one user. It holds tenant, location and POS identity, billing numbering,
 * feature switches, user details, store address and business date. sqlite-net's PrimaryKey makes
 * UserId the table key, so each user has at most one row.
 */
using SQLite;
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class LoginResponseLocal
    {
        #region Field Members
        [PrimaryKey]
        public string UserId { get; set; }  
        public string TenantID { get; set; }  
        public string LocCode { get; set; }  
        public string POSNo { get; set; } 
        public string PosName{ get; set; }  
        public string BillTemplate { get; set; }  
        public string BillPrefix { get; set; }  
        public string ReceiptNo { get; set; }  
        /// <summary>
        /// ReceiptNo and BillNo are strings, so any increment needs parsing and reformatting.
        /// </summary>
        public string BillNo { get; set; }  
        public string PaymentMode { get; set; }  
        public string POSSINo { get; set; }  
        public string ShiftNo { get; set; }  
        /// <summary>
        /// The flags from EmailEnable through AskReason, plus CustomerRequired, are strings.
        /// DirectTender, DirectTenderWithChange and BarcodeWeign are bools. Each flag must be read
        /// according to its type.
        /// </summary>
        public string EmailEnable { get; set; }  
        public string SMSEnable { get; set; }  
        public string PrintBillEnable { get; set; }  
        public string PrintReason { get; set; }  
        public string LoginOnEveryTransaction { get; set; }  
        public string AllowNegativeBilling { get; set; }  
        public string AskReason { get; set; }  
        public string DisplayName { get; set; }  
        public string UserName { get; set; }  
        public string PassWord { get; set; }  
        public int LevelNo { get; set; }  
        public decimal MaxPercent { get; set; }  
        public string Designation { get; set; }  
        /// <summary>
        /// Nullable, so it can be null as well as true or false.
        /// </summary>
        public bool? EnableVipCode { get; set; }  
        public string UniqueCode { get; set; }  
        public int RoleId { get; set; }  
        public string EmailId { get; set; }  
        public string ProfileUrl { get; set; }
        public string DeviceInfo { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string LandLineNo { get; set; }
        public string MobileNo { get; set; }
        public string LocName { get; set; }
        public string StoreLogo { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime BusinessDt { get; set; }
        public string Zip { get; set; }
        public string CINno { get; set; }
        public string CustomerRequired { get; set; }
        /// <summary>
        /// The getter returns the constant false and the setter stores nothing, so this reads false
        /// whatever is assigned.
        /// </summary>
        public bool WeighnBar { get { return false; } set { value = false; } }
        public bool DirectTender { get; set; }
        public bool DirectTenderWithChange { get; set; }
        public bool BarcodeWeign { get; set; }
        public int BarcodeWeighnLength { get; set; }
        #endregion Filed Members
    }
}
