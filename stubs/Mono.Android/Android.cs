// Stand-in for Mono.Android's Android.* platform types: what the head and its MainActivity call. No native views run here.
using System;
using System.Security.Cryptography;
using System.Text;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return name == InputMethodService ? Android.Views.InputMethods.InputMethodManager.FromContext(this) : null;
        }
    }

    public sealed class ContentResolver : Java.Lang.Object
    {
    }
}

namespace Android.App
{
    public sealed class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        // The focused native view; there are none here.
        public View CurrentFocus => null;

        public bool IsFinishing { get; private set; }

        // What Android does to start an activity.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        // Keys reach the activity first; no native view takes one here.
        public virtual bool DispatchKeyEvent(KeyEvent e) => false;

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Only sets IsFinishing; unlike Android, no pause, stop or destroy callbacks follow.
        /// </summary>
        public void Finish() => IsFinishing = true;
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    // The device run is this app's process: killing it ends the run, which the device learns from Killed.
    public static class Process
    {
        public static event Action Killed;

        public static int MyPid() => System.Diagnostics.Process.GetCurrentProcess().Id;

        public static void KillProcess(int pid)
        {
            // Unlike Android, nothing is stopped: a matching pid only raises Killed, and any other
            // pid is ignored.
            if (pid == MyPid())
                Killed?.Invoke();
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Library resource ids need no update: no library brings resources here.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // The id is made from this machine, so it stays the same from run to run, as on a device.
            public static string GetString(ContentResolver resolver, string name)
            {
                // Any other setting gives null here, where Android returns its stored value.
                if (name != AndroidId)
                    return null;
                // The first 8 hash bytes make 16 lowercase hex digits, the form an Android id has.
                using (var sha = SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName)), 0, 8).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View() { }

        public View(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>
        /// Width and Height stay 0 here; on Android they hold the laid-out size.
        /// </summary>
        public int Width { get; }

        public int Height { get; }

        public string AccessibilityClassName => "android.view.View";

        public IBinder WindowToken { get; } = new Binder();
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }

        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas)
        {
        }
    }

    public sealed class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new View();
    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }
    }

    public enum KeyEventActions { Down = 0, Up = 1 }

    // Android's key codes for the keys a POS keyboard sends.
    public enum Keycode
    {
        Back = 4, DpadUp = 19,
        A = 29, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Enter = 66, Escape = 111, CtrlLeft = 113, CtrlRight = 114,
        F1 = 131, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public sealed class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    // The device shows no soft keyboard, so there is never one to hide.
    public sealed class InputMethodManager : Java.Lang.Object
    {
        static readonly InputMethodManager manager = new InputMethodManager();

        public static InputMethodManager FromContext(Context context) => manager;

        public bool IsAcceptingText => false;

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Widget
{
    public class EditText : View
    {
        public EditText(Context context) : base(context) { }

        public Drawable Background { get; set; }

        public bool ShowSoftInputOnFocus { get; set; } = true;

        /// <summary>
        /// Ignored here; on Android it makes focus select all of the field's text.
        /// </summary>
        public void SetSelectAllOnFocus(bool selectAllOnFocus)
        {
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    // A toast shows as a line on the device's screen (standard output).
    public sealed class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Console.WriteLine("TOAST " + text);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public int ToArgb() => argb;
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp, Repeat, Mirror }
    }

    public sealed class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        {
        }
    }

    public sealed class Paint : Java.Lang.Object
    {
        public bool Dither { get; set; }

        public Shader SetShader(Shader shader) => shader;
    }

    public sealed class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// Draws nothing here, where Android fills the whole canvas with the paint.
        /// </summary>
        public void DrawPaint(Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }

    public sealed class ColorDrawable : Drawable
    {
    }
}

namespace Android.Support.Design.Widget
{
    public sealed class TextInputLayout : ViewGroup
    {
        public TextInputLayout(Context context) : base(context) { }

        /// <summary>
        /// Always null here; Android's layout gives the EditText it wraps.
        /// </summary>
        public Android.Widget.EditText EditText { get; }
    }
}
