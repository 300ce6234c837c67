/*
 * Shows a popup, bound to a DirectPayPopupModel, where an entered cash amount is compared with the
 * model's TotalEnterValue. Two text-changed handlers derive the absolute difference into
 * ChangeBalance and BalanceAmount. The first also validates the text and fills the change label
 * only when the amount exceeds the total. Completing the entry runs the model's
 * DirectTenderCommand, and the close handler pops every open popup.
 */
using Plugin.Connectivity;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Rg.Plugins.Popup.Pages;
using System.ComponentModel;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DirectPayPopup : PopupPage
    {
        public INotifyPropertyChanged Model { get; set; }
        private FlexiDBController manager;
        Popup_ViewModel pv = new Popup_ViewModel();
        public DirectPayPopup(DirectPayPopupModel model)
        {
            try
            {
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                AuditController.AuditLog("DirectPay", "Opened DirectPay popup  ", manager);
                // Taps on the dimmed background do not dismiss the popup.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception) { }
        }
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Focus is requested after a 100 ms pause rather than immediately while the page
                // appears.
                await Task.Delay(100);
                totalEntry.Focus();
            }
            catch (Exception)
            {

            }

        }

        private void ClosePopUp(object sender, EventArgs e)
        {
            // Pops every popup on the stack, not just this one, without awaiting.
            PopupNavigation.Instance.PopAllAsync(true);
        }

        private void totalEntry_textchanged(object sender, TextChangedEventArgs e)
        {
            var model = BindingContext as DirectPayPopupModel;
            decimal val = model.TotalEnterValue;
            try
            {
                if (string.IsNullOrWhiteSpace(totalEntry.Text))
                {
                    txtchange.Text = "0.00";

                }
                else if (!string.IsNullOrWhiteSpace(totalEntry.Text))
                {
                    // Text that passes the blank check but fails the pattern raises an alert and
                    // leaves the label as it was.
                    if (!IsNumber(totalEntry.Text))
                    {
                        pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");
                        return;
                    }
                    if (Convert.ToDecimal(totalEntry.Text) > 0)
                    {
                        txtchange.Text = "0.00";
                        // For example, total 40 and entered 50 give ChangeBalance 10, which is
                        // shown. Entered 30 gives 20, but the label stays "0.00".
                        model.ChangeBalance = Math.Abs(val - Convert.ToDecimal(totalEntry.Text));
                        if (Convert.ToDecimal(totalEntry.Text) > val)
                        {
                            txtchange.Text = (model.ChangeBalance).ToString();
                        }
                    }
                    else
                    {
                        pv.PopupAlertMethod("Alert", "Cash received amout required", "Return");
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void TotalEntry_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            try
            {
                var model = BindingContext as DirectPayPopupModel;
                decimal val = model.TotalEnterValue;
                // Blank or non-numeric text makes the conversion throw, and the catch leaves
                // BalanceAmount unchanged.
                model.BalanceAmount = Math.Abs(val - Convert.ToDecimal(totalEntry.Text));
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Accepts digits with an optional dot and up to three decimals, so "12.5" and "7." pass
        /// while ".5", "-3" and "1,5" fail.
        /// </summary>
        public bool IsNumber(string input)
        {
            var reg = System.Text.RegularExpressions.Regex.IsMatch(input, @"^\d+(?:\.\d{0,3})?$");
            return reg;
        }

        void DirectTender_Clicked(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Pressing Enter in the entry tenders through the model's command with no parameter.
        /// </summary>
        private void TotalEntry_Completed(object sender, EventArgs e)
        {
            (BindingContext as DirectPayPopupModel).DirectTenderCommand.Execute(null);
        }
    }
}
