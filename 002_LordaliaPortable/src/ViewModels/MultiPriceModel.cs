/*
 * Plain data holder with three string properties, MRP, EANCODE and SALES, and no behaviour.
 */
using System.Runtime.CompilerServices;
namespace Lordalia.Portable.ViewModels
{
    public class MultiPriceModel
    {
        public string MRP { get; set; }
        public string EANCODE { get; set; }
        public string SALES { get; set; }
    }
}
