/*
 * Defines one sqlite-net table row of invoice print layout data, keyed by Id and scoped by
 * TenantId and LocCode.
 */
using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    public class InvoicePrintDataLocal
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PrinterColumnType { get; set; }
        /// <summary>
        /// Serial is an int, so ordering by it puts 10 after 9, where text ordering would put "10"
        /// first.
        /// </summary>
        public int Serial { get; set; }
        public string ColumnData { get; set; }
        public string ContentData { get; set; }
        public string AlignMent { get; set; }
        public string FontAttribute { get; set; }
        public bool IsActive { get; set; }
        public string TemplateName { get; set; }
        public string Section { get; set; }
    }
}
