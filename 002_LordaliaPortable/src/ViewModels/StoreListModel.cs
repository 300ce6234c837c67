using System;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// A store, or a POS of a store, in the registration lists: BillNo holds the name shown and Guid
    /// its code.
    /// </summary>
    public class StoreListModel
    {
        public string BillNo { get; set; }
        public string Guid { get; set; }
        public string LocCode { get; set; }
        public string FontAsm { get; set; }
    }
}
