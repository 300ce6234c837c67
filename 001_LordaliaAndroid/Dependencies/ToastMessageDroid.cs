using Android.Widget;
using Lordalia.Portable.Interface;

namespace Lordalia.Android.Dependencies
{
    public class ToastMessageDroid : ToastMessage
    {
        public void LongAlert(string message)
        {
            // Uses the application context, not an activity.
            Toast.MakeText(global::Android.App.Application.Context, message, ToastLength.Long).Show();
        }
    }
}
