/*
 * Shows a batch choice popup bound to a SkuBatchViewModel and, when it is closed, tells the scan
 * entry to take focus again.
 */
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    /// <summary>
    /// Popup for choosing one batch of an item; SelectBatchCommand sends the chosen batch.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SkuBatchPage : PopupPage
    {
        public SkuBatchPage(SkuBatchViewModel model)
        {
            InitializeComponent();
            BindingContext = model;
            // A tap on the background cannot dismiss the popup, so closing goes through ClosePopUp
            // and its focus message is not skipped.
            CloseWhenBackgroundIsClicked = false;
        }

        private async void ClosePopUp(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
            MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);
        }
    }
}
