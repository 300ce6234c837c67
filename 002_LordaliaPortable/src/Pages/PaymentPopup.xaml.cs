using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentPopup : ContentPage
    {
        public PaymentPopup()
        {
            // Named entries such as txtCashRec stay null until this runs.
            InitializeComponent();          
        }

        private void ClosePopUp(object sender, EventArgs e)
        {
            // Closes whichever popup is topmost on the popup stack, not necessarily this page.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
