/*
 * Hides the Android soft keyboard when shared code asks, acting on whichever activity is current
 * at the time of the call.
 */
using Android.Views.InputMethods;
using Lordalia.Portable.Interface;
using Xamarin.Forms;

namespace Lordalia.Android.Dependencies
{
    public class AndroidForceKeyboardDismissalService : IForceKeyboardDismissalService
    {
        public void DismissKeyboard()
        {
            // NotAlways leaves the keyboard open if it was shown as forced.
            InputMethodManager
                .FromContext(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.ApplicationContext)
                .HideSoftInputFromWindow(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Window.DecorView.WindowToken, HideSoftInputFlags.NotAlways);
        }
    }
}
