using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPaymentPage : ContentPage
    {
        /// <summary>
        /// The currency a tender line shows, for a local (LCY) and for another currency alike: the
        /// POS has one currency symbol, App.CurrencyType.
        /// </summary>
        private string PosCurrency => App.CurrencyType;
        private string IntCurrency => App.CurrencyType;
    }
}
