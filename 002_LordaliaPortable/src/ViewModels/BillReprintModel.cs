/*
 * Plain settable record for one bill row in the reprint list: bill number, Guid, location code,
 * FontAsm, date text, net total and user name.
 */
using System;

namespace Lordalia.Portable.ViewModels
{
    public class BillReprintModel
    {
        public string BillNo { get; set; }
        public string Guid { get; set; }
        public string LocCode { get; set; }
        public string FontAsm { get; set; }
        public string BillDate { get; set; }
        public decimal NettTotal { get; set; }
        public string UserName { get; set; }
    }
}
