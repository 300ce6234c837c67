/*
 * Hosts a barcode scanner view, publishes the text of its first scan result through
 * MessagingCenter and then closes the modal page. The _resultHandled flag, cleared in OnAppearing,
 * drops further results that arrive before the page is gone, and scanning runs only while the page
 * is shown.
 */
using System;
using Lordalia.Portable.Localization;
using Xamarin.Forms;


namespace Lordalia.Portable.Pages
{
    public partial class ZxingScannerPage : ContentPage
    {
        private bool _resultHandled;

        public ZxingScannerPage()
        {
            InitializeComponent();

        }
        public void Handle_OnScanResult(ZXing.Result result)
        {
            // The flag is checked and set inside the main-thread callback, so queued results run
            // one after another and only the first one sends the message and pops the page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                     if (_resultHandled)
                         return;
                     _resultHandled = true;
                     MessagingCenter.Send<string, string>("LORDALIA", "ScannedItemFromIOS", result.Text);
             
                    await Navigation.PopModalAsync();
                }
                catch (Exception)
                {

                }
            });
        }

        protected override void OnAppearing()
        {
            try
            {

                base.OnAppearing();
                _resultHandled = false;
                _scanView.IsScanning = true;

            }
            catch (Exception)
            {

            }
        }

        protected override void OnDisappearing()
        {

            try
            {
                base.OnDisappearing();

                _scanView.IsScanning = false;

            }
            catch (Exception)
            {

            }
        }
    }
}
