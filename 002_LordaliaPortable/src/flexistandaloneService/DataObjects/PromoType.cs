/*
 * Data object holding a tenant ID, a promotion type name and its last modified date.
 */
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using System;

namespace flexistandaloneService.DataObjects
{
    public class PromoType 
    {
        public string TenantID { get; set; }
        public string PromoTypeName { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
