using System.Linq;
using Android.Provider;
using Java.Net;
using Lordalia.Portable.Interface;

namespace Lordalia.Android.Dependencies
{
    /// <summary>
    /// The device's Android id, and the Wi-Fi MAC; Android answers 02:00:00:00:00:00 when it has none.
    /// </summary>
    public class ServiceImeiDroid : IServiceImei
    {
        public string GetImei()
        {
            return Settings.Secure.GetString(global::Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        public string GetMac()
        {
            var wifi = NetworkInterface.GetByName("wlan0");
            return wifi == null ? "02:00:00:00:00:00" : string.Join(":", wifi.GetHardwareAddress().Select(b => b.ToString("X2")));
        }
    }
}
