/*
 * Holds a bill number and a FontAsm string, both freely settable.
 */
namespace Lordalia.Portable.ViewModels
{
   public class BillKotReprintModel
    {
        public string BillNo { get; set; }
        public string FontAsm { get; set; }
    }
}
