/*
 * Mail server settings per tenant and location: host, port, user name and password.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class EmailParam
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// A string, so it must be parsed before use as a numeric port.
        /// </summary>
        public string PortNo { get; set; }
        public string HostName { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
