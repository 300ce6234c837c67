/*
 * Shows a quantity-override keypad as a modal popup bound to the supplied view model. It turns off
 * closing by background tap and by the back button, so the popup closes only through ClosePopUp.
 * That handler logs an audit entry, broadcasts an empty CartItem to cart subscribers, then pops
 * the popup.
 */
using System;
using System.ComponentModel;
using Lordalia.Portable.Behaviours;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Grid = Xamarin.Forms.Grid;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QtyOverrideKeyBoard : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Database controller taken from the shared default, used only as the target of the audit
        /// log on close.
        /// </summary>
        private FlexiDBController manager;

        public INotifyPropertyChanged Model { get; set; }

        public QtyOverrideKeyBoard(QtyOverrideKeyBoardViewModel model)
        {
            try
            {
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                // Set after InitializeComponent so the XAML bindings resolve against the view
                // model.
                BindingContext = Model;
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {
            }
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back press, keeping the popup open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        protected async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("Qty Overirde", "Closed   Qty Overirde popup ", manager);
                // Sends an empty CartItem under "UpdateCartItemFromPopupNew" so cart subscribers
                // learn the popup was dismissed; the message name and "LORDALIA" sender must match
                // the subscription.
                MessagingCenter.Send("LORDALIA", "UpdateCartItemFromPopupNew", new CartItem());
                // Pops the topmost popup, after the audit entry and message have been sent.
                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
