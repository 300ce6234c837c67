/*
 * One line of a GON document, with item codes, prices, quantities, discounts, and a percentage and
 * values for each tax. It shares GONNo with the GONMast header. Unlike GrnTran, it has a
 * ReasonCode and no ModifiedDate.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class GONTran
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public int GONNo { get; set; }
        public string SkuCode { get; set; }
        public decimal ACP { get; set; }
        public decimal CostPrice { get; set; }
        public decimal MRP { get; set; }
        public decimal SalePrice { get; set; }
        /// <summary>
        /// Qty, FreeQty and FixDisc are float while prices are decimal, and C# has no implicit
        /// conversion between them. For example, Qty 2.5 times CostPrice 10.00 needs (decimal)Qty
        /// and gives 25.000.
        /// </summary>
        public float Qty { get; set; }
        public float FreeQty { get; set; }
        public float FixDisc { get; set; }
        public decimal FixDiscAmtPc { get; set; }
        public decimal Tax { get; set; }
        public string EANCode { get; set; }
        public decimal ItemTaxInValue { get; set; }
        public string ReasonCode { get; set; }
        public string ColourCode { get; set; }
        public string SizeCode { get; set; }
        /// <summary>
        /// Each tax has a percentage plus item and total values, and nothing here computes one from
        /// another.
        /// </summary>
        public decimal CGSTPer { get; set; }
        public decimal CGSTItemVal { get; set; }
        public decimal CGSTVal { get; set; }
        public decimal SGSTPer { get; set; }
        public decimal SGSTItemVal { get; set; }
        public decimal SGSTVal { get; set; }
        public decimal IGSTPer { get; set; }
        public decimal IGSTItemVal { get; set; }
        public decimal IGSTVal { get; set; }
        public string HSNCode { get; set; }
        public decimal CESSPerPc { get; set; }
        public float CessPerc { get; set; }
        public decimal CessItemVal { get; set; }
        public decimal CessVal { get; set; }
    }
}
