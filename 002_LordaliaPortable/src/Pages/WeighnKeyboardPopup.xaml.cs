/*
 * Shows a modal popup for entering a weight quantity, bound to a WeighnKeyboardModel. The
 * constructor binds the model, stops background taps from closing the popup and enables the keys.
 * It then subscribes to "WeighnData" messages from the App; each message writes its text into the
 * model's quantity on the main thread and disables the keys when that text isn't blank. When the
 * popup appears, the quantity entry gets focus and an effect. OK or the entry's Completed event
 * runs the model's OkCommand, and ClosePopUp pops the popup.
 */
#region Using References

using Lordalia.Portable.Controller;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Lordalia.Portable.Pages
{
    #region XAML Page

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeighnKeyboardPopup : PopupPage
    {
        #region Private Variables

        /// <summary>
        /// Assigned from DB.FlexiDBController.DefaultManager in the constructor.
        /// </summary>
        private DB.FlexiDBController manager;

        #endregion

        #region Public Variables

        #endregion

        #region Properties

        /// <summary>
        /// Holds the model passed to the constructor, which is also set as the BindingContext.
        /// </summary>
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        ///  Constructor of the cLass
        /// </summary>
        /// <param name="model">Parameter is a representation of ViewModel class</param>
        public WeighnKeyboardPopup(WeighnKeyboardModel model)
        {
            try
            {
                AuditController.AuditLog("Weight Keyboard", "Opened Weight Keyboard popup  ", manager);
                manager = DB.FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                BindingContext = Model;

                // Keep the popup open when the background is clicked
                CloseWhenBackgroundIsClicked = false;
                // This is the constructor's model itself, because BindingContext was set to it
                // just above.
                var vm = (this.BindingContext as WeighnKeyboardModel);
                // The keys start enabled, and a non-blank "WeighnData" message received below
                // turns them off.
                vm.WeighnKeysenabledisable = true;
                Xamarin.Forms.MessagingCenter.Subscribe<App, String>((App)App.Current, "WeighnData", (sender, arg) =>
                {

                    try
                    {
                        // The message can arrive off the UI thread, so the bound properties are
                        // changed on the main thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            vm.QtyentryStr = arg;
                            if (!string.IsNullOrWhiteSpace(arg))
                                vm.WeighnKeysenabledisable = false;
                        });
                    }
                    catch (Exception ex)
                    {


                    }
                });


            }
            catch (Exception ex)
            {

            }
        }

        #endregion

        #region Override Methods

        protected override void OnDisappearing()
        {

            base.OnDisappearing();
        }

        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                await System.Threading.Tasks.Task.Delay(100);

                // Focus is requested 100 ms after base.OnAppearing instead of right away.
                WtQtyOverrideText.Focus();
                // Each time the popup appears, another WeighnQtyEffect instance is added to the
                // entry's Effects.
                WtQtyOverrideText.Effects.Add(new Lordalia.Portable.Effects.WeighnQtyEffect());


            }
            catch (Exception ex)
            {

            }


        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back button, so it never closes the popup.
            return true;
        }

        #endregion

        #region Events

        protected async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PopAsync(true);

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Method to confirm the entered weight 
        /// </summary>
        /// <param name="sender">Refers to object containing the event</param>
        /// <param name="e">Event object</param>
        private async void OKButton_Clicked(object sender, EventArgs e)
        {
            WeighnKeyboardModel vm = this.BindingContext as WeighnKeyboardModel;
            try
            {
                vm.OkCommand.Execute(null);

                // After the command runs, focus goes back to the quantity entry.
                WtQtyOverrideText.Focus();

            }
            catch (Exception ex)
            {
            }
        }

        private void WtQtyOverrideText_Completed(object sender, EventArgs e)
        {
            try
            {
                // Pressing return in the entry does the same work as clicking OK.
                OKButton_Clicked(sender, e);
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }

    #endregion
}
