/*
 * Holds one bill printing content entry per TenantId and LocCode, with column type, content text,
 * an active flag, format and template names and audit fields, and no key attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class PrintBillContentMast
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PrinterColumnType { get; set; }
        public string PrinterContent { get; set; }
        public bool IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string FormatId { get; set; }
        public string TemplateName { get; set; }
    }
}
