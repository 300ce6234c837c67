/*
 * Shows a popup page bound to a schemes view model, writing an audit entry when the page is
 * constructed and when it is closed, and closing it by popping the popup navigation stack.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Lordalia.Portable.DB;
using Lordalia.Portable.Controller;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchemesViewPopup : PopupPage
    {
        FlexiDBController manager;

        /// <summary>
        /// The sender and EventArgs signature lets the XAML attach this handler to a control event;
        /// it writes the close entry to the audit log before popping.
        /// </summary>
        private void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("Lordalia SchemesView", "Closed SchemesView Popup ");
                PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {

            }
        }
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }
        public SchemesViewPopup(ViewModels.SchemesPopupViewModel model)
        {
            try {
                manager = FlexiDBController.DefaultManager;
                AuditController.AuditLog(" Flex Payment", "Opened SchemesView Popup ");
                Model = model;
                InitializeComponent();
                // Setting BindingContext after InitializeComponent makes the XAML bindings resolve
                // against the view model passed to the constructor.
                this.BindingContext = Model;
            }
            catch(Exception exc)
            {

            }
        }
    }
}
