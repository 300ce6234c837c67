/*
 * Drives a payment-option popup where the cashier picks a payment type, voucher, wallet or
 * customer credit. Taps on payment or voucher items go to the bound model's PayTappedCommand,
 * while a wallet tap opens a sub-panel and records the chosen wallet. The wallet flow has two
 * gateway steps: Request fetches a token and sends a payment request under a newly generated
 * merchant transaction id kept on the page, and Verify fetches a fresh token and checks that same
 * id. A successful check publishes the payment details through MessagingCenter and closes every
 * popup, and button flags on the model enforce the step order.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Lordalia.Portable.Controller;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;

using Newtonsoft.Json;
using ZXing.Net.Mobile.Forms;
using SQLite;
using ZXing.Common;
using ZXing.QrCode.Internal;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;

using Plugin.Media;
using Plugin.Media.Abstractions;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Training;
using Microsoft.CognitiveServices.Speech;
using Plugin.Connectivity;
using Plugin.Permissions;

using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using FFImageLoading.Forms;
using Microsoft.WindowsAzure.MobileServices;

using Lordalia.Portable.ViewModels;
using Lordalia.Portable.Response;
using Lordalia.Portable.DB;
using Xamarin.Essentials;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentOptionPopup : PopupPage
    {
        FlexiDBController manager;
        public INotifyPropertyChanged Model { get; set; }
        /// <summary>
        /// Shared helper for the alert dialogs shown by the wallet and credit handlers.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        public PaymentOptionPopup(PaymentOptionPopupModel model)
        {
            AuditController.AuditLog("Card Options", "Opened  Card Options popup  ", manager);
            try
            {
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                // Templates are set after InitializeComponent, because the named list controls
                // exist only once the XAML is loaded.
                paymentTypeList.ItemTemplate = CreatePaymentOptionTemplate();
                voucherTypeList.ItemTemplate = CreatePaymentOptionTemplate();
                walletList.ItemTemplate = CreateWalletItemTemplate();

                // Every handler below casts BindingContext back to PaymentOptionPopupModel, so it
                // must stay that type.
                BindingContext = Model;
                // With background taps ignored here and the back button consumed below, the popup
                // closes only through ClosePopup or after a successful verification.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {

            }
        }
        protected override bool OnBackButtonPressed() => true;

        void PaymentType_ItemTapped(System.Object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                // Selection logic stays in the model: the tapped item goes to the same
                // PayTappedCommand that the credit-customer path uses.
                var model = BindingContext as PaymentOptionPopupModel;
                var item = (PaymentModeResponse)e.Item;
                model.PayTappedCommand.Execute(item);
            }
            catch (Exception ex)
            {

            }
        }
        void ClosePopup(System.Object sender, System.EventArgs e)
        {
            PopupNavigation.Instance.PopAsync(true);
        }
        void Wallet_ItemTapped(System.Object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                var model = BindingContext as PaymentOptionPopupModel;
                var item = (PaymentModeResponse)e.Item;

                // The wallet is stored in SelectedWallet because Verify later reads its Code, and
                // the list is disabled below so the choice can't change while a request is
                // pending.
                model.WalletSubDivVisibleDisable = true;
                model.WalletCardName = "Payment VIA " + item.Name;
                model.SelectedWallet = item;


                walletList.IsEnabled = false;
            }
            catch (Exception ex)
            {
            }
        }
        private async void btnWalletCardSave_Clicked(object sender, EventArgs e)
        {


        }
        private async void btnVerify_Clicked(object sender, EventArgs e)

        {
            // If BindingContext isn't the expected model, vm is null and the catch block's own vm
            // access throws again.
            var vm = BindingContext as PaymentOptionPopupModel;

            try
            {
                // The spinner is cleared after the outer if. If the token call returns a
                // non-success status, only the spinner resets, and Verify stays disabled with no
                // alert shown.
                vm.RunSpinner = true;
                vm.ButtonVerifyBool = false;


                var url = Constants.WalletGatewayURL + "/RDEEP/api/GetToken?loccode=Test_Store_ID_1&CorporateID=CUST000050";

                var client = new HttpClient();
                var response = await client.GetAsync(new Uri(url), HttpCompletionOption.ResponseHeadersRead);


                if (response.IsSuccessStatusCode)
                {
                    var TokenResult = JsonConvert.DeserializeObject<TokenFileData>(response.Content.ReadAsStringAsync().Result);

                    var phoneNo = txtCustomerWalletPhoneNo.Text;


                    var Datetimes = DateTime.Now.ToString("dd/MMM/yyy hh:mm:ss tt");

                    // The status query is keyed by MerchantTransactionId, the id that
                    // Request_Clicked stored, so Verify only matches a payment after Request has
                    // run on this page.
                    var url2 = Constants.WalletGatewayURL + "/RDEEP/api/AmazonPay?transactionIdType=MERCHANT_TXN_ID&transactionId="+ MerchantTransactionId +"&merchantId&signatureMethod=HmacSHA384&signatureVersion=4&accessKeyId&storeId=Test_Store_ID_1&storeIdType=MERCHANT_STORE_ID&Token="+TokenResult.Token+"&TokenFile="+TokenResult.TokenFile+"&CorporateId=CUST000050&PosNo=2&ServiceType=FP&ApiType=CS&PhoneNo="+phoneNo+"&datetimes="+Datetimes+"";
                    var response2 = await client.GetAsync(new Uri(url2), HttpCompletionOption.ResponseHeadersRead);

                    var Result2 = response2.Content.ReadAsStringAsync().Result;
                    var p = JsonConvert.DeserializeObject<PaymentResult>(response2.Content.ReadAsStringAsync().Result);
                    // Any non-success status, an unparsable body, an empty code or the
                    // PAYMENT_UNSUCCESS code counts as failure, and Verify and Cancel are
                    // re-enabled for another try.
                    if (!response2.IsSuccessStatusCode || p == null || string.IsNullOrEmpty(p.code) || p.code == "PAYMENT_UNSUCCESS")
                    {
                        pv.PopupAlertMethod("UnSuccess", "Verification Failed.Please Try Again ", "OK");
                        vm.ButtonVerifyBool = true;
                        vm.ButtonCancelBool = true;
                    }
                    else
                    {
                        pv.PopupAlertMethod("Success", "Verification success.", "OK");
                        // The amount, OTP and phone come from the text boxes as typed, and the
                        // payment code comes from the wallet picked in Wallet_ItemTapped.
                        var AmazonDetails = new PaymentDetails();
                        AmazonDetails.Amount = txtWalletAmount.Text;
                        AmazonDetails.OTP = txtCustomerWalletOtp.Text;
                        AmazonDetails.PhoneNo = txtCustomerWalletPhoneNo.Text;
                        AmazonDetails.PaymentCode = vm.SelectedWallet.Code;



                        // Subscribers listening for sender "LORDALIA" and message
                        // "PopupPaymentMode" receive the details, then every open popup is closed,
                        // not just this one.
                        MessagingCenter.Send<string, PaymentDetails>("LORDALIA", "PopupPaymentMode", AmazonDetails);
                        PopupNavigation.Instance.PopAllAsync(true);
                    }
                }
                vm.RunSpinner = false;
            }
            catch (Exception ex)
            {
                // Network or parsing exceptions land here and restore the same button state as a
                // failed verification.
                vm.RunSpinner = false;
                pv.PopupAlertMethod("UnSuccess", "Verification Failed.Please Try Again ", "OK");
                vm.ButtonVerifyBool = true;
                vm.ButtonCancelBool = true;
            }
        }
        private async void Request_Clicked(object sender, EventArgs e)
        {
            var vm = BindingContext as PaymentOptionPopupModel;

            try
            {
                // Request is disabled and Verify enabled at once, so the cashier can verify while
                // the customer pays. Cancel stays off until a failure.
                vm.RunSpinner = true;
                vm.ButtonRequestBool = false;
                vm.ButtonVerifyBool = true;
                vm.ButtonCancelBool = false;

                var url = Constants.WalletGatewayURL + "/RDEEP/api/GetToken?loccode=Test_Store_ID_1&CorporateID=CUST000050";

                var client = new HttpClient();
                var response = await client.GetAsync(new Uri(url), HttpCompletionOption.ResponseHeadersRead);


                if (response.IsSuccessStatusCode)
                {
                    var result = response.Content.ReadAsStringAsync().Result;
                    var TokenResult = JsonConvert.DeserializeObject<TokenFileData>(response.Content.ReadAsStringAsync().Result);

                    var y = "CUST000050";
                    // The id is the fixed prefix plus 15 random digits: for example, digits
                    // 048213377105926 give CUST000050048213377105926, which is 25 characters. It
                    // is saved to MerchantTransactionId for Verify.
                    var MechantTranId = y + RandomInt(15);
                    MerchantTransactionId = MechantTranId;
                    var phoneNo = txtCustomerWalletPhoneNo.Text;


                    var Datetimes = DateTime.Now.ToString("dd/MMM/yyy hh:mm:ss tt");

                    // The amount comes from vm.WalletAmount. Verify instead reads the
                    // txtWalletAmount box, so these rely on the same binding.
                    var url2 = Constants.WalletGatewayURL + "/RDEEP/api/AmazonPay?cashierMobileNo=9000000001&storeId=Test_Store_ID_1&storeIdType=MERCHANT_STORE_ID&merchantId&customerIdType=PHONE_NUMBER&customerIdValue="+phoneNo+"&signatureMethod=HmacSHA384&signatureVersion=4&accessKeyId&amount="+vm.WalletAmount+"&currencyCode=INR&merchantTransactionId="+ MechantTranId +"&Token="+TokenResult.Token+"&TokenFile="+TokenResult.TokenFile+"&CorporateId=CUST000050&PosNo=2&ServiceType=FP&ApiType=P&datetimes="+Datetimes+"";
                    var response2 = await client.GetAsync(new Uri(url2), HttpCompletionOption.ResponseHeadersRead);

                    var Result2 = response2.Content.ReadAsStringAsync().Result;
                    var k = JsonConvert.DeserializeObject<PaymentResult>(response2.Content.ReadAsStringAsync().Result);
                    // A failure returns the buttons to their first state: Request on, Verify off,
                    // Cancel on.
                    if (!response2.IsSuccessStatusCode || k == null || string.IsNullOrEmpty(k.code) || k.code == "PAYMENT_UNSUCCESS")
                    {
                        pv.PopupAlertMethod("UnSuccess", "Request Failed.Please Try Again ", "OK");
                        vm.ButtonRequestBool = true;
                        vm.ButtonVerifyBool = false;
                        vm.ButtonCancelBool = true;
                    }
                    else
                    {
                        // On success, Request stays disabled and Verify stays enabled, so the only
                        // way forward is verifying.
                        pv.PopupAlertMethod("Success", "Payment Request has been sent to Customer,Please verify after successful payment", "OK");
                    }

                }
                vm.RunSpinner = false;
            }
            catch (Exception ex)
            {
                vm.RunSpinner = false;
                pv.PopupAlertMethod("UnSuccess", "Request Failed.Please Try Again ", "OK");
                vm.ButtonRequestBool = true;
                vm.ButtonVerifyBool = false;
                vm.ButtonCancelBool = true;
            }
        }
        /// <summary>
        /// Builds a string of length random decimal digits by picking from chars once per position.
        /// Leading zeros can occur, and a length of zero gives an empty string.
        /// </summary>
        public static string RandomInt(int length)
        {
            const string chars = "0123456789";
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }
        void CReditCustClicked(object sender, System.EventArgs e)
        {
            try
            {
                var model = BindingContext as PaymentOptionPopupModel;
                // A zero or negative balance gets the zero-balance message before the amount is
                // parsed.
                if (model.CreditCustBalance > 0)
                {
                    // The balance must strictly exceed the amount: with a balance of 500, an
                    // amount of 500 is refused as insufficient while 499.99 passes. Empty or
                    // non-numeric text throws in Convert.ToDecimal and falls into the empty catch.
                    if (model.CreditCustBalance > Convert.ToDecimal(txtCreditCashAmount.Text))
                    {
                        // Builds a synthetic mode tagged PayGroup "Credit" with the code of the
                        // first filtered payment type. An empty filter list throws on .Code and
                        // ends in the catch.
                        PaymentModeResponse pm = new PaymentModeResponse();
                        pm.PayGroup = "Credit";
                        pm.Code = model.PaymentTyeListFilter.FirstOrDefault().Code;
                        model.PayTappedCommand.Execute(pm);
                    }
                    else
                    {
                        pv.PopupAlertMethod("Info", "Insufficient Balance.Check Once.", "Return");
                    }
                }
                else
                {
                    pv.PopupAlertMethod("Info", "Credit Balance is Zero.Check Once.", "Return");
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
