using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// One audit log entry. Update is "N" until the entry has been uploaded.
    /// </summary>
    public class AuditMobile
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PosNo { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string AuditDate { get; set; }
        public string Type { get; set; }
        public string Particulars { get; set; }
        public string Update { get; set; }
    }
}
