using Xamarin.Forms;

namespace Lordalia.Portable.Renderer
{
    /// <summary>
    /// Tender amount entry of the payment list; the Android PaymentCustomEntryRenderer selects its
    /// text on focus and drops the underline.
    /// </summary>
    public class PaymentCustomEntry : Entry
    {
    }
}
