/*
 * Holds a POS counter's tenant, location code, name and number.
 */
namespace Lordalia.Portable.ViewModels
{
    public class POSLocal
    {
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PosName { get; set; }
        public int PosNo { get; set; }
    }
}
