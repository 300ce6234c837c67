/*
 * Ends the whole app at once by killing its own Android process.
 */
using Android.OS;
using Lordalia.Portable.Interface;

namespace Lordalia.Android.Dependencies
{
    public class AndroidMethods : IAndroidMethods
    {
        public void CloseApp()
        {
            Process.KillProcess(Process.MyPid());
        }
    }
}
