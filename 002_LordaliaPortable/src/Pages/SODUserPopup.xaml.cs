/*
 * A popup page bound to an SODUserViewModel that logs its opening and closing through
 * AuditController and puts focus on the sodFloatValue entry once it appears. Completing that entry
 * runs the view model's SaveSODUserCommand. The back button and background taps do not dismiss it,
 * so only the two pop handlers close it.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.DB;
using Lordalia.Portable.Controller;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SODUserPopup : PopupPage
    {
        FlexiDBController manager;
        Popup_ViewModel pv =new Popup_ViewModel();

        public INotifyPropertyChanged Model { get; set; }
        public SODUserPopup(SODUserViewModel model)
        {
            try
            {
                AuditController.AuditLog("StoreList", "Opened   SODUser Popup ", manager);

                manager = FlexiDBController.DefaultManager;

                Model = model;
                InitializeComponent();
                BindingContext = Model;
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The focus step runs as a main-thread callback after a short background await and a 100
        /// ms delay, so the entry is focused once the popup has started appearing.
        /// </summary>
        protected async override void OnAppearing()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Run(async() =>
                    {
                        await Task.Delay(1);
                    });

                    base.OnAppearing();

                    await Task.Delay(100);

                    sodFloatValue.Focus();
                });
            }
            catch (Exception)
            {
                pv.PopupAlertMethod("alert", "Exception at appearing", "Return");

            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the popup stays open.
            return true;
        }

        /// <summary>
        /// This handler only pops the popup and writes no audit entry.
        /// </summary>
        void SaveItemPopUp(object sender, EventArgs e)
        {
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        private void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog("StoreList", "Closed SODUser Popup ", manager);

            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// The save command runs with a null parameter. If the binding context is not an
        /// SODUserViewModel, the resulting exception is swallowed.
        /// </summary>
        private void sodFloatValue_Completed(object sender, EventArgs e)
        {
            try
            {
                (BindingContext as SODUserViewModel).SaveSODUserCommand.Execute(null);

            }
            catch (Exception)
            {
            }
        }
    }
}
