/*
 * Named group combining one code per hierarchy level, H1_Code to H5_Code, matching by name the
 * code fields of Hierarchy_1 to Hierarchy_5. Any level may be null.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class HierarchyGroup
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string HG_Code { get; set; }
        public string Description { get; set; }
        public string H1_Code { get; set; }
        public string H2_Code { get; set; }
        public string H3_Code { get; set; }
        public string H4_Code { get; set; }
        public string H5_Code { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
