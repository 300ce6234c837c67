/*
 * Runs the payment step of a sale on top of a FlexiSalesPaymentModel passed to the constructor and
 * used as the binding context. Taps on payment-mode lists decide which entry panel is shown by
 * setting the model's visibility flags, prefilling amounts and moving focus, while the model's
 * commands do the tendering, discount, back and delete work. Keyboard shortcuts come in through
 * SendKeyPressed, which raises KeyPressed; the constructor subscribes CustomPage_KeyPressed, which
 * maps each key to a command, a focus change or the visible panel's save handler. Most actions
 * wait until Tenderisiblesable is true and no popup is open, and most handlers write their
 * exceptions to AuditController.AuditLog instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Response;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlexiSalesPaymentPage : ContentPage
    {

        /// <summary>
        /// Raised only by SendKeyPressed. The constructor subscribes the page's own dispatcher
        /// after InitializeComponent and Init, so if either of those throws, keys sent later reach
        /// no handler on this page.
        /// </summary>
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<EventArgs> eventFire;

        /// <summary>
        /// Entry point for key input that comes from outside the page. The null-conditional invoke
        /// makes this a no-op while nothing is subscribed.
        /// </summary>
        public void SendKeyPressed(object sender, Lordalia.Portable.Pages.KeyEventArgs e)
        {
            KeyPressed?.Invoke(sender, e);
        }

        /// <summary>
        /// Shows the wait popup only when no popup is open, so repeated shortcut presses during
        /// processing do not stack several alerts.
        /// </summary>
        public void WaitAlert()
        {
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count == 0)
            {
                pv.PopupAlertMethod("Wait", "Please wait while processing the Transaction", "Ok");
            }
        }

        /// <summary>
        /// Compares the key name against every branch in turn, but a key name can match at most one
        /// of them. The model is fetched with an "as" cast; if the binding context is not a
        /// FlexiSalesPaymentModel, the member access throws, and inside the try blocks that
        /// exception is only logged.
        /// </summary>
        private void CustomPage_KeyPressed(object sender, Lordalia.Portable.Pages.KeyEventArgs e)
        {
            if (e.Key == "Escape")
            {
                try
                {
                    // Escape always takes focus off the cash entry. It closes the open popups only
                    // while tendering is allowed; otherwise it shows the wait alert.
                    txtCashRec.Unfocus();
                    if ((BindingContext as FlexiSalesPaymentModel).Tenderisiblesable)
                    {
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                        {
                            // The task is not awaited, so the handler returns before the popups
                            // have finished closing.
                            Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync();

                        }
                    }
                    else
                    {
                        WaitAlert();
                    }
                }
                catch (Exception ex)
                {
                    AuditController.AuditLog("Lordalia Payments", "Exception at   short cut key (" + e.Key + ")  " + ex.Message);
                }
            }
            // F9 runs TenderCommand only when tendering is allowed and no popup is open, so the
            // shortcut cannot tender behind a dialog.
            if (e.Key == "F9")
            {
                try
                {
                    var flexiSales = BindingContext as FlexiSalesPaymentModel;

                    if (flexiSales.Tenderisiblesable)
                    {
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count() == 0)
                        {
                            flexiSales.TenderCommand.Execute(null);
                        }
                    }
                    else
                    {
                        WaitAlert();
                        return;
                    }
                }
                catch (Exception ex)
                {

                    AuditController.AuditLog("Exception at Lordalia Payments", "Exception at TenderCommand short cut key (" + e.Key + ") with " + ex.Message);
                }
            }
            // F1 needs a third condition, DiscountButtonEnable, on top of the tender flag and the
            // empty popup stack, before DiscountApplyCommand runs. When the discount button is
            // disabled the key does nothing and shows no alert.
            if (e.Key == "F1")
            {
                try
                {


                    var flexiSales = BindingContext as FlexiSalesPaymentModel;
                    if (flexiSales.Tenderisiblesable)
                    {
                        if (flexiSales.DiscountButtonEnable)
                        {
                            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count() == 0)
                            {
                                flexiSales.DiscountApplyCommand.Execute(null);
                            }
                        }
                    }
                    else
                    {
                        WaitAlert();
                        return;
                    }
                }
                catch (Exception ex)
                {

                    AuditController.AuditLog("Exception at Lordalia Payments", "Exception at DiscountApplyCommand short cut key (" + e.Key + ") with " + ex.Message);
                }
            }
            // F2 runs BackCommand under the same tender and popup conditions.
            if (e.Key == "F2")
            {
                try
                {
                    var flexiSales = BindingContext as FlexiSalesPaymentModel;
                    if (flexiSales.Tenderisiblesable)
                    {
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count() == 0)
                        {
                            flexiSales.BackCommand.Execute(null);
                        }
                    }
                    else
                    {
                        WaitAlert();
                        return;
                    }
                }
                catch (Exception ex)
                {

                    AuditController.AuditLog("Exception at Lordalia Payments", "Exception at BackCommand short cut key (" + e.Key + ") with " + ex.Message);
                }
            }
            // F3 runs ItemsListVisbleCommand under the same tender and popup conditions.
            if (e.Key == "F3")
            {
                try
                {
                    var flexiSales = BindingContext as FlexiSalesPaymentModel;

                    if (flexiSales.Tenderisiblesable)
                    {
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count() == 0)
                        {
                            flexiSales.ItemsListVisbleCommand.Execute(null);
                        }
                    }
                    else
                    {
                        WaitAlert();
                        return;
                    }
                }
                catch (Exception ex)
                {

                    AuditController.AuditLog("Exception at Lordalia Payments", "Exception at ItemsListVisibleCommand short cut key (" + e.Key + ") with " + ex.Message);
                }
            }

            // F4 saves the panel that is visible now, checking cash, card, wallet, credit customer
            // and voucher in that order; the first visible one wins. If none of these flags is
            // set, nothing happens. The key's own event args are passed to the click handler as
            // its EventArgs.
            if (e.Key == "F4")
            {
                try
                {
                    var flexiSales = BindingContext as FlexiSalesPaymentModel;

                    if (flexiSales.Tenderisiblesable)
                    {
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count() == 0)
                        {
                            if (flexiSales.CashDIVVisiblesable)
                            {
                                // When the cash flag is set, cash wins even if a later flag in the
                                // chain is also set.
                                btnCashSave_Clicked(sender, e);

                            }
                            else if (flexiSales.CardDIVVisiblesable)
                            {
                                btnCardSave_Clicked(sender, e);
                            }
                            else if (flexiSales.WalletDIVVisiblesable)
                            {
                                btnWalletCardSave_Clicked(sender, e);
                            }
                            else if (flexiSales.CreditCustDIVVisiblesable)
                            {
                                btnCreditCashSave_Clicked(sender, e);
                            }
                            else if (flexiSales.VoucherDIVVisiblesable)
                            {
                                btnVoucherSave_Clicked(sender, e);
                            }
                        }
                    }
                    else
                    {
                        WaitAlert();
                        return;
                    }

                }
                catch (Exception ex)
                {

                    AuditController.AuditLog("Exception at Lordalia Payments", "Exception at Cash's or Card's Or Wallet's Save Button Click Event   short cut key (" + e.Key + ") with " + ex.Message);
                }
            }

            // F5 moves focus to the amount entry of the cash, card or wallet panel, in that order
            // of precedence. The credit-customer and voucher panels have no F5 target.
            if (e.Key == "F5")
            {
                try
                {
                    var flexiSales = BindingContext as FlexiSalesPaymentModel;
                    if (flexiSales.Tenderisiblesable)
                    {
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count() == 0)
                        {
                            if (flexiSales.CashDIVVisiblesable)
                            {
                                txtCashRec.Focus();
                            }
                            else if (flexiSales.CardDIVVisiblesable)
                            {
                                txtCardAmount.Focus();
                            }
                            else if (flexiSales.WalletDIVVisiblesable)
                            {
                                txtWalletCardAmount.Focus();
                            }
                        }
                    }
                    else
                    {
                        WaitAlert();
                        return;
                    }
                }
                catch (Exception ex)
                {

                    AuditController.AuditLog("Exception at Lordalia Payments", "Exception at Cash's or Card's Or Wallet's ENtry Focus Method short cut key (" + e.Key + ") with " + ex.Message);
                }
            }

            // F6 moves focus to the discount entry under the usual tender and popup checks.
            if (e.Key == "F6")
            {
                try
                {
                    var flexiSales = BindingContext as FlexiSalesPaymentModel;
                    if (flexiSales.Tenderisiblesable)
                    {
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count() == 0)
                        {
                            DiscountApplyText.Focus();
                        }
                    }
                    else
                    {
                        WaitAlert();
                        return;
                    }
                }
                catch (Exception ex)
                {

                    AuditController.AuditLog("Exception at Lordalia Payments", "Exception at DiscountApplyText.Focus() Method short cut key (" + e.Key + ") with " + ex.Message);
                }
            }


            // The S key opens the schemes view whenever SchemeButtonVisibility is true. Unlike the
            // other keys it checks neither the tender flag nor the popup stack, and it has no try
            // block around it.
            if (e.Key == "S")
            {
                var flexiSales = BindingContext as FlexiSalesPaymentModel;
                txtCashRec.Unfocus();

                if (flexiSales.SchemeButtonVisibility)
                {
                    flexiSales.SchemesViewCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Matches one or more digits, optionally followed by a dot and one or two digits. The
        /// pattern has no ^ or $ anchors, so a match can sit inside a longer string: "12.345"
        /// contains the match "12.34".
        /// </summary>
        const string contactRegex = @"[0-9]+(\.[0-9][0-9]?)?";
        

        /// <summary>
        /// The model passed in, held as INotifyPropertyChanged; the constructor also sets it as
        /// BindingContext, which every handler casts back to FlexiSalesPaymentModel.
        /// </summary>
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }
        public FlexiSalesPaymentPage(FlexiSalesPaymentModel model)
        {
            // The order matters. Model is stored first, the XAML controls are built, Init runs,
            // and only then does BindingContext point at the model, so bindings resolve against
            // controls that already exist. An exception at any step is logged, and the page may be
            // left partly set up.
            try
            {
                Model = model;
                InitializeComponent();
                Init();
                this.BindingContext = Model;

                KeyPressed += CustomPage_KeyPressed;

                // promoLotList is a static list on FlexiLocalDBController. When it holds any
                // entries, LotApplyCommand runs once here, before the page appears.
                if (FlexiLocalDBController.promoLotList.Count() > 0)
                {
                    model.LotApplyCommand.Execute(null);
                }
                model.SwipeEnabled = true;
                AuditController.AuditLog("Lordalia Payment", "Payment Page Loaded ");

            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at FlexiSalesPaymentPage Constructor Method with error :" + ex.Message);
            }
        }



        /// <summary>
        /// Popup helper used for every alert and for the delete confirmation built on this page.
        /// </summary>
        private Popup_ViewModel pv = new Popup_ViewModel();

        /// <summary>
        /// LoadItemsCommand runs only when the binding context is the model and the command can
        /// execute. In every other case all open popups are closed instead, and that task is not
        /// awaited.
        /// </summary>
        protected async override void OnAppearing()
        {
            if (BindingContext is FlexiSalesPaymentModel viewModel && viewModel.LoadItemsCommand.CanExecute(null))
            {
                if (viewModel.LoadItemsCommand.CanExecute(null))
                {
                    viewModel.LoadItemsCommand.Execute(null);
                }
                viewModel.SwipeEnabled = true;
                // The cast expects Application.Current.MainPage to be a MasterDetailPage; this
                // call sits outside any try block.
                Xamarin.Forms.MessagingCenter.Send((Xamarin.Forms.MasterDetailPage)Xamarin.Forms.Application.Current.MainPage, "ToggleGesturesPage");
                // The message is sent with a newly built PayBillsPage as its sender, so
                // subscribers receive that new instance and not a page already on screen.
                Xamarin.Forms.MessagingCenter.Send<PayBillsPage>(new PayBillsPage(), "payBillsGestures");
            }
            else
            {
                PopupNavigation.Instance.PopAllAsync();
            }

        }

        /// <summary>
        /// Set back to true each time the wallet mode is picked in PaymentList_ItemTapped.
        /// </summary>
        private bool PaymentGatewayStatus = true;

        /// <summary>
        /// Closes this page with PopModalAsync, so the page is expected to sit on the modal stack.
        /// Any failure of the pop is logged rather than rethrown.
        /// </summary>
        private async void BackButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("Lordalia Payment", "Back Button Clicked");
                await Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage BackButton_Clicked Event  with error :" + ex.Message);
            }
        }

        /// <summary>
        /// Returns false only when the entered value is greater than the total, so an equal value
        /// passes. For a total of 100, an entry of 100 returns true and 100.01 returns false.
        /// </summary>
        public bool CheckValueCorrectOrNot(decimal total, decimal EnteredValue)
        {
            if (EnteredValue > total)
            {
                return false;

            }
            return true;
        }

        /// <summary>
        /// Card selection works like the wallet handler. It prefills CardAmount with the total
        /// and clears CardNo.
        /// </summary>
        private async void Card_ItemTapped(object sender, ItemTapEventArgs e)
        {
            try
            {
                AuditController.AuditLog("Lordalia Payment", "Card Item Tapped");

                var viewModel = BindingContext as FlexiSalesPaymentModel;

                // The card flag is set first, and its negation is copied into the cash, voucher,
                // wallet, credit-customer, IslHouse and deposit flags, so all of those panels
                // hide.
                viewModel.CardDIVVisiblesableSub = true;
                var total = viewModel.TotalEnterValue;
                viewModel.CashDIVVisiblesable = !viewModel.CardDIVVisiblesableSub;
                viewModel.VoucherDIVVisiblesableSub = !viewModel.CardDIVVisiblesableSub;
                viewModel.WalletDIVVisiblesable = !viewModel.CardDIVVisiblesableSub;
                viewModel.CreditCustDIVVisiblesable = !viewModel.CardDIVVisiblesableSub;
                viewModel.IslHouseDIVVisiblesableSub = !viewModel.CardDIVVisiblesableSub;
                viewModel.DepositCardDIVVisibleSable = !viewModel.CardDIVVisiblesableSub;

                viewModel.CardAmount = total;
                viewModel.CardNo = string.Empty;

                // If the tapped item is not a PaymentModeResponse, update is null and reading Name
                // throws. The catch then logs it, after the panel flags and amounts above have
                // already changed.
                PaymentModeResponse update = e.Item as PaymentModeResponse;
                viewModel.SelectedPaymentModeResponse = update;
                viewModel.CardPaymentText = update.Name + " Payment";
            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage Card_ItemTapped  Event  with error :" + ex.Message);
            }
        }

        /// <summary>
        /// Shows the voucher panel and hides only the card, cash and wallet panels. The
        /// credit-customer, IslHouse and deposit flags keep whatever values they had.
        /// </summary>
        private void Voucher_ItemTapped(object sender, ItemTapEventArgs e)
        {
            try
            {
                var viewModel = BindingContext as FlexiSalesPaymentModel;

                viewModel.VoucherDIVVisiblesableSub = true;
                viewModel.CardDIVVisiblesableSub = !viewModel.VoucherDIVVisiblesableSub;
                viewModel.CashDIVVisiblesable = !viewModel.VoucherDIVVisiblesableSub;
                viewModel.WalletDIVVisiblesable = !viewModel.VoucherDIVVisiblesableSub;

                // The voucher amount starts at the model's TotalEnterValue and the voucher number
                // starts empty.
                viewModel.VoucherCardAmount = viewModel.TotalEnterValue;
                viewModel.VoucherCardNo = string.Empty;

                PaymentModeResponse update = e.Item as PaymentModeResponse;
                viewModel.SelectedPaymentModeResponse = update;
                viewModel.CardPaymentText = update.Name + " Payment";
            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage Card_ItemTapped  Event  with error :" + ex.Message);
            }
        }

        /// <summary>
        /// Works in two phases. First it shows the deposit panel, hides the others and prefills
        /// VisaCardAmount. Then it switches on the mode name to show the matching panel. A null
        /// item is ignored, and a name that matches no case leaves the deposit panel showing.
        /// </summary>
        private async void PaymentList_ItemTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                AuditController.AuditLog("Lordalia Payment", "Payment List Item Tapped");

                if (e.Item != null)
                {
                    var viewModel = BindingContext as FlexiSalesPaymentModel;

                    viewModel.DepositCardDIVVisibleSable = true;
                    var total = viewModel.TotalEnterValue;
                    viewModel.CashDIVVisiblesable = !viewModel.DepositCardDIVVisibleSable;
                    viewModel.WalletDIVVisiblesable = !viewModel.DepositCardDIVVisibleSable;
                    viewModel.CreditCustDIVVisiblesable = !viewModel.DepositCardDIVVisibleSable;
                    viewModel.CardDIVVisiblesableSub = !viewModel.DepositCardDIVVisibleSable;
                    viewModel.IslHouseDIVVisiblesableSub = !viewModel.DepositCardDIVVisibleSable;
                    viewModel.VoucherDIVVisiblesableSub = !viewModel.DepositCardDIVVisibleSable;
                    viewModel.VisaCardAmount = total;
                    viewModel.VisaCardNo = string.Empty;
                    // Yields for 100 ms between the two phases, and the deposit-panel state set
                    // above stays in effect during that pause.
                    await Task.Delay(100);
                    var selectedPaymentMode = e.Item as PaymentModeResponse;

                    // The switch matches the value that MultilingualResource.ToCamel returns for
                    // the mode name. Several spellings, with and without spaces, lead to the same
                    // card branch.
                    switch (MultilingualResource.ToCamel(selectedPaymentMode.Name))
                    {
                        case "Cash":
                            {
                                viewModel.CashDIVVisiblesable = true;
                                viewModel.WalletDIVVisiblesable = false;
                                viewModel.DepositCardDIVVisibleSable = false;
                                viewModel.CreditCustDIVVisiblesable = false;
                                viewModel.CardDIVVisiblesableSub = false;
                                viewModel.IslHouseDIVVisiblesableSub = false;
                                txtCashRec.Focus();
                            }
                            break;
                        case "Wallet":
                            {
                                viewModel.CashDIVVisiblesable = false;
                                viewModel.WalletDIVVisiblesable = true;
                                viewModel.DepositCardDIVVisibleSable = false;
                                viewModel.CreditCustDIVVisiblesable = false;
                                viewModel.CardDIVVisiblesableSub = false;
                                viewModel.IslHouseDIVVisiblesableSub = false;
                                viewModel.VoucherDIVVisiblesableSub = false;
                                PaymentGatewayStatus = true;
                                txtWalletAmount.Text = string.Empty;
                                txtWalletAmount.IsVisible = true;
                                // The sender of "GotoCardCenter" is a new FlexiSalesPaymentModel
                                // built from a string argument, not the model bound to this page.
                                MessagingCenter.Send<FlexiSalesPaymentModel>(new FlexiSalesPaymentModel("idatapool"), "GotoCardCenter");
                                // The focus call is queued on the main thread, so the wallet card
                                // entry below is cleared before the wallet amount entry gets
                                // focus.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    txtWalletAmount.Focus();
                                });
                                txtWalletCardAmount.Text = string.Empty;
                            }
                            break;
                        case "CBCredit Card":
                        case "CB Credit Card":
                        case "CreditCard":
                        case "Credit Card":
                        case "DebitCard":
                        case "Debit Card":
                        case "FCredit Card":
                        case "F Credit Card":
                            {
                                // For every card spelling, the entries are emptied, the save
                                // button is enabled and focus goes to the card number entry.
                                // Clearing txtCardAmount here overrides the amount text set
                                // earlier in this handler.
                                viewModel.CardDIVVisiblesableSub = true;
                                viewModel.CashDIVVisiblesable = false;
                                viewModel.WalletDIVVisiblesable = false;
                                viewModel.DepositCardDIVVisibleSable = false;
                                viewModel.CreditCustDIVVisiblesable = false;
                                viewModel.IslHouseDIVVisiblesableSub = false;
                                viewModel.VoucherDIVVisiblesableSub = false;
                                txtCardNo.Text = string.Empty;
                                txtCardAmount.Text = string.Empty;
                                btnCardSave.IsEnabled = true;
                                txtCardNo.Focus();
                            }
                            break;
                        case "CreditCustomer":
                        case "Credit":
                            {
                                // Starts credit entry from scratch. The mobile field is cleared,
                                // the balance and name entries are hidden, and the display name is
                                // reset to "Credit Customer" until a customer is found.
                                viewModel.CreditCustDIVVisiblesable = true;
                                viewModel.CashDIVVisiblesable = false;
                                viewModel.WalletDIVVisiblesable = false;
                                viewModel.DepositCardDIVVisibleSable = false;
                                viewModel.CardDIVVisiblesableSub = false;
                                viewModel.IslHouseDIVVisiblesableSub = false;
                                viewModel.VoucherDIVVisiblesableSub = false;
                                txtCreditCustMobile.Text = String.Empty;
                                txtCreditCustBalance.IsVisible = false;
                                txtCreditCustName.IsVisible = false;
                                btnCreditCashSave.IsEnabled = true;

                                viewModel.CreditCustCustomerName = "Credit Customer";
                            }
                            break;
                        case "Voucher":
                            {
                                viewModel.VoucherDIVVisiblesableSub = true;
                                viewModel.CashDIVVisiblesable = false;
                                viewModel.WalletDIVVisiblesable = false;
                                viewModel.DepositCardDIVVisibleSable = false;
                                viewModel.CardDIVVisiblesableSub = false;
                                viewModel.IslHouseDIVVisiblesableSub = false;
                                viewModel.CreditCustDIVVisiblesable = false;
                                txtVoucherNo.Text = string.Empty;
                                // The voucher amount is filled with the total as text, using the
                                // current culture's decimal format.
                                txtVoucherAmount.Text = viewModel.TotalEnterValue.ToString();
                                btnVoucherSave.IsEnabled = true;
                                txtVoucherNo.Focus();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage PaymentList_ItemTapped  Event  with error :" + ex.Message);
            }
        }

        /// <summary>
        /// Returns true at once so the platform does not carry out its default back navigation. The
        /// modal pop is queued and happens only if Tenderisiblesable is true; otherwise the
        /// hardware back key does nothing. Exceptions raised inside the queued lambda happen after
        /// this try block has exited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    AuditController.AuditLog("Lordalia", "Back button clicked");
                    var viewModel = BindingContext as FlexiSalesPaymentModel;

                    if (viewModel.Tenderisiblesable)
                    {

                        await Navigation.PopModalAsync();
                    }
                });
                return true;
            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage OnBackButtonPressed  Method  with error :" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Only writes an audit entry and changes no state.
        /// </summary>
        private async void PaymentList_ItemTappedOld(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                AuditController.AuditLog("Lordalia Payment", "Payment Item Tapped old");
            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage PaymentList_ItemTapped old  Event  with error :" + ex.Message);
            }
        }

        /// <summary>
        /// Asks for confirmation first and does nothing on "Return". It then takes the
        /// BillTransaction from the tapped control's BindingContext, refuses rows whose BillType
        /// contains "total" in any letter case, and passes the rest to the model's OnDelete.
        /// Exceptions here are swallowed without being logged.
        /// </summary>
        private async void OnButtonClicked(object sender, EventArgs eventArgs)
        {
            try
            {
                AuditController.AuditLog("Lordalia Payment", "Attempting to delete Payment item from list ");

                var popup = pv.ClearMethod("Delete Confirmation Required", "Are you sure? Do you want to delete", "Ok", "Return");
                Popup_View popupView = new Popup_View(popup);
                bool Popup_Result = await popupView.Show();
                if (Popup_Result)
                {
                    BillTransaction selectedItem;
                    // The sender's ToString text is checked for "Button" and then "Label". Any
                    // other sender is cast to Image, and a sender of another type makes that cast
                    // throw.
                    var deleteItem = sender.ToString();

                    if (deleteItem.Contains("Button"))
                    {
                        selectedItem = (BillTransaction)((Button)sender).BindingContext;
                    }
                    else if (deleteItem.Contains("Label"))
                    {
                        selectedItem = (BillTransaction)((Label)sender).BindingContext;
                    }
                    else
                    {
                        selectedItem = (BillTransaction)((Image)sender).BindingContext;
                    }
                    if (selectedItem.BillType.ToLower().Contains("total"))
                    {
                        pv.PopupAlertMethod("Invalid", "Invalid Selection", "Return");
                        return;
                    }
                    var flashSales = BindingContext as FlexiSalesPaymentModel;
                    flashSales.OnDelete(selectedItem);

                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Hands cancellation to the model's CancelCommand. This handler has no try block.
        /// </summary>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            var flexiSales = BindingContext as FlexiSalesPaymentModel;

            flexiSales.CancelCommand.Execute(null);
        }

        /// <summary>
        /// Checks run in a fixed order: a positive Sum, a positive BalanceAmount, a non-blank
        /// mobile number, a non-blank cash entry, not a lone ".", an IsNumber result, a value above
        /// zero, a value no greater than BalanceAmount, and a credit balance that covers the value.
        /// The first failing check shows its own alert.
        /// </summary>
        private void btnCreditCashSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                var flexiSales = BindingContext as FlexiSalesPaymentModel;
                if (flexiSales.Sum > 0)
                {
                    if (flexiSales.BalanceAmount <= 0)
                    {
                        pv.PopupAlertMethod("Invalid", "Balance amount less than 0", "Return");
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(txtCreditCustMobile.Text))
                    {
                        pv.PopupAlertMethod("Alert", "Customer Mobile No is required", "Return");
                        txtCreditCustMobile.Focus();
                    }
                 
                    else if (string.IsNullOrWhiteSpace(txtCreditCashRec.Text))
                    {
                        pv.PopupAlertMethod("Alert", "Cash required", "Return");
                        txtCreditCashRec.Focus();
                    }
                    else if (txtCreditCashRec.Text == ".")
                    {
                        pv.PopupAlertMethod("Alert", "Only Dot Not Allowed", "Return");
                        txtCreditCashRec.Focus();
                        // A lone dot is cleared so the next attempt starts from an empty entry.
                        txtCreditCashRec.Text = null;
                    }




                    else
                    {

                        if (flexiSales.BalanceAmount <= 0)
                        {
                            pv.PopupAlertMethod("Invalid", "Balance amount less than 0", "Return");
                        }
                        // When IsNumber returns false the entry is cleared and refocused. Only
                        // otherwise is the text converted with Convert.ToDecimal below, and that
                        // conversion uses the current culture.
                        if (IsNumber(txtCreditCashRec.Text) == false)
                        {
                            this.pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");
                            txtCreditCashRec.Text = "";
                            txtCreditCashRec.Focus();
                        }
                        else if (Convert.ToDecimal(txtCreditCashRec.Text) > 0)
                        {
                            // The entered value is compared with the bill's remaining balance.
                            // With a BalanceAmount of 50, an entry of 60 is rejected.
                            if (Convert.ToDecimal(txtCreditCashRec.Text) > flexiSales.BalanceAmount)
                            {
                                this.pv.PopupAlertMethod("Invalid", "Cash Amount cannot be greater than Bill Amount", "Return");
                            }
                            else
                            {
                                // The customer's credit must cover the entry. With a balance of
                                // 200 and an entry of 150, CreditCustBalance becomes 50; an entry
                                // of 250 gets the "Credit Amount is less" alert instead.
                                if (flexiSales.CreditCustBalance >= Convert.ToDecimal(txtCreditCashRec.Text))
                                {
                                    flexiSales.CreditCustBalance = flexiSales.CreditCustBalance - Convert.ToDecimal(txtCreditCashRec.Text);
                                    decimal existingCASHCashValue = default(decimal);
                                    flexiSales.CreditCashButtonEnableDisable = true;
                                    // The "Credit" mode is looked up by trimmed, lower-cased name.
                                    // If no such mode exists, varPayData is null and the Code
                                    // access below throws, and the catch logs it.
                                    var varPayData = FlexiLocalDBController.PaymentModesList.Where(x => x.Name.Trim().ToLower() == "Credit".Trim().ToLower()).FirstOrDefault();
                                    if (flexiSales.BillTransactionList != null)
                                    {
                                        // Only the first existing row with the credit mode's code
                                        // is removed. Its amount is kept in existingCASHCashValue,
                                        // so the new row replaces it instead of adding a second
                                        // credit line.
                                        if (flexiSales.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).Count() > 0)
                                        {
                                            var PreviousEntry = flexiSales.BillTransactionList.Where(a => a.BillType.ToLower() == varPayData.Code.ToLower()).FirstOrDefault();
                                            if (PreviousEntry != null)
                                            {
                                                existingCASHCashValue = Convert.ToDecimal(PreviousEntry.Amount);
                                            }
                                            flexiSales.BillTransactionList.Remove(PreviousEntry);
                                        }

                                    }
                                    BillTransaction billTransaction;
                                    billTransaction = new BillTransaction();
                                    billTransaction.BillType = varPayData.Code;
                                    billTransaction.BillName = "Credit";
                                    billTransaction.CurrencyCode = varPayData.CurrCode;
                                    billTransaction.CardNo = "0";
                                    billTransaction.DeleteFontIcon = "\uF014";
                                    // The new row's amount is the earlier credit amount plus the
                                    // model's CashReceived, not the text typed in the entry. A
                                    // previous credit row of 30 with CashReceived of 20 gives
                                    // "50".
                                    billTransaction.Amount = (Convert.ToDecimal(existingCASHCashValue) + Convert.ToDecimal(flexiSales.CashReceived)).ToString();
                                    billTransaction.CurrencyType = App.CurrencyType;

                                    // Change is BalanceAmount minus CashReceived. With a balance
                                    // of 100 and CashReceived of 120, the result is -20, so
                                    // TenderChange is "20" and the change amount shows. With
                                    // CashReceived of 80 the result is 20, so TenderChange is "0"
                                    // and the change amount hides.
                                    decimal calculatedValue = flexiSales.BalanceAmount - flexiSales.CashReceived;
                                    if (calculatedValue < 0)
                                    {
                                        billTransaction.TenderChange = Convert.ToString(Math.Abs(calculatedValue));
                                        flexiSales.ChangeAmountVisible = true;
                                    }
                                    else
                                    {
                                        billTransaction.TenderChange = "0";
                                        flexiSales.ChangeAmountVisible = false;
                                    }
                                    flexiSales.BillTransactionList.Add(billTransaction);
                                    // These OnPropertyChanged calls raise PropertyChanged on the
                                    // page itself, not on the bound model.
                                    OnPropertyChanged("BillTransactionList");
                                    OnPropertyChanged("btnCreditCashSave_Clicked");
                                    OnPropertyChanged("BillTransactionList");
                                    // The model's ChangeOtherItemsColor receives the newly added
                                    // row after it has been put in the list.
                                    flexiSales.ChangeOtherItemsColor(billTransaction);
                                    OnPropertyChanged("BillTransactionList");

                                    // CashReceived is reset to zero after the row is recorded, so
                                    // the next entry does not carry this amount forward.
                                    flexiSales.CashReceived = 0;
                                }
                                else
                                {
                                    pv.PopupAlertMethod("Invalid", "Credit Amount is less.Available balance is " + flexiSales.CreditCustBalance.ToString(), "Return");
                                }
                            }
                        }
                        else
                        {
                            // Reached when the converted entry is zero or negative.
                            pv.PopupAlertMethod("Invalid", "Cash  Required", "Return");
                            return;
                        }
                    }
                }
                else
                {
                    // Reached when the model's Sum is zero or less, before any field is checked.
                    pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                }
            }
            catch (Exception ex)
            {

                AuditController.AuditLog("Exception at Lordalia Payments", "Exception at  FlexiPaymentPage btnCreditCashSave_Clicked  Event  with error :" + ex.Message);
            }
        }
    }
}
