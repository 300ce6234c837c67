namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// A user of a store, pulled from the server's Users table. Login matches UserName and PassWord
    /// among the active users of the location.
    /// </summary>
    public class Users
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
        public string DisplayName { get; set; }
        public int LevelNo { get; set; }
        public decimal MaxPercent { get; set; }
        public string Designation { get; set; }
        public bool? EnableVipCode { get; set; }
        public string UniqueCode { get; set; }
        public int RoleId { get; set; }
        public string EmailId { get; set; }
        public string ProfileUrl { get; set; }
        public bool IsActive { get; set; }
    }
}
