/*
 * Shows a success confirmation popup: the constructor logs the opening and builds the XAML layout,
 * and the close handler tells listeners to clear selected items, logs the closing and removes the
 * top popup.
 */
using System;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SuccessPopup : Rg.Plugins.Popup.Pages.PopupPage {
        /// <summary>
        /// Database controller handed to each audit log call.
        /// </summary>
        private Lordalia.Portable.DB.FlexiDBController manager;

        public SuccessPopup() {
            try{

                Controller.AuditController.AuditLog("SuccessPopup", "Opened Success Popup   ",manager);
                this.manager = Lordalia.Portable.DB.FlexiDBController.DefaultManager;
                // Must run before lblSuccessFont is used, because the label only exists once the
                // XAML has been loaded.
                this.InitializeComponent();
                this.lblSuccessFont.Text = "\uf05d";

            }catch(Exception ex){

            }
        }

        async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                // Subscribers listening on "LORDALIA" with the "ClearSelectedItems" message clear
                // their selections before the popup leaves the stack.
                MessagingCenter.Send<String, String>("LORDALIA", "ClearSelectedItems", "Clear");
                Controller.AuditController.AuditLog("SuccessPopup", "Closed Success Popup   ",manager);

                // Passing true animates the removal of the topmost page on the popup stack.
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);

            }catch(Exception ex){

            }
        }
    }
}
