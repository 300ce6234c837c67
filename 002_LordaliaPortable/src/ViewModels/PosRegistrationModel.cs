/*
 * Carries the five string fields that POSListViewModel posts as JSON to register a POS to a
 * device. PosNo is the counter number as text.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System.Net.Http;

namespace Lordalia.Portable.ViewModels
{
    public class PosRegistrationModel
    {
        public string TenantID { get; set; }
        public string LocCode { get; set; }
        public string PosNo { get; set; }
        public string DeviceUniqueId { get; set; }
        public string UserId { get; set; }
    }
}
