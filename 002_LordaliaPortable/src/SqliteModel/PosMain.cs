/*
 * Holds one point-of-sale setup row per location: shop identity, address lines, messages,
 * reporting target, tax numbers, device settings and a ReceiptNo, with no key attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class PosMain
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocFormat { get; set; }
        public string LocationCode { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public string POSNo { get; set; }
        public string Add1 { get; set; }
        public string Add2 { get; set; }
        public string Add3 { get; set; }
        public string RunningMessage { get; set; }
        public string Mess1 { get; set; }
        public string Mess2 { get; set; }
        public string Mess3 { get; set; }
        public string ReportingTo { get; set; }
        public string ReportingToId { get; set; }
        public string LableMessage { get; set; }
        /// <summary>
        /// BarCodePort and the other int? fields below may be null, which is not the same as 0;
        /// reading one as an int needs a null check or GetValueOrDefault, which turns null into 0.
        /// </summary>
        public int? BarCodePort { get; set; }
        public string LocalTax { get; set; }
        public string CSTNO { get; set; }
        public int? BarcodePrinter { get; set; }
        public int? SmartCode { get; set; }
        public int? StartSKUCode { get; set; }
        public int? RunSKUCode { get; set; }
        public string ReceiptNo { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
