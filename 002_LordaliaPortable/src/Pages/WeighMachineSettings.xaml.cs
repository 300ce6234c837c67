/*
 * A popup page for weigh machine settings, bound to the view model it is given. Construction logs
 * an audit entry, binds the model and keeps the weight/quantity override entry disabled. Reading
 * data runs the view model's port test, enables that entry, stores the typed port in the saved
 * tenant API info and focuses the entry. Both the close and save handlers pop every open popup.
 */
using Lordalia.Portable.Effects;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeighMachineSettings : Rg.Plugins.Popup.Pages.PopupPage
    {
        private Popup_ViewModel pv = new Popup_ViewModel();
        public INotifyPropertyChanged Model { get; set; }

        private DB.FlexiDBController manager;
        public WeighMachineSettings(ViewModels.WeignMachineViewModel model)
        {
            try
            {

                Controller.AuditController.AuditLog("WeighMachineSettings", "Opened WeighMachineSettings popup  ", manager);
                Model = model;
                InitializeComponent();
                BindingContext = Model;


                // Taps on the background do not dismiss the popup; only the button handlers close
                // it.
                CloseWhenBackgroundIsClicked = false;
                WtQtyOverrideText.IsEnabled = false;
            }
            catch (Exception ex) { }

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                WtQtyOverrideText.Effects.Add(new WeighnQtyEffect());
            }
            catch (Exception ex)
            { }
        }
        public void PortListData(List<string> portNamesList)
        {
        }
        private void ClosePopUp(object sender, EventArgs e)
        {
            // PopAllAsync clears the whole popup stack, not just this page.
            PopupNavigation.Instance.PopAllAsync(true);
        }

        private void SaveItemPopUp(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAllAsync(true);
        }

        private void ReadData_Clicked(object sender, EventArgs e)
        {
            try
            {
                (BindingContext as WeignMachineViewModel).TestPortCommand.Execute(null);

                // The override entry becomes editable only after the port test command has been
                // run.
                WtQtyOverrideText.IsEnabled = true;
                // Reads the stored record and changes only its Port before writing it back, so its
                // other fields stay as stored.
                var tenantInfo1 = DB.FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                tenantInfo1.Port = txtPort.Text;

                DB.FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(tenantInfo1);

                // Focus is queued on the main thread, so it runs after this handler returns and
                // the entry is already enabled.
                Device.BeginInvokeOnMainThread(() => { WtQtyOverrideText.Focus(); });

            }
            catch (Exception ex) { }
        }
    }
}
