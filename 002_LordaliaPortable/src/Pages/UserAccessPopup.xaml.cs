/*
 * A modal popup asks for a username and passes Enter in that box to the bound model's
 * LoginCommand. Opening and closing are written to the audit log through the shared default
 * database manager. Background taps and the hardware back button do not close it.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserAccessPopup : PopupPage
    {
        public INotifyPropertyChanged Model { set; get; }
        FlexiDBController manager;
        public UserAccessPopup(UserAccessPopupModel model)
        {
            try
            {
                manager = FlexiDBController.DefaultManager;
                AuditController.AuditLog(" UserAccess", "Opened UserAccess popup  with " + FlexiLocalDBController.UserInfo.DeviceInfo, manager);
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // Paired with OnBackButtonPressed, a close needs an explicit action such as
                // ClosePopUp.
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception)
            {

            }
        }

        protected override bool OnBackButtonPressed()
        {
            
             
            // Returning true consumes the back press, so the popup stays open.
            return true;  
        }

        private void ClosePopUp(object sender, EventArgs e)
        {  AuditController.AuditLog(" UserAccess", "Closed UserAccess popup  with " + FlexiLocalDBController.UserInfo.DeviceInfo, manager);
            PopupNavigation.Instance.PopAsync(true);
        }
        // Invoked when the page is appearing
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Focus is delayed so the entry exists on screen before it is focused.
                await Task.Delay(100); //small sleep to make sure that all layout is rendered before setting focus.
                TxtUsername.Focus();
            }
            catch (Exception)
            {

            }
        }

       /// <summary>
       /// This constructor leaves Model, manager and BindingContext unset.
       /// </summary>
       public UserAccessPopup( )
        {
            InitializeComponent();
        }

        /// <summary>
        /// The as-cast needs a BindingContext of type UserAccessPopupModel.
        /// </summary>
        private void TxtUsername_Completed(object sender, EventArgs e)
        {
            (this.BindingContext as UserAccessPopupModel).LoginCommand.Execute(null);
        }
    }
}
