/*
 * Holds one printer entry per TenantId and LocCode with PrinterDetails and PrinterCutSeq text, and
 * NoofPrints kept as a string that needs parsing before use as a count.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class PrintersMaster
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PrinterCode { get; set; }
        public string PrinterDetails { get; set; }
        public string PrinterCutSeq { get; set; }
        public string NoofPrints { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
