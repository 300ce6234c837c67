/*
 * Defines a sqlite-net row holding a user's login response: store and location details, user and
 * role data, and many running document numbers held as text. UserId is the primary key, so each
 * user keeps at most one row, and saving again for the same user must replace that row rather than
 * insert a new one.
 */
using System;
using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    public class LoginResponseLocalOld
    {
        [PrimaryKey]
        public string UserId { get; set; }
        /// <summary>
        /// Id is an ordinary column here, not the key, so two rows with different UserId values can
        /// carry the same Id.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocFormat { get; set; }
        public string LocationCode { get; set; }
        /// <summary>
        /// The counters from here down are strings, so a value such as "0007" keeps its leading
        /// zeros, which an int would reduce to 7; any increment has to parse the text and format it
        /// again.
        /// </summary>
        public string ShiftNo { get; set; }
        public string ReceiptNo { get; set; }
        public string TrainingNo { get; set; }
        public string SuspendNo { get; set; }
        public string POSNo { get; set; }
        /// <summary>
        /// BusinessDt is a DateTime, while MasterBusinessDt below is plain text, so comparing the
        /// two needs a parse first.
        /// </summary>
        public DateTime BusinessDt { get; set; }
        public string POSSlNo { get; set; }
        public string DepositNo { get; set; }
        public string TSuspendNo { get; set; }
        public string TransactionNo { get; set; }
        public string StkTranOutNo { get; set; }
        public string IndentNo { get; set; }
        public string StkTranInNo { get; set; }
        public string GonNo { get; set; }
        public string GrnNo { get; set; }
        public string PONo { get; set; }
        public string CustInvNo { get; set; }
        public string FrInvoiceNo { get; set; }
        public string PromoCode { get; set; }
        public string CreditNoteNo { get; set; }
        public string MasterBusinessDt { get; set; }
        public string BOMNo { get; set; }
        public string BTReceiptNo { get; set; }
        public string GVSerialNo { get; set; }
        public string InstructionNo { get; set; }
        public string AddSpaces { get; set; }
        public string CCOrderNo { get; set; }
        public string CouponNo { get; set; }
        public string CouponRedemNo { get; set; }
        public string STKWTranNo { get; set; }
        public string ECRNo { get; set; }
        /// <summary>
        /// LocCode sits alongside LocationCode above; they are separate columns and nothing here
        /// keeps them equal.
        /// </summary>
        public string LocCode { get; set; }
        public string ModuleName { get; set; }
        public string ProvideAccess { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
        public string LevelNo { get; set; }
        public string MaxPercent { get; set; }
        public string Designation { get; set; }
        public string EnableVipCode { get; set; }
        public string LocName { get; set; }
        public string WHLocCode { get; set; }
        public string Consignment { get; set; }
        public string Franchisee { get; set; }
        public string StoreType { get; set; }
        /// <summary>
        /// Inactive here and ProvideAccess above are strings, not bools, so their meaning depends
        /// on the text stored in them.
        /// </summary>
        public string Inactive { get; set; }
        public string StoreCreated { get; set; }
        public string StoreLaunched { get; set; }
        public string StoreRunningArea { get; set; }
        public string Langitude { get; set; }
        public string Latitude { get; set; }
        public string SFT { get; set; }
        public string DeviceInfo { get; set; }
        public string ContactPerson { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string LandLineNo { get; set; }
        public string Zip { get; set; }
        public string EmailId { get; set; }
        public string MobileNo { get; set; }
        public string URL { get; set; }
        public string RoleId { get; set; }
        public string StoreLogo { get; set; }
    }
}
