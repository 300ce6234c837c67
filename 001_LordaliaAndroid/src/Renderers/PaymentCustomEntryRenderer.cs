/*
 * Styles Android entries so that focusing one selects all its text, and replaces the native
 * background with a plain ColorDrawable of color zero, which is transparent.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Lordalia.Portable.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Lordalia.Android.Renderers
{
    public class PaymentCustomEntryRenderer : EntryRenderer
    {
        public PaymentCustomEntryRenderer(Context context) : base(context)
        {
            AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // Set only on first attach, so tapping into the field selects the whole value,
                // ready to be overwritten.
                Control.SetSelectAllOnFocus(true);
            }
            if (Control != null)
            {
                Control.Background = new ColorDrawable();
            }
        }

    }
}
