/*
 * A popup page where a user logs in to a tenant point-of-sale register, bound to a
 * TenantPOSRegisterViewModel. Opening and closing the popup are written to the audit log. Shortly
 * after the popup appears, focus moves to the user field. Pressing enter in that field runs the
 * view model's LoginCommand.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TenantPOSRegisterAccessPopup : PopupPage
    {
        FlexiDBController manager;

        public INotifyPropertyChanged Model { get; set; }
        Popup_ViewModel pv = new Popup_ViewModel();
        public TenantPOSRegisterAccessPopup(TenantPOSRegisterViewModel model)
        {
            try
            {
                AuditController.AuditLog("TenantPOSRegisterAccess", "Opened TenantPOS Register Access Page popup  ", manager);
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // Together with OnBackButtonPressed, this stops background taps and the back
                // button from dismissing the popup.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception)
            {


            }
        }
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Focus is set on the main thread after a 100 ms wait, not directly in
                // OnAppearing.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(100);
                   txtUser.Focus();
                });
            }
            catch (Exception exceptionRefresh)
            {
                pv.PopupAlertMethod("alert", "Exception at appearing", "Return");
            }
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the popup stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        private void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("TenantPOSRegisterAccess", "Closed TenantPOS Register Access Page popup  ", manager);
                // Removes the top popup with animation.
                PopupNavigation.Instance.PopAsync(true);

            }
            catch (Exception )
            {

             
            }
        }

        /// <summary>
        /// If BindingContext is not a TenantPOSRegisterViewModel, the cast gives null, and the
        /// exception is swallowed, so nothing happens.
        /// </summary>
        private void txtUser_Completed(object sender, EventArgs e)
        {
            try
            {
                (BindingContext as TenantPOSRegisterViewModel).LoginCommand.Execute(null);

            }
            catch (Exception)
            {
            }
        }
    }
}
