using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    /// <summary>
    /// The pay-bills page. The payment page names it only as the sender of its "payBillsGestures"
    /// message.
    /// </summary>
    public class PayBillsPage : ContentPage
    {
    }
}
