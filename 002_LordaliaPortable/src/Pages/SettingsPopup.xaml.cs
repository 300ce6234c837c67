/*
 * Shows a settings popup whose bindings all go to the SettingViewModel passed in. Neither the
 * hardware back button nor a background tap closes it; only the close and save handlers do, by
 * popping the whole popup stack. The two tap handlers switch between USB and network/Bluetooth
 * printing by setting paired radio and circle flags so that exactly one mode is active. The nested
 * scope class shows a busy indicator and hides it on dispose, but never sooner than two seconds
 * after it appeared.
 */
using Lordalia.Portable;
using Lordalia.Portable.Pages;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsPopup : PopupPage
	{
        /// <summary>
        /// Holds the view model given to the constructor, which also becomes the BindingContext
        /// once InitializeComponent has built the controls.
        /// </summary>
        public INotifyPropertyChanged Model { get; set; }
        public SettingsPopup(SettingViewModel model)
        {
            try
            {
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // Ignores background taps so that the popup closes only through the close and save
                // handlers.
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

        private class BusyIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private RadBusyIndicator indicator;
            private Task indicatorDelay;

            public BusyIndicatorScope(RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {

                    this.indicator = indicator;
                    this.showIndicator = showIndicator;

                    if (showIndicator)
                    {
                        // Starting the delay here lets Dispose hide the indicator no sooner than
                        // two seconds after it appeared; disposing at 500 ms still hides it at
                        // about 2000 ms.
                        this.indicatorDelay = Task.Delay(2000);
                        this.SetIndicatorActivity(true);
                    }
                    else
                    {
                        // When showIndicator is false, the indicator is never touched here or in
                        // Dispose.
                        this.indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {
                }
            }


            private void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    this.indicator.IsVisible = isActive;
                    this.indicator.IsBusy = isActive;
                }
                catch (Exception ex)
                {
                }
            }

            public void Dispose()
            {
                try
                {

                    if (showIndicator)
                    {
                        // Scheduling on the captured synchronization context runs the hide step on
                        // the calling UI thread, so Dispose must be called from a thread that has
                        // one.
                        this.indicatorDelay.ContinueWith(
                            t => { this.SetIndicatorActivity(false); },
                            TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {

            // Returning true consumes the back press, so the popup stays open.
            return true;
        }

        private void ClosePopUp(object sender, EventArgs e)
        {
            // Removes every open popup, not just this one, and is not awaited.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();

        }
        private void SaveItemPopUp(object sender, EventArgs e)
        {
            var val = BindingContext;
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();

        }


        private void DiscountPerce_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void itmPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void UsbCircle_Tapped(object sender, EventArgs e)
        {
            try
            {
                // If BindingContext is not a SettingViewModel, vm is null and the exception is
                // swallowed, leaving all flags unchanged.
                var vm = (BindingContext as SettingViewModel);
                // Selecting USB gives UsbRadio true, UsbCircle false, NetworkCircle true and
                // NetworkRadio false, and enables only the USB printer.
                vm.UsbRadio = true;
                vm.UsbCircle = !vm.UsbRadio;
                vm.NetworkCircle = true;
                vm.NetworkRadio = !vm.NetworkCircle;
                vm.NetworkBluetoothPrinterEnabled = false;
                vm.UsbPrinterEnabled = true;
            }
            catch(Exception ex)
            {
            }
        }

        private void NetworkBluCircle_Tapped(object sender, EventArgs e)
        {
            try
            {
                var vm = (BindingContext as SettingViewModel);
                // This is the mirror of the USB case and enables only the network/Bluetooth
                // printer.
                vm.UsbRadio = false;
                vm.UsbCircle = !vm.UsbRadio;
                vm.NetworkCircle = false;
                vm.NetworkRadio = !vm.NetworkCircle;
                vm.NetworkBluetoothPrinterEnabled = true;
                vm.UsbPrinterEnabled = false;
            }
            catch (Exception ex)
            {
            }
        }
    }

}
