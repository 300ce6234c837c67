/*
 * Shows a popup for a payment items model. The constructor writes an audit entry, builds the XAML
 * view and binds it to the model. Each time the popup appears, the app's currency type is copied
 * onto that model in lowercase. The close handler logs and removes the popup. Every step swallows
 * its exceptions.
 */
using System;
using System.ComponentModel;
using FFImageLoading.Forms;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentItemsPopup : PopupPage
    {
        FlexiDBController manager;

        ///<summary> 
        /// Constructor 
        ///</summary> 
        public PaymentItemsPopup(PaymentItemsModel model)
        {
            // The audit call has its own try block, so a logging failure doesn't stop the view
            // from being built.
            try {
                this.manager = FlexiDBController.DefaultManager;
                AuditController.AuditLog(" Flex Payment", "Opened PaymentItems Popup   with " + FlexiLocalDBController.UserInfo.DeviceInfo, manager);
            } catch (Exception) {
            }

            try {

                Model = model;

                InitializeComponent();

                this.BindingContext = Model;

            } catch (Exception) {

            }

        }

        public INotifyPropertyChanged Model { get; set; }

        

        protected async override void OnAppearing()
        {
            // If the binding context isn't a PaymentItemsModel, the cast gives null and the
            // exception is swallowed, so the currency stays unchanged.
            try {
                (this.BindingContext as PaymentItemsModel).CurrencyType = App.CurrencyType.ToLower();
 
            } catch (Exception) {

            }

        }


        private void ClosePopUp(object sender, EventArgs e)
        {
            try {
                AuditController.AuditLog("Lordalia Payment", "Closed PaymentItems Popup", null);
                // Removes the topmost popup, with animation.
                PopupNavigation.Instance.PopAsync(true);
            } catch (Exception) {
            }
        }
    }

}
