using Android.App;

namespace Lordalia.Platform.Droid
{
    /// <summary>
    /// The running activity, for the renderers; MainActivity sets it.
    /// </summary>
    public static class Effects
    {
        public static Activity Activity { get; set; }
    }
}
