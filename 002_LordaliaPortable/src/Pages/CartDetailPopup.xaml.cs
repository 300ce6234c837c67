/*
 * Shows one cart item's details in a modal popup bound to a PopupItemModel, lets the user edit its
 * price, and sends the edited item back as a CartItem through MessagingCenter. Each price
 * keystroke is checked by IsNumber and sets the model's ValidItempriceorNot flag, which
 * SaveItemPopUp reads before sending. A static reference to the latest model carries the
 * CheckPrice flag from one popup instance to the next. Background taps and the back button are
 * ignored, so the page closes only through ClosePopUp or a successful save.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.DB;
using Lordalia.Portable.Controller;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartDetailPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Database manager that is passed to the audit log calls.
        /// </summary>
        private FlexiDBController manager;
        #region model
        public INotifyPropertyChanged Model { get; set; }

        #endregion
        /// <summary>
        /// Shows this page's info and error alerts.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        // The override's "CheckPrice" message reaches the models made so far; the "No Access" popup
        // has closed this page by then, so the next one takes the flag from here.
        static PopupItemModel lastModel;
        public CartDetailPopup(PopupItemModel model)
        {
            try
            {
                AuditController.AuditLog(" CartDetail", "Opened   CartDetail popup ", manager);
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                // SaveItemPopUp and itmPrice_TextChanged read the model back through
                // BindingContext, so it must stay a PopupItemModel.
                BindingContext = Model;
                // A price typed here is checked against the user's "price" access, unless a
                // supervisor's override reached the last popup's model (see lastModel).
                model.CheckPrice = lastModel?.CheckPrice ?? true;
                // The flag is read before this assignment, so this model inherits from the
                // previous popup and the next popup inherits from this one. The first popup finds
                // null and starts with the check on.
                lastModel = model;
                // Together with OnBackButtonPressed, this keeps the popup open until ClosePopUp or
                // a save pops it.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Shows a busy indicator for the life of a using block and keeps it on screen for at least
        /// two seconds, even if the work ends sooner. When showIndicator is false it does nothing.
        /// </summary>
        private class BusyIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private Telerik.XamarinForms.Primitives.RadBusyIndicator indicator;
            private Task indicatorDelay;

            public BusyIndicatorScope(Telerik.XamarinForms.Primitives.RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;

                    if (showIndicator)
                    {
                        this.indicatorDelay = Task.Delay(2000);

                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        this.indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception)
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
                catch (Exception)
                {

                }
            }
            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        // Hides the indicator once the two-second delay has run out. It runs on
                        // the synchronization context that is current when Dispose is called, so
                        // Dispose should run on the UI thread.
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
            }
            catch(Exception)
            {

            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press.
            return true;
        }
        protected async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("CartDetail", "Closed   CartDetail popup ", manager);

                // Pops the topmost popup, which is this page while it is shown.
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", ex.Message, "Ok");
            }
        }
        private void SaveItemPopUp(object sender, EventArgs e)
        {
            var popup_Model = (BindingContext as PopupItemModel);
            try
            {
                // Set by itmPrice_TextChanged. It is false after an input that failed IsNumber, so
                // nothing is sent until the price is corrected.
                if (popup_Model.ValidItempriceorNot)
                {
                    var VM = BindingContext as PopupItemModel;

                    var cartItem = new CartItem(VM.Header, VM.ItemPrice.ToString(), VM.ItemCount, VM.LongDesc, VM.ImageName, VM.SkuCode, VM.EanCode, VM.SubItemList, false, VM.LineNo, VM.MultiPriceId, VM.BatchNo); ;
                    // The edited item is handed off by message; this page does not change the cart
                    // itself.
                    MessagingCenter.Send("LORDALIA", "UpdateCartItemFromPopupNew", cartItem);
                    // An override lets one price through.
                    VM.CheckPrice = true;
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
                else
                {
                    pv.PopupAlertMethod("Info", "Please Enter Valid Price.", "Return");
                }              
            }
            catch (Exception)
            {

            }
        }
        private void DiscountPerce_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var okpageLength = e.NewTextValue.Length;
            }
            catch (Exception)
            {

            }
        }
        public bool IsNumber(string input)
        {
            // For example, "12", "12." and "12.345" match, while "12.3456", ".5", "-1" and "1,5"
            // do not.
            return System.Text.RegularExpressions.Regex.IsMatch(input, @"^\d+(?:\.\d{0,3})?$"); //Number with up to 3 decimals
        }
        private void itmPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            var popup_Model = (BindingContext as PopupItemModel);
            try
            {
             
                var ift = IsNumber(itmPrice.Text);
                // An empty box counts as a valid zero price.
                if (string.IsNullOrEmpty(itmPrice.Text))
                {
                    popup_Model.ItemPrice = decimal.Zero;
                    popup_Model.ValidItempriceorNot = true;
                }
                else
                {
                    if (!ift)
                    {
                        // This alert appears on every keystroke that leaves the text invalid.
                        // ItemPrice keeps its last valid value, so typing "12.5x" leaves it at
                        // 12.5 with the flag false.
                        pv.PopupAlertMethod("Invalid", "You entered wrong data", "Return");
                        popup_Model.ValidItempriceorNot = false;
                    }
                    else
                    {
                        // Invariant culture matches the regex, which accepts only a dot as the
                        // decimal separator.
                        popup_Model.ItemPrice = Convert.ToDecimal(itmPrice.Text, System.Globalization.CultureInfo.InvariantCulture);
                        popup_Model.ValidItempriceorNot = true;
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
