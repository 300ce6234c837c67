/*
 * Tracks whether the Android soft keyboard is showing and reports changes through
 * SoftKeyboard.Current, while keeping it hidden for fields with ShowSoftInputOnFocus off. Each
 * layout pass finds the focused EditText and compares the input manager's IsAcceptingText with the
 * value stored last time. It raises an event only when that value changed or when a keyboard-less
 * field has focus.
 */
using Android.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Lordalia.Platform.Droid;
using Lordalia.Portable;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using System;
using Android.Runtime;

namespace Lordalia.Android.Renderers
{
    public class SoftkeyboardDisabledEntryRenderer : EntryRenderer, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Static, so the cached manager and the last state are shared by every instance of this
        /// renderer.
        /// </summary>
        private static InputMethodManager _inputManager;
        private static bool _wasAcceptingText;

        public SoftkeyboardDisabledEntryRenderer(Context context) : base(context)
        {
        }

        private void OnPropertyChanging(object sender, PropertyChangingEventArgs propertyChangingEventArgs)
        {
            OnGlobalLayout();
        } 
        public void OnGlobalLayout()
        {
            try {
                // Fetched again when missing or when its Java handle has been released.
                if (_inputManager == null || _inputManager.Handle == IntPtr.Zero)
                {
                    _inputManager = (InputMethodManager)Effects.Activity.GetSystemService(Context.InputMethodService);
                }

                var focusedView = Effects.Activity.CurrentFocus;

                // Focus on a plain layout counts as keyboard hidden; the current state is stored
                // so the next comparison starts from it.
                if (focusedView.AccessibilityClassName == "android.view.ViewGroup")
                {
                    SoftKeyboard.Current.InvokeVisibilityChanged(false);
                    _wasAcceptingText = _inputManager.IsAcceptingText;
                    return;
                }

                EditText focused;

                // Material text inputs wrap the real EditText; focus on anything else that is not
                // an EditText ends the pass.
                var _DroidfocusedviewParent = focusedView as TextInputLayout;
                if (_DroidfocusedviewParent != null)
                {
                    focused = _DroidfocusedviewParent.EditText;
                }
                else
                {
                    var focusedView2 = focusedView as EditText;

                    if (focusedView2 != null)
                    {
                        focused = focusedView2;
                    }
                    else
                    {
                        return;
                    }
                }

                if (!focused.ShowSoftInputOnFocus && _inputManager is InputMethodManager && focusedView != null)
                {
                    _inputManager?.HideSoftInputFromWindow(focusedView.WindowToken, 0);
                }

                // No change since the last pass means no event, except that keyboard-less fields
                // are reported hidden again.
                if (_wasAcceptingText == _inputManager?.IsAcceptingText)
                {
                    if (!focused.ShowSoftInputOnFocus)
                    {
                        SoftKeyboard.Current.InvokeVisibilityChanged(false);
                    }
                    return;
                }


                SoftKeyboard.Current.InvokeVisibilityChanged(_inputManager.IsAcceptingText);
                _wasAcceptingText = _inputManager.IsAcceptingText;
            } catch (Exception)
            {
            }
        }

    }
}
