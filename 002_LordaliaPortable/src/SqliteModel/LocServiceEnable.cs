/*
 * Per-location switches for email, SMS and WhatsApp status requests, each stored as a string
 * rather than a bool.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class LocServiceEnable
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string EmailStatusReq { get; set; }
        public string SMSStatusReq { get; set; }
        public string WhatsappStatusReq { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
