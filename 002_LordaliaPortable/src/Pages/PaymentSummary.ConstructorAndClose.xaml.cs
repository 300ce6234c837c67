/*
 * A popup page that loads its XAML layout when constructed and whose handler closes the popup.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentSummary : PopupPage
    {
        public PaymentSummary()
        {
            InitializeComponent();
        }

        async void ClosePopUp(object sender, EventArgs e)
        {
            // Pops the topmost popup, which is this page only while nothing sits above it.
            await PopupNavigation.Instance.PopAsync();
        }
    }


}
