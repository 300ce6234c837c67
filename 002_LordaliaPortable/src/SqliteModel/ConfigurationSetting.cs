/*
 * A record of Type and Name strings scoped by tenant and location. Active defaults to false, so a
 * new record reads as inactive.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class ConfigurationSetting
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
