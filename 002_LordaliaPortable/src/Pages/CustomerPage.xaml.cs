/*
 * Shows a customer popup bound to the view model passed in, logs its opening and closing to the
 * audit log, and keeps focus on the phone-number field. The back button and background taps do not
 * close it, so it closes through ClosePopUp.
 */
using Lordalia.Portable.Behaviours;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Models;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerPage : Rg.Plugins.Popup.Pages.PopupPage
    { public CustomerPage(CustomerViewModel model)
        {
            try
            {
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();

                // Set after InitializeComponent so the XAML bindings resolve against the given
                // view model.
                this.BindingContext = Model;
                Model.PropertyChanged += PropertyChangedLostFocus;

                AuditController.AuditLog("Customer", "Loaded customer page popup ");//Audit Log

                txtPhoneNum.Focus();
                // The latest selectable birth date is one year before today.
                dobCalendar.MaximumDate = DateTime.Now.AddYears(-1);
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            { }
        }
        FlexiDBController manager;
        public INotifyPropertyChanged Model { get; set; }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open.
            return true;
        }

        private void ClosePopUp(object sender, EventArgs e) //close the popup
        {
            AuditController.AuditLog("Customer", "Closing customer page popup "); //Audit Log
            // PopAsync is not awaited, so this handler returns before the popup has finished
            // closing.
            PopupNavigation.Instance.PopAsync();
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The 100 ms wait gives the page time to appear before the phone field is focused
                // again.
                await Task.Delay(100);
                txtPhoneNum.Focus();
            }
            catch (Exception ex)
            { }
        }
    }
}
