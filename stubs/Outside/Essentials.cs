// Stand-in for the few Xamarin.Essentials calls the app makes (AppInfo, VersionTracking, Email).
using System;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        // The version of the running app: the assembly of its Application, else the entry assembly.
        public static string VersionString => (Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly()).GetName().Version.ToString();
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => AppInfo.VersionString;
    }

    // There is no mail app here.
    public static class Email
    {
        public static Task ComposeAsync(string subject, string body, params string[] to)
        {
            throw new NotSupportedException();
        }
    }
}
