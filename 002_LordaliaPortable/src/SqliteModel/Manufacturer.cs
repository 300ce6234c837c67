/*
 * Holds one manufacturer code and name scoped by TenantId and LocCode, with creator, changer and
 * ModifiedDate; no property is marked as a key.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class Manufacturer
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string MfgCode { get; set; }
        public string MfgName { get; set; }
        public string CreatedBy { get; set; }
        public string ChangeBy { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
