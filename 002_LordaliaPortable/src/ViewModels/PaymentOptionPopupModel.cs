/*
 * Drives the popup where one payment toward a bill is entered for a single payment group: card,
 * wallet, credit or voucher. The constructor reads the locally stored payment modes and keeps
 * those in the requested group. It then switches on that group's header, panel, amount field and
 * buttons. When a mode is tapped, PayTappedCommand checks the values entered for that group, packs
 * them into a PaymentDetails, publishes it through MessagingCenter and closes the popups. For the
 * credit group, GetCreditCustomerDetails looks up the customer by mobile number over HTTP and
 * fills in the name, balance, code and type that the pay command later passes on.
 */
using Plugin.Connectivity;
using Lordalia.Portable.DB;
using Lordalia.Portable.Response;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// PaymentOptionPopupModel
    /// </summary>
    public class PaymentOptionPopupModel : ViewModelBase
    {
        /// <summary>
        /// Shows every alert raised by validation and by the credit lookup in this class.
        /// </summary>
        private Popup_ViewModel pv = new Popup_ViewModel();
        private FlexiDBController Manager;
        #region Public Properties
        /// <summary>
        /// Payment options
        /// </summary>
        public ObservableCollection<PaymentModeResponse> PaymentTyeList { set; get; }
        /// <summary>
        /// PaymentTyeListFilter
        /// </summary>
        public ObservableCollection<PaymentModeResponse> PaymentTyeListFilter
        {
            get;
            set;
        }
        /// <summary>
        /// PayTappedCommand
        /// </summary>
        public Command PayTappedCommand { set; get; }
        /// <summary>
        /// Runs the credit customer lookup again for the number now in CreditCustMobileNo; it is
        /// created in the constructor.
        /// </summary>
        public Command GetCreditCustomerDetailsCommand { set; get; }
        /// <summary>
        /// ProcessText
        /// </summary>
        string _processText = null;
        /// <summary>
        /// Names the step GetCreditCustomerDetails is on, such as the connectivity checks. It is
        /// cleared when the device reports no connection.
        /// </summary>
        public string ProcessText { get { return _processText; } set { if (_processText != value) { _processText = value; OnPropertyChanged("ProcessText"); } } }
        /// <summary>
        /// LocCode
        /// </summary>
        string locCode;
        /// <summary>
        /// LocCode, MerchantId, AwsSecretKey, PublicKey and AccessKeyId are plain properties that
        /// raise no change notification and are not assigned anywhere in this class.
        /// </summary>
        public string LocCode
        {
            get
            {
                return locCode;
            }
            set
            {
                this.locCode = value;
            }
        }
        /// <summary>
        /// MerchantId
        /// </summary>
        string merchantId;
        public string MerchantId
        {
            get
            {
                return merchantId;
            }
            set
            {
                this.merchantId = value;
            }
        }
        /// <summary>
        /// AwsSecretKey
        /// </summary>
        string awsSecretKey;
        public string AwsSecretKey
        {
            get
            {
                return awsSecretKey;
            }
            set
            {
                this.awsSecretKey = value;
            }
        }
        /// <summary>
        /// PublicKey
        /// </summary>
        string publicKey;
        public string PublicKey
        {
            get
            {
                return publicKey;
            }
            set
            {
                this.publicKey = value;
            }
        }
        /// <summary>
        /// AccessKeyId
        /// </summary>
        string accessKeyId;
        public string AccessKeyId
        {
            get
            {
                return accessKeyId;
            }
            set
            {
                this.accessKeyId = value;
            }
        }
        /// <summary>
        /// PaymentOptionHeader
        /// </summary>
        string _paymentOptionHeader;
        public string PaymentOptionHeader { get { return _paymentOptionHeader; } set { if (_paymentOptionHeader != value) { _paymentOptionHeader = value; OnPropertyChanged("PaymentOptionHeader"); } } }
        /// <summary>
        /// VoucherCardNo
        /// </summary>
        public string _voucherCardNo;
        public string VoucherCardNo { get { return _voucherCardNo; } set { if (_voucherCardNo != value) { _voucherCardNo = value; OnPropertyChanged("VoucherCardNo"); } } }

        /// <summary>
        /// Cardno
        /// </summary>
        public string cardNo;
        public string CardNo { get { return cardNo; } set { if (cardNo != value) { cardNo = value; OnPropertyChanged("CardNo"); } } }
        /// <summary>
        /// Otp
        /// </summary>
        public string otp;
        public string walletotp;
        /// <summary>
        /// The pay command copies this value into PaymentDetails.OTP for wallet payments.
        /// </summary>
        public string Otp { get { return otp; } set { if (otp != value) { otp = value; OnPropertyChanged("Otp"); } } }

        /// <summary>
        /// Kept separately from Otp; PayTappedCommand reads only Otp.
        /// </summary>
        public string Walletotp { get { return walletotp; } set { if (walletotp != value) { walletotp = value; OnPropertyChanged("Walletotp"); } } }
        /// <summary>
        /// VoucherCardAmount
        /// </summary>
        public string _voucherCardAmount;
        public string VoucherCardAmount { get { return _voucherCardAmount; } set { if (_voucherCardAmount != value) { _voucherCardAmount = value; OnPropertyChanged("VoucherCardAmount"); } } }
        /// <summary>
        /// CardAmount
        /// </summary>
        public string cardAmount;
        /// <summary>
        /// Starts as the amount passed to the constructor for the card group; it is reset to an
        /// empty string when it fails IsNumber.
        /// </summary>
        public string CardAmount { get { return cardAmount; } set { if (cardAmount != value) { cardAmount = value; OnPropertyChanged("CardAmount"); } } }
        /// <summary>
        /// ActAmount
        /// </summary>
        public decimal actAmount;
        /// <summary>
        /// The bill amount parsed in the constructor; card and voucher amounts above it are refused
        /// by the pay command.
        /// </summary>
        public decimal ActAmount { get { return actAmount; } set { if (actAmount != value) { actAmount = value; OnPropertyChanged("ActAmount"); } } }
        /// <summary>
        /// WalletPhoneNo
        /// </summary>
        public string walletPhoneNo;
        public string WalletPhoneNo { get { return walletPhoneNo; } set { if (walletPhoneNo != value) { walletPhoneNo = value; OnPropertyChanged("WalletPhoneNo"); } } }
        /// <summary>
        /// WalletCardName
        /// </summary>
        public string walletCardName;
        public string WalletCardName { get { return walletCardName; } set { if (walletCardName != value) { walletCardName = value; OnPropertyChanged("WalletCardName"); } } }
        /// <summary>
        /// WalletAmount
        /// </summary>
        public string walletAmount;
        public string WalletAmount { get { return walletAmount; } set { if (walletAmount != value) { walletAmount = value; OnPropertyChanged("WalletAmount"); } } }
        /// <summary>
        /// CreditCashAmount
        /// </summary>
        public string creditCashAmount;
        public string CreditCashAmount { get { return creditCashAmount; } set { if (creditCashAmount != value) { creditCashAmount = value; OnPropertyChanged("CreditCashAmount"); } } }

        /// <summary>
        /// WalletDIVVisiblesable
        /// </summary>
        private bool walletDIVVisiblesable;
        public bool WalletDIVVisiblesable
        {
            get { return walletDIVVisiblesable; }
            set
            {
                if (walletDIVVisiblesable != value)
                {
                    walletDIVVisiblesable = value;
                    OnPropertyChanged("WalletDIVVisiblesable");
                }
            }
        }
        /// <summary>
        /// CreditCashButtonEnableDisable
        /// </summary>
        bool creditCashButtonEnableDisable;
        /// <summary>
        /// False until a credit lookup succeeds; GetCreditCustomerDetails clears it at the start of
        /// every lookup and sets it on success.
        /// </summary>
        public bool CreditCashButtonEnableDisable
        {
            get { return creditCashButtonEnableDisable; }
            set
            {
                if (creditCashButtonEnableDisable != value)
                {
                    creditCashButtonEnableDisable = value;
                    OnPropertyChanged("CreditCashButtonEnableDisable");
                }
            }
        }
        /// <summary>
        /// GetCreditCustDetailsBtnEnableDisable
        /// </summary>
        bool getCreditCustDetailsBtnEnableDisable;
        /// <summary>
        /// True when the popup opens, and set to false only after a lookup finds a customer.
        /// </summary>
        public bool GetCreditCustDetailsBtnEnableDisable
        {
            get { return getCreditCustDetailsBtnEnableDisable; }
            set
            {
                if (getCreditCustDetailsBtnEnableDisable != value)
                {
                    getCreditCustDetailsBtnEnableDisable = value;
                    OnPropertyChanged("GetCreditCustDetailsBtnEnableDisable");
                }
            }
        }
        /// <summary>
        /// CreditDIVVisiblesable
        /// </summary>
        private bool creditDIVVisiblesable;
        public bool CreditDIVVisiblesable
        {
            get { return creditDIVVisiblesable; }
            set
            {
                if (creditDIVVisiblesable != value)
                {
                    creditDIVVisiblesable = value;
                    OnPropertyChanged("CreditDIVVisiblesable");
                }
            }
        }
        /// <summary>
        /// ButtonRequestBool
        /// </summary>
        bool buttonRequestBool;
        public bool ButtonRequestBool
        {
            get { return buttonRequestBool; }
            set
            {
                if (buttonRequestBool != value)
                {
                    buttonRequestBool = value;
                    OnPropertyChanged("ButtonRequestBool");
                }
            }
        }
        /// <summary>
        /// RunSpinner
        /// </summary>
        bool runSpinner;
        /// <summary>
        /// Unlike most properties here, this raises PropertyChanged on every set, even when the
        /// value is unchanged.
        /// </summary>
        public bool RunSpinner
        {
            get { return runSpinner; }
            set
            {
                this.runSpinner = value;
                OnPropertyChanged("RunSpinner");
            }
        }
        /// <summary>
        /// ButtonVerifyBool
        /// </summary>
        bool buttonVerifyBool;
        public bool ButtonVerifyBool
        {
            get { return buttonVerifyBool; }
            set
            {
                if (buttonVerifyBool != value)
                {
                    buttonVerifyBool = value;
                    OnPropertyChanged("ButtonVerifyBool");
                }
            }
        }
        /// <summary>
        /// ButtonCancelBool
        /// </summary>
        bool buttonCancelBool;
        public bool ButtonCancelBool
        {
            get { return buttonCancelBool; }
            set
            {
                if (buttonCancelBool != value)
                {
                    buttonCancelBool = value;
                    OnPropertyChanged("ButtonCancelBool");
                }
            }
        }
        /// <summary>
        /// SelectedWallet
        /// </summary>
        PaymentModeResponse selectedWallet;
        public PaymentModeResponse SelectedWallet
        {
            get { return selectedWallet; }
            set
            {
                if (selectedWallet != value)
                {
                    selectedWallet = value;
                    OnPropertyChanged("SelectedWallet");
                }
            }
        }
        /// <summary>
        /// WalletSubDivVisibleDisable
        /// </summary>
        bool walletSubDivVisibleDisable;
        public bool WalletSubDivVisibleDisable
        {
            get { return walletSubDivVisibleDisable; }
            set
            {
                if (walletSubDivVisibleDisable != value)
                {
                    walletSubDivVisibleDisable = value;
                    OnPropertyChanged("WalletSubDivVisibleDisable");
                }
            }
        }
        /// <summary>
        /// CreditCustMobileNo
        /// </summary>
        string creditCustMobileNo;
        public string CreditCustMobileNo
        {
            get { return creditCustMobileNo; }
            set
            {
                if (creditCustMobileNo != value)
                {
                    creditCustMobileNo = value;
                    OnPropertyChanged("CreditCustMobileNo");
                }
            }
        }
        /// <summary>
        /// CreditCustName
        /// </summary>
        string creditCustName;
        public string CreditCustName
        {
            get { return creditCustName; }
            set
            {
                if (creditCustName != value)
                {
                    creditCustName = value;
                    OnPropertyChanged("CreditCustName");
                }
            }
        }
        /// <summary>
        /// CreditCustBalance
        /// </summary>
        decimal creditCustBalance;
        /// <summary>
        /// Filled from AvailableBalance of the first customer record found;
        /// GetCreditCustomerDetailsCommand resets it to 0 before each new lookup.
        /// </summary>
        public decimal CreditCustBalance
        {
            get { return creditCustBalance; }
            set
            {
                if (creditCustBalance != value)
                {
                    creditCustBalance = value;
                    OnPropertyChanged("CreditCustBalance");
                }
            }
        }
        /// <summary>
        /// CustomerCode
        /// </summary>
        string customerCode;
        /// <summary>
        /// CustomerCode and CustomerType come from the first customer record found by the lookup
        /// and go into PaymentDetails for credit payments; they stay null until a lookup succeeds.
        /// </summary>
        public string CustomerCode
        {
            get { return customerCode; }
            set
            {
                if (customerCode != value)
                {
                    customerCode = value;
                    OnPropertyChanged("CustomerCode");
                }
            }
        }
        /// <summary>
        /// CustomerType
        /// </summary>
        string customerType;
        public string CustomerType
        {
            get { return customerType; }
            set
            {
                if (customerType != value)
                {
                    customerType = value;
                    OnPropertyChanged("CustomerType");
                }
            }
        }
        /// <summary>
        /// CardDIVVisiblesable
        /// </summary>
        public bool cardDIVVisiblesable;
        /// <summary>
        /// Neither this setter nor VoucherCardDIVVisiblesable's raises a change notification; both
        /// are set only in the constructor.
        /// </summary>
        public bool CardDIVVisiblesable
        {
            get { return cardDIVVisiblesable; }
            set
            {
                if (cardDIVVisiblesable != value)
                {
                    cardDIVVisiblesable = value;
                }
            }
        }
        /// <summary>
        /// VoucherCardDIVVisiblesable
        /// </summary>
        public bool _voucherCardDIVVisiblesable;
        public bool VoucherCardDIVVisiblesable
        {
            get { return _voucherCardDIVVisiblesable; }
            set
            {
                if (_voucherCardDIVVisiblesable != value)
                {
                    _voucherCardDIVVisiblesable = value;
                }
            }
        }

        string currencyType;
        /// <summary>
        /// Copied from App.CurrencyType in the constructor so the view can show the currency next
        /// to amounts.
        /// </summary>
        public string CurrencyType { get { return currencyType; } set { if (currencyType != value) { currencyType = value; OnPropertyChanged("CurrencyType"); } } }
        #endregion

        /// <summary>
        /// Method to handle payment popup control
        /// </summary>
        /// <param name="strPaymentCodeGroup">Payment name</param>
        /// <param name="strAmount">Bill amount </param>
        /// <param name="strMobileNumber">Mobile number</param>
        public PaymentOptionPopupModel(string strPaymentCodeGroup, string strAmount, string strMobileNumber)
        {
            // Any exception here, such as a non-numeric strAmount or a null group, is swallowed.
            // Every step after the failing one is skipped, including the creation of both
            // commands.
            try
            {
                CurrencyType = App.CurrencyType;
                // Parsed with Convert.ToDecimal. For example, "250.00" gives 250.00, a null string
                // gives 0, and text that is not a number throws.
                ActAmount = Convert.ToDecimal(strAmount);
                //Get payment options from db and assign it to collections
                ObservableCollection<PaymentModeResponse> lstPayModes = new ObservableCollection<PaymentModeResponse>();
                // Source list of stored payment modes; only those whose PayGroup matches the
                // requested group are copied below.
                ObservableCollection<PaymentModeLocal> lstPayTypes = FlexiLocalDBController.PaymentModesList;
                PaymentTyeList = lstPayModes.OrderBy(a => a.Code).ToObservableCollection();

                GetCreditCustDetailsBtnEnableDisable = true;
                CreditCashButtonEnableDisable = false;
                ObservableCollection<PaymentModeResponse> lstPays = new ObservableCollection<PaymentModeResponse>();
                // Both sides are lowered before comparing, so a stored group "Card" matches a
                // request for "CARD".
                foreach (PaymentModeLocal typ in lstPayTypes.Where(a => (a.PayGroup.ToLower() == strPaymentCodeGroup.ToLower())))
                {
                    PaymentModeResponse obj = new PaymentModeResponse();
                    obj.Code = typ.Code;
                    obj.CurrCode = typ.CurrCode;
                    obj.CurrencyType = App.CurrencyType;
                    obj.LocCode = typ.LocCode;
                    obj.ImageUrl = typ.ImageUrl;
                    obj.ColorCode = typ.ColorCode;
                    // One stored mode name is shown under a different display name; every other
                    // name is copied unchanged.
                    if (typ.Name == "PHONE PAY")
                    {
                        obj.Name = "AMAZON PAY";
                    }
                    else
                    {
                        obj.Name = typ.Name;
                    }
                    obj.PayGroup = typ.PayGroup;
                    // Every mode gets the same font glyph as its icon.
                    obj.FontIcon = "\uF1F1";
                    lstPays.Add(obj);
                }
                // This filtered list holds the modes the popup offers for the requested group.
                PaymentTyeListFilter = lstPays;
                // The four group tests are separate ifs on distinct names, so at most one branch
                // runs. Any other group name leaves every panel hidden and the header null.
                if (strPaymentCodeGroup.ToLower() == "card")
                {
                    this.PaymentOptionHeader = "Card Options";
                    this.CardAmount = strAmount;
                    this.CardDIVVisiblesable = true;
                }
                // The wallet panel opens with Request and Cancel enabled and Verify disabled. The
                // phone number is pre-filled from the caller.
                if (strPaymentCodeGroup.ToLower() == "wallet")
                {
                    this.RunSpinner = false;
                    this.PaymentOptionHeader = "Wallet Options";
                    this.ButtonRequestBool = true;
                    this.ButtonVerifyBool = false;
                    this.ButtonCancelBool = true;
                    this.WalletPhoneNo = strMobileNumber;
                    this.WalletDIVVisiblesable = true;
                    this.WalletAmount = strAmount;
                }
                // For credit, the lookup starts at once when a mobile number is given. It is not
                // awaited, so the constructor returns before the customer details arrive.
                if (strPaymentCodeGroup.ToLower() == "credit")
                {
                    this.RunSpinner = false;
                    this.PaymentOptionHeader = "Credit Payment";
                    this.ButtonCancelBool = true;
                    this.CreditDIVVisiblesable = true;
                    this.CreditCashAmount = strAmount;
                    // Only null skips the lookup. An empty string still calls
                    // GetCreditCustomerDetails, which then raises its empty-field alert.
                    if (strMobileNumber != null)
                    {
                        this.CreditCustMobileNo = strMobileNumber;
                        GetCreditCustomerDetails();
                    }
                }

                if (strPaymentCodeGroup.ToLower() == "voucher")
                {
                    this.PaymentOptionHeader = "Voucher Options";
                    this.VoucherCardAmount = strAmount;
                    this.VoucherCardDIVVisiblesable = true;
                }
                //Click events defined here
                PayTappedCommand = new Command(async (object arg) =>
                {
                    try
                    {
                        // The command parameter is the tapped payment mode. Anything that is not a
                        // PaymentModeResponse becomes null, the next line throws, and the catch
                        // below ends the command without sending anything.
                        var objPayment = arg as PaymentModeResponse;
                        PaymentDetails objDetails = new PaymentDetails();
                        // Card checks run in order: a card number must be present, the amount must
                        // pass IsNumber, and it must not exceed ActAmount. With ActAmount 250,
                        // "250.5" is refused as too large and "abc" is cleared as invalid.
                        if (objPayment.PayGroup.ToLower() == "card")
                        {
                            if (string.IsNullOrWhiteSpace(this.CardNo))
                            {
                                pv.PopupAlertMethod("Required", "Card number required", "Return");
                                return;
                            }
                            else
                            {
                                // IsNumber throws on a null amount; the outer catch then ends the
                                // command silently.
                                if (!IsNumber(this.CardAmount))
                                {
                                    pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");
                                    this.CardAmount = "";
                                    return;
                                }
                                else if ((Convert.ToDecimal(string.IsNullOrWhiteSpace(this.CardAmount) ? "0" : this.CardAmount) > this.ActAmount))
                                {
                                    pv.PopupAlertMethod("Info", "Card amount cannot be greater than Bill Amount", "Return");
                                    return;
                                }
                            }
                            objDetails.Amount = this.CardAmount;
                            objDetails.CardNo = this.CardNo;
                            objDetails.PaymentCode = objPayment.Code;

                            if (string.IsNullOrWhiteSpace(this.CardNo) || string.IsNullOrWhiteSpace(this.CardAmount))
                            {
                                pv.PopupAlertMethod("Info", "Please provide card no and amount", "Return");
                                return;
                            }
                        }

                        // For wallet payments only the amount and phone number must be non-blank;
                        // the OTP is passed on as entered.
                        if (objPayment.PayGroup.ToLower() == "wallet")
                        {

                            objDetails.OTP = this.Otp;
                            objDetails.Amount = this.walletAmount;
                            objDetails.PhoneNo = this.WalletPhoneNo;
                            objDetails.PaymentCode = objPayment.Code;


                            if (string.IsNullOrWhiteSpace(this.walletAmount) || string.IsNullOrWhiteSpace(this.WalletPhoneNo))
                            {

                                pv.PopupAlertMethod("Info", "Please prove amount and phone no", "Return");
                                return;
                            }

                        }
                        // This branch is chosen by the group given to the constructor, not by the
                        // tapped mode's PayGroup. No field is required here, so customer code and
                        // type are null if no lookup has succeeded.
                        if (strPaymentCodeGroup.ToLower() == "credit")
                        {

                            objDetails.Amount = this.CreditCashAmount;
                            objDetails.PhoneNo = this.CreditCustMobileNo;
                            objDetails.CustomerCode = this.CustomerCode;
                            objDetails.CustomerType = this.CustomerType;
                            objDetails.PaymentCode = objPayment.Code;
                        }
                        // The voucher checks repeat the card checks against the voucher fields and
                        // the same ActAmount limit.
                        if (objPayment.PayGroup.ToLower() == "voucher")
                        {
                            if (string.IsNullOrWhiteSpace(this.VoucherCardNo))
                            {
                                pv.PopupAlertMethod("Required", "VoucherCard number required", "Return");
                                return;
                            }
                            else
                            {
                                if (!IsNumber(this.VoucherCardAmount))
                                {
                                    pv.PopupAlertMethod("Alert", "Entered Invalid Value. Check Once", "Return");
                                    this.VoucherCardAmount = "";
                                    return;
                                }
                                else if ((Convert.ToDecimal(string.IsNullOrWhiteSpace(this.VoucherCardAmount) ? "0" : this.VoucherCardAmount) > this.ActAmount))
                                {
                                    pv.PopupAlertMethod("Info", "VoucherCard amount cannot be greater than Bill Amount", "Return");
                                    return;
                                }
                            }
                            objDetails.Amount = this.VoucherCardAmount;
                            objDetails.CardNo = this.VoucherCardNo;
                            objDetails.PaymentCode = objPayment.Code;

                            if (string.IsNullOrWhiteSpace(this.VoucherCardNo) || string.IsNullOrWhiteSpace(this.VoucherCardAmount))
                            {
                                pv.PopupAlertMethod("Info", "Please provide Vouchercard no and amount", "Return");
                                return;
                            }
                        }

                        // The details go out first, under sender "LORDALIA" and message
                        // "PopupPaymentMode", and only then are all popups closed. Subscribers
                        // must listen for exactly this sender type and message name. PopAllAsync
                        // is not awaited, so the command ends before the popups are gone.
                        MessagingCenter.Send("LORDALIA", "PopupPaymentMode", objDetails);
                        PopupNavigation.Instance.PopAllAsync(true);
                    }
                    catch (Exception ex)
                    {

                    }
                });
                // Name and balance are cleared first so that values from an earlier number
                // disappear while the new lookup runs. The lookup itself is not awaited.
                GetCreditCustomerDetailsCommand = new Command(async (object arg) =>
                {
                    try
                    {
                        CreditCustName = null;
                        CreditCustBalance = 0;
                        GetCreditCustomerDetails();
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
        /// <summary>
        /// This method used to check input is number
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        public bool IsNumber(String input)
        {
            // Accepts digits with an optional dot and up to three decimals. "12", "12." and
            // "12.345" match; ".5", "-3", "1,5" and "1.2345" do not. Regex.IsMatch throws on null
            // input.
            return System.Text.RegularExpressions.Regex.IsMatch(input, @"^\d+(?:\.\d{0,3})?$");
        }
        /// <summary>
        /// CardValidation
        /// </summary>
        /// <param name="objPayment"></param>
        /// <returns></returns>
        public PaymentDetails CardValidation(PaymentModeResponse objPayment)
        {
            // Fills a PaymentDetails from the card fields and raises an alert when the number or
            // amount is blank. The object is returned either way, so a caller must check the
            // fields itself.
            PaymentDetails objDetails = new PaymentDetails();
            try
            {
                objDetails.Amount = this.CardAmount;
                objDetails.CardNo = this.CardNo;
                objDetails.PaymentCode = objPayment.Code;                

              

                if (string.IsNullOrWhiteSpace(this.CardNo) || string.IsNullOrWhiteSpace(this.CardAmount))
                {
                    pv.PopupAlertMethod("Info", "Please provide card no and amount", "Return");                    
                }

                return objDetails;
            }

            catch (Exception ex)
            {
                return objDetails;
            }
        }
        /// <summary>
        /// GetCreditCustomerDetails
        /// </summary>
        public async void GetCreditCustomerDetails()
        {

            try
            {
                // The credit pay button is disabled first, so it can only be enabled again by a
                // successful lookup in this call.
                this.CreditCashButtonEnableDisable = false;
                if (!string.IsNullOrEmpty(CreditCustMobileNo))
                {

                    // Count() counts characters, not digits, so any text of ten or more characters
                    // passes, and longer numbers are accepted too.
                    if (CreditCustMobileNo.Count() >= 10)
                    {
                        ProcessText = "Checking Internet Available Or not";
                        // The steps are tried in a fixed order: non-empty number, length, device
                        // connection, reachability probe, then the HTTP call. The first one that
                        // fails shows its own alert and ends the method.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            ProcessText = "Checking Mobile Data";
                            // Two checks must pass before the API is called: the device must
                            // report a connection, and a probe to Constants.ReachabilityURL on port 80 must
                            // answer within 5000 ms.
                            if (await CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000))
                            {

                                FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                                HttpClient client = new HttpClient();
                                string Url = String.Empty;

                                // The mobile number is appended to the query string as typed. For
                                // 9876543210 the request ends in
                                // "?zumo-api-version=2.0.0&MobileNo=9876543210".
                                Url = Constants.ApplicationURL + "/api/CustomerAPI/Get?zumo-api-version=2.0.0&MobileNo=" + CreditCustMobileNo;
                                HttpResponseMessage response = await client.GetAsync(new Uri(Url));
                                // A non-success status or an empty body falls through with no
                                // alert, leaving the credit button disabled and ProcessText at its
                                // last step.
                                if (response.IsSuccessStatusCode)
                                {
                                    string mycontent = response.Content.ReadAsStringAsync().Result;
                                    if (mycontent.Length > 0)
                                    {
                                        // The body is a JSON string whose text is itself a JSON
                                        // array. It is decoded once to get that text, then again
                                        // below into customer records.
                                        string outputMessage = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(mycontent);
                                        // The text "[]" means no customer matched the number, so
                                        // the user is asked for a valid one.
                                        if (outputMessage != "[]")
                                        {
                                            // Only the first record is used; its AvailableBalance
                                            // is cast to decimal for CreditCustBalance.
                                            List<CustomerDetails> customerDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CustomerDetails>>(outputMessage);
                                            CreditCustName = customerDetails.FirstOrDefault().FirstName;
                                            CreditCustBalance = (Decimal)customerDetails.FirstOrDefault().AvailableBalance;
                                            this.CreditCashButtonEnableDisable = true;
                                            this.CustomerCode = customerDetails.FirstOrDefault().CustCode;
                                            this.CustomerType = customerDetails.FirstOrDefault().CustType;
                                            // After a match, the credit pay button is enabled and
                                            // the lookup button disabled, so the same number is
                                            // not looked up twice.
                                            GetCreditCustDetailsBtnEnableDisable = false;
                                            return;
                                        }
                                        else
                                        {
                                            pv.PopupAlertMethod("Info", "Please Enter Valid Mobile Number.", "Return");
                                            return;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // The device reports a connection but the probe did not answer
                                // within five seconds.
                                pv.PopupAlertMethod("Network Error", "Bad internet connectivity", "OK");
                                return;
                            }

                        }
                        else
                        {
                            pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                            ProcessText = string.Empty;
                            return;
                        }
                    }
                    else
                    {
                        pv.PopupAlertMethod("Info", "Please Enter 10 Digit Valid Mobile Number.", "Return");
                        return;
                    }
                }
                else
                {
                    // No exception can escape this async void method, because the catch below
                    // swallows it. A caller that does not await it cannot observe a failure
                    // anyway.
                    pv.PopupAlertMethod("Info", "Mobile Number Field is Empty. Please Enter Mobile Number.", "Return");
                }

            }
            catch (Exception ex)
            {

            }
        }
    }
}
