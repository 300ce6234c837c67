using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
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
            // Closes this page, whether it was shown modally or pushed onto the navigation stack.
            if (Navigation.ModalStack.Contains(this))
                Navigation.PopModalAsync();
            else
                Navigation.PopAsync();
        }
    }
}
