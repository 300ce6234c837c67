/*
 * Defines plain data classes whose public properties describe rows for a local SQLite store,
 * covering reasons, recipes, roles, SKUs, sales stock, user sessions, stores, taxes and tenant
 * settings. The classes hold no logic and do not reference one another. They share only column
 * names such as TenantId, LocCode and SkuCode, so any joining or copying between them happens by
 * name outside these types. Only ResumedCartSubItems, SKUDetailsLocal, SKUDetailsLocalOld and
 * TenantAPIURLInfo carry the sqlite-net PrimaryKey attribute. Several same-named columns differ in
 * type between classes (TaxPerc is a decimal in TaxFile but a string in SKUDetailsLocal), so
 * values moved across need explicit conversion.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// ReasonMaster Table properties
    /// </summary>
    public class ReasonMaster
    {
        /// <summary>
        /// Every column here is a string except ModifiedDate, which is a non-nullable DateTime and
        /// reads as DateTime.MinValue on a new instance until it is assigned.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string ReasonCode { get; set; }
        public string ReasonDesc { get; set; }
        public string ReasonType { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// ReceipeMaster Table properties
    /// </summary>
    public class ReceipeMaster
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string TranId { get; set; }
        public string MenuServiceCode { get; set; }
        /// <summary>
        /// YieldQty and EffectiveDt are text, so arithmetic on the yield needs parsing first.
        /// Comparing effective dates as strings orders them by characters, which matches time order
        /// only when every value uses one fixed-width format.
        /// </summary>
        public string YieldQty { get; set; }
        public string EffectiveDt { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// ReceipeMasterDetails Table properties
    /// </summary>
    public class ReceipeMasterDetails
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        /// <summary>
        /// TenantId, LocCode and TranId carry the same names as columns of ReceipeMaster, but
        /// nothing in these types ties a detail row to a header row.
        /// </summary>
        public string TranId { get; set; }
        public string ItemCode { get; set; }
        public string RawMatCode { get; set; }
        /// <summary>
        /// RawMatQty is a string like YieldQty, so quantities must be parsed before they are scaled
        /// or summed.
        /// </summary>
        public string RawMatQty { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// Its single column is also the primary key, so the table is a set of distinct RefLineNo
    /// values. Inserting a value that is already present breaks the key constraint and fails rather
    /// than adding a second row.
    /// </summary>
    public class ResumedCartSubItems
    {
        [SQLite.PrimaryKey]
        public string RefLineNo { get; set; }
    }

    /// <summary>
    /// RolesVsModule Table properties
    /// </summary>
    public class RolesVsModule
    {
        /// <summary>
        /// RoleId, ModuleId and SubModuleId are strings here, while SubModule stores ModuleId and
        /// SubModuleId as int, so matching rows across the two needs a conversion on one side.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string RoleId { get; set; }
        public string ModuleId { get; set; }
        public string ModuleName { get; set; }
        public string SubModuleId { get; set; }
        public string SubModuleName { get; set; }
        /// <summary>
        /// CreatedBy and UpdatedBy are nullable ints, unlike the string CreatedBy column on the SKU
        /// classes.
        /// </summary>
        public int? CreatedBy { get; set; }
        public int? UpdatedBy { get; set; }
        /// <summary>
        /// A new instance starts with IsActive false, so a row inserted without setting it is
        /// stored as inactive.
        /// </summary>
        public bool IsActive { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// SalesStock Table properties
    /// </summary>
    public class SalesStock
    {
        /// <summary>
        /// Sales, Refund, FreeSales and GstPerc are float, while the money columns are decimal. C#
        /// has no implicit conversion between float and decimal, so an expression such as
        /// (decimal)Sales * CostValue needs the explicit cast.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public DateTime StockDate { get; set; }
        public string SkuCode { get; set; }
        public string PluCode { get; set; }
        public float Sales { get; set; }
        public float Refund { get; set; }
        public float FreeSales { get; set; }
        public decimal SalesValue { get; set; }
        public float GstPerc { get; set; }
        public decimal Discount { get; set; }
        public decimal otherCharges { get; set; }
        public decimal ServiceTax { get; set; }
        public bool NonInventory { get; set; }
        public string SuppCode { get; set; }
        public decimal CostValue { get; set; }
        public decimal MRPValue { get; set; }
        public decimal ACPValue { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// ServiceStatus Table properties
    /// </summary>
    public class ServiceStatus
    {
        /// <summary>
        /// PosNo is an int here, while SODUserSummary keeps PosNo as a string, so matching the two
        /// needs a conversion.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string BillNo { get; set; }
        public int PosNo { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerNo2 { get; set; }
        public string EmailId { get; set; }
        /// <summary>
        /// EmailStatus, SMSStatus and WhatsappStatus are free text, and no type here restricts
        /// their values.
        /// </summary>
        public string EmailStatus { get; set; }
        public string SMSStatus { get; set; }
        public string WhatsappStatus { get; set; }
        /// <summary>
        /// Both dates are nullable, so a row can exist with no shopping or modified time. This
        /// differs from the required ModifiedDate on ReasonMaster, SalesStock, TaxFile and others.
        /// </summary>
        public DateTime? Shoppingdate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }

    /// <summary>
    /// Repeats the first block of SKUDetailsLocal columns, TenantId through CreatedBy, with the
    /// same names, order and types. It has no Id, no key attribute and no date, menu, variant,
    /// price or tax columns, so only those shared columns map across property by property.
    /// </summary>
    public class SKUDetailsLocalNew
    {
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string SkuCode { get; set; }
        public string SkuLongName { get; set; }
        public string SkuShortName { get; set; }
        public string GroupCode { get; set; }
        public string HG_Group { get; set; }
        public string BrandCode { get; set; }
        public string MfgCode { get; set; }
        public string VendorCode { get; set; }
        public string TaxCode { get; set; }
        public string UnitCode { get; set; }
        /// <summary>
        /// The bool? flags have three states, so each test must decide how null counts. For
        /// example, Kit == true is false for null, while Kit != false is true for null.
        /// </summary>
        public bool? OpenRate { get; set; }
        public bool? Kit { get; set; }
        public bool? Discountable { get; set; }
        public bool? Combi { get; set; }
        public bool? NonInv { get; set; }
        public float? CaseQty { get; set; }
        public float? InnerCase { get; set; }
        public float? QOH { get; set; }
        /// <summary>
        /// EanNumber is typed as a nullable bool, while the code string itself is EanCode.
        /// </summary>
        public bool? EanNumber { get; set; }
        public string EanCode { get; set; }
        public bool? AllowDecimal { get; set; }
        public string HSNCode { get; set; }
        public float? CessPerPc { get; set; }
        public float? CessPerc { get; set; }
        public string ItemDescLanguage { get; set; }
        public string ImagePath { get; set; }
        public string ChageBy { get; set; }
        public string CreatedBy { get; set; }
    }

    /// <summary>
    /// SKUDetailsLocal Table properties
    /// </summary>
    public class SKUDetailsLocal
    {
        /// <summary>
        /// The primary key is the string Id, so one SkuCode can appear in several rows as long as
        /// each has its own Id. With sqlite-net, InsertOrReplace replaces an existing row only when
        /// the Id matches.
        /// </summary>
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string SkuCode { get; set; }
        public string SkuLongName { get; set; }
        public string SkuShortName { get; set; }
        public string GroupCode { get; set; }
        public string HG_Group { get; set; }
        public string BrandCode { get; set; }
        public string MfgCode { get; set; }
        public string VendorCode { get; set; }
        public string TaxCode { get; set; }
        public string UnitCode { get; set; }
        public bool? OpenRate { get; set; }
        public bool? Kit { get; set; }
        public bool? Discountable { get; set; }
        public bool? Combi { get; set; }
        public bool? NonInv { get; set; }
        public float? CaseQty { get; set; }
        public float? InnerCase { get; set; }
        public float? QOH { get; set; }
        public bool? EanNumber { get; set; }
        public string EanCode { get; set; }
        public bool? AllowDecimal { get; set; }
        public string HSNCode { get; set; }
        public float? CessPerPc { get; set; }
        public float? CessPerc { get; set; }
        public string ItemDescLanguage { get; set; }
        public string ImagePath { get; set; }
        public string ChageBy { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedDate and ModifiedDate are nullable here but required in SkuMaster, so copying
        /// into SkuMaster needs a fallback. For instance, GetValueOrDefault() yields
        /// DateTime.MinValue for null.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public bool IsMenu { get; set; }

        /// <summary>
        /// VariantId1/ElementId1 and VariantId2/ElementId2 are two independent string pairs, and
        /// VariantFlag and BatchFlag are plain bools that default to false.
        /// </summary>
        public string VariantId1 { get; set; }

        public string ElementId1 { get; set; }

        public string VariantId2 { get; set; }

        public string ElementId2 { get; set; }

        public bool VariantFlag { get; set; }

        public bool BatchFlag { get; set; }

        /// <summary>
        /// The cost columns ACP through AvgCP, and ROL and ROQ, are nullable decimals. Totals over
        /// them need a null policy; LINQ Sum over decimal? values skips nulls.
        /// </summary>
        public decimal? ACP { get; set; }

        public decimal? LastACP { get; set; }

        public decimal? DealerSP { get; set; }

        public decimal? LastCP { get; set; }

        public decimal? AvgCP { get; set; }
        public decimal? ROL { get; set; }

        public decimal? ROQ { get; set; }
        /// <summary>
        /// Priority is int? here but int in SKUDetailsLocalOld, so copying a null there needs a
        /// default.
        /// </summary>
        public int? Priority { get; set; }
        public bool? Inactive { get; set; }

        public string HGCode { get; set; }
        public string H1_Code { get; set; }

        public string category { get; set; }

        public string H2_Code { get; set; }
        public string Department { get; set; }

        public string TaxDesc { get; set; }
        /// <summary>
        /// TaxPerc, CGSTPerc and SGSTPerc are strings while IGSTPerc is a decimal, and TaxFile
        /// holds all four as decimal. Filling these from a TaxFile row means formatting three
        /// values to text, and computing with them means parsing back, e.g. decimal.Parse("18")
        /// gives 18m.
        /// </summary>
        public string TaxPerc { get; set; }
        public string TaxGroup { get; set; }
        public string CGSTPerc { get; set; }
        public string SGSTPerc { get; set; }
        public decimal IGSTPerc { get; set; }

        /// <summary>
        /// SalePriceItem, MRPItem and CostPriceItem are non-nullable decimals, so an unset price
        /// reads as 0 rather than null.
        /// </summary>
        public decimal SalePriceItem { get; set; }
        public decimal MRPItem { get; set; }
        public decimal CostPriceItem { get; set; }
        public string MultiPriceId { get; set; }

        /// <summary>
        /// LastBatchNo and SelectedBatchNo are separate strings, so setting SelectedBatchNo leaves
        /// LastBatchNo unchanged.
        /// </summary>
        public string LastBatchNo { get; set; }

        public string SelectedBatchNo { get; set; }

        public string KitSectionCode { get; set; }

        public string KitSectionName { get; set; }

        public bool CategoryImageStatus { get; set; }


        /// <summary>
        /// ImageVisible and LabelVisible, like CategoryImageStatus, default to false on a new
        /// instance.
        /// </summary>
        public bool ImageVisible { get; set; }
        public bool LabelVisible { get; set; }
    }

    /// <summary>
    /// SKUDetailsLocalOld Table properties
    /// </summary>
    public class SKUDetailsLocalOld
    {
        /// <summary>
        /// Keyed by SkuCode alone, so rows for one SkuCode at two LocCode values share a key and
        /// only one of them can be stored. This type also has no TenantId or Id column.
        /// </summary>
        [SQLite.PrimaryKey]
        public string SkuCode { get; set; }
        public string LocCode { get; set; }
        public string SkuLongName { get; set; }
        public string SkuShortName { get; set; }
        public string GroupCode { get; set; }
        public string HG_Group { get; set; }
        public string BrandCode { get; set; }
        public string MfgCode { get; set; }
        public string VendorCode { get; set; }
        public string TaxCode { get; set; }
        public string UnitCode { get; set; }
        public bool? OpenRate { get; set; }
        public bool? Kit { get; set; }
        public bool? Discountable { get; set; }
        public bool? Combi { get; set; }
        public bool? NonInv { get; set; }
        public float? CaseQty { get; set; }
        public float? InnerCase { get; set; }
        /// <summary>
        /// QOH is a string here, whereas the other SKU classes hold it as float?, so moving QOH
        /// between them needs parsing or formatting.
        /// </summary>
        public string QOH { get; set; }
        public bool? EanNumber { get; set; }
        public string EanCode { get; set; }
        public bool? AllowDecimal { get; set; }
        public string HSNCode { get; set; }
        public float? CessPerc { get; set; }

        public float? CessPerPc { get; set; }

        public string ItemDescLanguage { get; set; }
        public string ImagePath { get; set; }
        public string ChageBy { get; set; }
        public string CreatedBy { get; set; }

        /// <summary>
        /// PluQty is a float, and CostPrice, MRP, SalePrice and ACP are non-nullable decimals that
        /// read as 0 when unset. LastCostPrice, LastACP and DealerSP below are nullable.
        /// </summary>
        public string PluCode { get; set; }
        public float PluQty { get; set; }
        public decimal CostPrice { get; set; }
        public decimal MRP { get; set; }
        public decimal SalePrice { get; set; }
        public decimal ACP { get; set; }

        public string ColourCode { get; set; }
        public string SizeCode { get; set; }


        public decimal? LastCostPrice { get; set; }
        public decimal? LastACP { get; set; }
        public decimal? DealerSP { get; set; }
        /// <summary>
        /// ExpiryMonth and ExpiryYear are separate nullable ints, so a date has to be built from
        /// both, e.g. new DateTime(2030, 4, 1). If either is null there is nothing to build, and a
        /// month outside 1 to 12 makes the constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public int? ExpiryMonth { get; set; }
        public int? ExpiryYear { get; set; }
        /// <summary>
        /// Priority is a plain int here and reads as 0 until set.
        /// </summary>
        public int Priority { get; set; }
        public bool? Inactive { get; set; }

        public string HGCode { get; set; }
        public string H1_Code { get; set; }

        public string category { get; set; }

        public string H2_Code { get; set; }
        public string Department { get; set; }


        /// <summary>
        /// The columns from VendorName to LeadTime are all strings, including GST, DiscPerc,
        /// CreditDays and LeadDays, so any numeric use needs parsing.
        /// </summary>
        public string VendorName { get; set; }
        public string GST { get; set; }
        public string DiscPerc { get; set; }
        public string CreditDays { get; set; }
        public string FGL { get; set; }
        public string DrugLicense { get; set; }
        public string LeadDays { get; set; }
        public string LeadTime { get; set; }

        /// <summary>
        /// Same tax column types as SKUDetailsLocal: three percentage strings plus a decimal
        /// IGSTPerc.
        /// </summary>
        public string TaxDesc { get; set; }
        public string TaxPerc { get; set; }
        public string TaxGroup { get; set; }
        public string CGSTPerc { get; set; }
        public string SGSTPerc { get; set; }
        public decimal IGSTPerc { get; set; }

    }

    /// <summary>
    /// SKUDateData properties
    /// </summary>
    public class SKUDateData
    {
        /// <summary>
        /// Holds ServerDate, LastUpdatedSKUDate and skucode as text, under the same names and types
        /// as the matching TenantAPIURLInfo properties, so values copy across by name. Comparing
        /// the dates needs parsing unless every value uses one fixed-width format.
        /// </summary>
        public string ServerDate { get; set; }
        public string LastUpdatedSKUDate { get; set; }
        public string skucode { get; set; }
    }

    /// <summary>
    /// SKUItemCart Table properties
    /// </summary>
    public class SKUItemCart
    {
        /// <summary>
        /// Every column, including MRP and PluQty, is a string, so a line total needs both parsed
        /// first. With '.' as the decimal separator, "12.50" times "2" gives 25.00 after
        /// decimal.Parse.
        /// </summary>
        public string SkuCode { get; set; }
        public string SkuLongName { get; set; }
        public string SkuShortName { get; set; }
        public string MRP { get; set; }
        public string PluQty { get; set; }
        public string EanCode { get; set; }
        public string PluCode { get; set; }

        public string HGCode { get; set; }
        public string H1_Code { get; set; }

        public string Category { get; set; }

        public string H2_Code { get; set; }
        public string Department { get; set; }
        public string LocCode { get; set; }
        /// <summary>
        /// IsActive is text, so a test for it depends on the exact stored string rather than a
        /// bool.
        /// </summary>
        public string IsActive { get; set; }
    }

    /// <summary>
    /// SkuMaster Table properties
    /// </summary>
    public class SkuMaster
    {
        /// <summary>
        /// Has the same column names and order as SKUDetailsLocal from Id through IsMenu, but no
        /// key attribute. CreatedDate and ModifiedDate are required DateTimes here.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string SkuCode { get; set; }
        public string SkuLongName { get; set; }
        public string SkuShortName { get; set; }
        public string GroupCode { get; set; }
        public string HG_Group { get; set; }
        public string BrandCode { get; set; }
        public string MfgCode { get; set; }
        public string VendorCode { get; set; }
        public string TaxCode { get; set; }
        public string UnitCode { get; set; }
        public bool? OpenRate { get; set; }
        public bool? Kit { get; set; }
        public bool? Discountable { get; set; }
        public bool? Combi { get; set; }
        public bool? NonInv { get; set; }
        public float? CaseQty { get; set; }
        public float? InnerCase { get; set; }
        public float? QOH { get; set; }
        public bool? EanNumber { get; set; }
        public string EanCode { get; set; }
        public bool? AllowDecimal { get; set; }
        public string HSNCode { get; set; }
        public float? CessPerPc { get; set; }
        public float? CessPerc { get; set; }
        public string ItemDescLanguage { get; set; }
        public string ImagePath { get; set; }
        public string ChageBy { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool IsMenu { get; set; }
    }

    /// <summary>
    /// SKUMultiPrice Table properties
    /// </summary>
    public class SKUMultiPrice
    {
        /// <summary>
        /// MRP and SalePrice are non-nullable decimals. LastUpdated may be null, while ModifiedDate
        /// always holds a value, DateTime.MinValue if never set.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string SkuCode { get; set; }
        public decimal MRP { get; set; }
        public decimal SalePrice { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// SKURackDetails Table properties
    /// </summary>
    public class SKURackDetails
    {
        /// <summary>
        /// LastUpdated is a DateTimeOffset? while ModifiedDate is a DateTime, so comparing them
        /// needs a conversion. LastUpdated.Value.DateTime drops the offset, while
        /// LastUpdated.Value.UtcDateTime shifts to UTC.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string SkuCode { get; set; }
        public string RackNo { get; set; }
        public string ShelfNo { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTime ModifiedDate { get; set; }
    }


    /// <summary>
    /// SODUserSummary Table properties
    /// </summary>
    public class SODUserSummary
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PosNo { get; set; }
        public string UserId { get; set; }
        public string UniqueId { get; set; }
        /// <summary>
        /// FloatValue is a decimal. The session times are nullable and can be absent, while
        /// SODStart and EODEnd default to false.
        /// </summary>
        public decimal FloatValue { get; set; }
        public DateTime? POSOpenTime { get; set; }
        public DateTime? EODTime { get; set; }
        public bool SODStart { get; set; }
        public bool EODEnd { get; set; }
        public DateTime? LoginTime { get; set; }
        public DateTime? LogoutTime { get; set; }
        /// <summary>
        /// NoOfMinutes is stored on its own, and nothing in this type keeps it in step with
        /// LoginTime and LogoutTime. Their difference for 09:00 and 10:30 has TotalMinutes 90.
        /// </summary>
        public int NoOfMinutes { get; set; }
        /// <summary>
        /// BillNoStart and BillNoEnd are ints, so a range from 101 to 120 spans 20 bills counting
        /// both ends.
        /// </summary>
        public int BillNoStart { get; set; }
        public int BillNoEnd { get; set; }
        public string UserSODNotes { get; set; }
        public string UserEODNotes { get; set; }
        public decimal SalesTransValue { get; set; }
        /// <summary>
        /// Counts such as SalesTransCount and VoidBillCount are decimals like the value columns.
        /// They add to them without casts, but their type does not keep them whole.
        /// </summary>
        public decimal SalesTransCount { get; set; }
        public decimal SalesRefundValue { get; set; }
        public decimal SalesRefundCount { get; set; }
        public decimal CancelValue { get; set; }
        public decimal CancelTranCount { get; set; }
        public decimal VoidTranCount { get; set; }
        public decimal VoidBillCount { get; set; }
        public decimal NoSaleCount { get; set; }
        public decimal PriceOverrideCount { get; set; }
        public decimal CustomerValueCount { get; set; }
        public decimal CustomerTranCount { get; set; }
        public decimal Discounts { get; set; }
        public decimal GST { get; set; }
        public decimal CessTax { get; set; }
        public decimal Returns { get; set; }
        public decimal CreditAmount { get; set; }
        public decimal Roundoff { get; set; }
        public decimal Col1 { get; set; }
        public decimal Col2 { get; set; }
    }

    /// <summary>
    /// StoreFranchisee Table properties
    /// </summary>
    public class StoreFranchisee
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        /// <summary>
        /// Markup and MarkDown are nullable floats, so applying them to decimal prices needs a null
        /// check and a cast to decimal.
        /// </summary>
        public float? Markup { get; set; }
        public float? MarkDown { get; set; }
        public string GSTNo { get; set; }
        public string PAN { get; set; }
        public string FLNo { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// StoreMaster Table properties
    /// </summary>
    public class StoreMaster
    {
        /// <summary>
        /// Consignment, Franchisee, Inactive, SFT and the dates are nullable and can be left unset.
        /// Langitude and Latitude are stored as text.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string LocName { get; set; }
        public string WHLocCode { get; set; }
        public bool? Consignment { get; set; }
        public bool? Franchisee { get; set; }
        public string StoreType { get; set; }
        public bool? Inactive { get; set; }
        public DateTime? StoreCreated { get; set; }
        public DateTime? StoreLaunched { get; set; }
        public string StoreRunningArea { get; set; }
        public string Langitude { get; set; }
        public string Latitude { get; set; }
        public float? SFT { get; set; }
        public string StoreLogo { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string CINno { get; set; }
    }

    /// <summary>
    /// SubModule Table properties
    /// </summary>
    public class SubModule
    {
        /// <summary>
        /// SubModuleId and ModuleId are ints here, while RolesVsModule keeps them as strings.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public int SubModuleId { get; set; }
        public string SubModuleName { get; set; }
        public string SubModuleDesc { get; set; }
        public int ModuleId { get; set; }
        public bool IsActive { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// TaxFile Table properties
    /// </summary>
    public class TaxFile
    {
        /// <summary>
        /// TaxPerc, CGSTPerc, SGSTPerc and IGSTPerc are all decimals, the typed counterparts of the
        /// string columns in SKUDetailsLocal. For example, 100m * 9m / 100 gives 9m.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string TaxCode { get; set; }
        public string TaxDesc { get; set; }
        public decimal TaxPerc { get; set; }
        public string TaxGroup { get; set; }
        public decimal CGSTPerc { get; set; }
        public decimal SGSTPerc { get; set; }
        public decimal IGSTPerc { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// TenantAPIURLInfo Table properties
    /// </summary>
    public class TenantAPIURLInfo
    {
        /// <summary>
        /// TenantId is the primary key, so the table holds at most one row per tenant. Saving
        /// another row with the same TenantId through sqlite-net InsertOrReplace overwrites the
        /// whole row, including LocCode, POSNo and the printer settings.
        /// </summary>
        [SQLite.PrimaryKey]
        public string TenantId { get; set; }
        public string StoreName { get; set; }
        public string StoreUrl { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string ZIPCode { get; set; }
        public string TimeZone { get; set; }
        public string Phone { get; set; }
        public string Currency { get; set; }
        public string TermsConditions { get; set; }
        public string TenantURL { get; set; }
        public string RegisterIP { get; set; }
        public string StoreType { get; set; }
        public string StoreCount { get; set; }
        public string CountryPhoneCode { get; set; }
        public string Address { get; set; }
        public string SubscriptionType { get; set; }
        public string MarketType { get; set; }
        public string TenantAPIUrl { get; set; }
        public string LocCode { get; set; }
        public string LocName { get; set; }
        public string DeviceInfo { get; set; }
        /// <summary>
        /// POSNo and NetworkPrinterPort are ints that read as 0 until set, while Port is a separate
        /// string column.
        /// </summary>
        public int POSNo { get; set; }
        public string PrinterType { get; set; }
        public int NetworkPrinterPort { get; set; }
        public string NetworkPrinterAddress { get; set; }
        public string BultoothAddress { get; set; }
        public string StoreLogo { get; set; }
        public string LastUpdatedSKUDate { get; set; }
        public string ServerDate { get; set; }
        public string skucode { get; set; }
        public string PrinterColumn { get; set; }
        public string DesignType { get; set; }
        public string Port { get; set; }
        /// <summary>
        /// DisplayImages and RoundOfforNot default to false. RoundValue and RoundType are strings,
        /// so RoundValue must be parsed before it can be used in arithmetic.
        /// </summary>
        public bool DisplayImages { get; set; }
        public bool RoundOfforNot { get; set; }
        public string RoundValue { get; set; }
        public string RoundType { get; set; }
        public string Currencysymbol { get; set; }
        public string Currencycode { get; set; }
    }

    /// <summary>
    /// TestScenario Table properties
    /// </summary>
    public class TestScenario
    {
        /// <summary>
        /// Both date columns, DateTimeOffsetCol included, are plain DateTime and keep no UTC
        /// offset; a value's Kind is the only zone information it carries.
        /// </summary>
        public string Id { get; set; }
        public string TenantID { get; set; }
        public DateTime NormatDatetime { get; set; }
        public DateTime DateTimeOffsetCol { get; set; }
    }

    /// <summary>
    /// TodoItem Table properties
    /// </summary>
    public class TodoItem
    {
        /// <summary>
        /// Complete defaults to false, and altIdentity is an int that reads as 0 until assigned; no
        /// attribute here makes any column a key or auto-increment.
        /// </summary>
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Text { get; set; }
        public string LocCode { get; set; }
        public bool Complete { get; set; }
        public int altIdentity { get; set; }
    }

}
