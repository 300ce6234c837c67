using Newtonsoft.Json;
using Plugin.Connectivity;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
namespace Lordalia.Portable.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Remote data manager. It is assigned from FlexiDBController.DefaultManager only when the
        /// login command runs, and the instance method SODUserConditions reads this field, so that
        /// assignment has to happen first.
        /// </summary>
        FlexiDBController dbManager;
        public string _userName;
        string _locName;
        string _companyName;
        string _companyLogo;
        string _storeName;
        public string _password;
        public bool _rememberMe;
        bool _runSpinner;
        string _processText;
        bool _loginEnabled;
        /// <summary>
        /// UniqueCode, LocCode, PosNo and TenantId are sent as query parameters of the login
        /// request; LocCode, PosNo and TenantId are refilled from the stored tenant record on every
        /// login attempt.
        /// </summary>
        string _uniqueCode;
        string _locCode;
        string _posNo;
        string _tenantId;

        /// <summary>
        /// Bound busy indicator. It is normally set through the LoginEnabled and LoginDisabled
        /// setters, which always give it the opposite of the enabled flag.
        /// </summary>
        public bool RunSpinner
        {
            get
            {
                return _runSpinner;
            }
            set
            {
                _runSpinner = value;
                OnPropertyChanged("RunSpinner");
            }
        }
        /// <summary>
        /// Called by both login-flag setters so the spinner shows while login is disabled and hides
        /// while it is enabled.
        /// </summary>
        public void ShowSpiner(bool show)
        {
            RunSpinner = show;
        }
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }


        public string LocName
        {
            get
            {
                return _locName;
            }
            set
            {
                _locName = value;
                OnPropertyChanged("LocName");
            }
        }
        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                OnPropertyChanged("CompanyName");
            }
        }
        public string CompanyLogo
        {
            get
            {
                return _companyLogo;
            }
            set
            {
                _companyLogo = value;
                OnPropertyChanged("CompanyLogo");
            }
        }
        public string StoreName
        {
            get
            {
                return _storeName;
            }
            set
            {
                _storeName = value;
                OnPropertyChanged("StoreName");
            }
        }

        public string ProcessText
        {
            get
            {
                return _processText;
            }
            set
            {
                _processText = value;
                OnPropertyChanged("ProcessText");
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }
        /// <summary>
        /// LoginEnabled and LoginDisabled share one backing flag. Either setter updates the spinner
        /// and raises change notifications for both names, so bindings on either property stay in
        /// step. Example: LoginEnabled = false makes RunSpinner true and LoginDisabled read true.
        /// </summary>
        public bool LoginEnabled
        {
            get
            {
                return _loginEnabled;
            }
            set
            {
                _loginEnabled = value;
                ShowSpiner(!_loginEnabled);
                OnPropertyChanged("LoginEnabled");
                OnPropertyChanged("LoginDisabled");
            }
        }
        /// <summary>
        /// Inverse view of _loginEnabled; assigning true here has the same effect as LoginEnabled =
        /// false.
        /// </summary>
        public bool LoginDisabled
        {
            get
            {
                return !_loginEnabled;
            }
            set
            {
                _loginEnabled = !value;
                ShowSpiner(!_loginEnabled);
                OnPropertyChanged("LoginEnabled");
                OnPropertyChanged("LoginDisabled");
            }
        }
        /// <summary>
        /// The login flow in this class only resets this collection, replacing it with a new empty
        /// one at the start of each attempt.
        /// </summary>
        public ObservableCollection<SKUDetailsLocal> fullItems;
        public ObservableCollection<SKUDetailsLocal> FullItems
        {
            get
            {
                return fullItems;
            }
            set
            {
                fullItems = value;
                OnPropertyChanged("FullItems");
            }
        }
        private ObservableCollection<CustomerMasterLocal> customerList;
        /// <summary>
        /// A null assignment is ignored: the current collection stays bound and no change
        /// notification is raised.
        /// </summary>
        public ObservableCollection<CustomerMasterLocal> CustomerList
        {
            get
            {
                return customerList;
            }
            set
            {
                if (value != null)
                {
                    customerList = value;
                    OnPropertyChanged("CustomerList");
                }
            }
        }
        private ObservableCollection<PaymentModeLocal> paymentModesList;
        /// <summary>
        /// Same null rule as CustomerList: a null value leaves the current list in place without
        /// notification.
        /// </summary>
        public ObservableCollection<PaymentModeLocal> PaymentModesList
        {
            get
            {
                return paymentModesList;
            }
            set
            {
                if (value != null)
                {
                    paymentModesList = value;
                    OnPropertyChanged("PaymentModesList");
                }
            }
        }
        /// <summary>
        /// LoginCommand is created in the constructor and carries the whole login flow.
        /// </summary>
        public ICommand LoginCommand { set; get; }
        public ICommand LoginUniqueCommand { set; get; }
        public ICommand CustomerCommand { set; get; }
        public string UniqueCode
        {
            get
            {
                return _uniqueCode;
            }
            set
            {
                _uniqueCode = value;
                OnPropertyChanged("UniqueCode");
            }
        }
        public string LocCode
        {
            get
            {
                return _locCode;
            }
            set
            {
                _locCode = value;
                OnPropertyChanged("LocCode");
            }
        }
        public string PosNo
        {
            get
            {
                return _posNo;
            }
            set
            {
                _posNo = value;
                OnPropertyChanged("PosNo");
            }
        }
        public string TenantId
        {
            get
            {
                return _tenantId;
            }
            set
            {
                _tenantId = value;
                OnPropertyChanged("TenantId");
            }
        }
        /// <summary>
        /// Last SKU-date block received from the Values API. It is static so that the static
        /// MastersDownload can also write its dates into the tenant record, and it stays null until
        /// DownloadMasterWithAPI receives a non-empty SKUDate.
        /// </summary>
        public static SKUDateData objSKuDate;
        /// <summary>
        /// Row of the table built by GetPromoCalculationOtherProduct: one purchased quantity paired
        /// with one offered quantity of another product, plus the unit price.
        /// </summary>
        public class PromoCalculationsOtherQty
        {
            public decimal Qty { get; set; }
            public decimal OfferQty { get; set; }
            public decimal ItemPrice { get; set; }
            public decimal PromoPrice { get; set; }

        }


        /// <summary>
        /// Row of the table built by GetPromoCalculation: a purchased quantity, the free units
        /// granted on that row and the running promo price.
        /// </summary>
        public class PromoCalculationsQty
        {
            public decimal Qty { get; set; }
            public decimal FreeQty { get; set; }
            public decimal ItemPrice { get; set; }
            public decimal PromoPrice { get; set; }

        }
        /// <summary>
        /// Builds one row per quantity from purchaseQty up to intSelectedItemCount + bogoQty
        /// inclusive. Each row carries the price of purchaseQty units plus one extra itemPrice for
        /// every free grant so far. A countdown that starts at bogoQty marks the grants: it drops
        /// by one after each row, and on a row where it reads -1 the row gets FreeQty = bogoQty,
        /// the price rises by itemPrice and the countdown restarts. Grants therefore land every
        /// bogoQty + 2 rows.
        /// </summary>
        public List<PromoCalculationsQty> GetPromoCalculation(decimal purchaseQty, decimal itemPrice, decimal bogoQty, int intSelectedItemCount)
        {
            List<PromoCalculationsQty> newPromoCalculationList = new List<PromoCalculationsQty>();
            try
            {
                // Inclusive upper bound of the quantity loop; it is the selected item count
                // widened by the free quantity.
                decimal oddtotal = Convert.ToDecimal(intSelectedItemCount) + bogoQty;
                decimal bogoQtyOld = 0;
                bogoQtyOld = bogoQty;

                decimal PromoPrice = itemPrice * purchaseQty;

                // Example: purchaseQty 2, itemPrice 10, bogoQty 1, intSelectedItemCount 3 gives
                // oddtotal 4. The rows are Qty 2 price 20 free 0, Qty 3 price 20 free 0, and Qty 4
                // price 30 free 1. When purchaseQty exceeds oddtotal the loop never runs and the
                // list comes back empty.
                for (decimal i = purchaseQty; i <= oddtotal; i++)
                {

                    PromoCalculationsQty newPromo = new PromoCalculationsQty();
                    newPromo.Qty = i;
                    newPromo.ItemPrice = itemPrice;
                    newPromo.FreeQty = 0;

                    // The test is against -1, not 0, so one extra row passes before each grant.
                    // The countdown is decremented only after the row has been added.
                    if (bogoQtyOld == (-1))
                    {
                        bogoQtyOld = bogoQty;
                        newPromo.FreeQty += bogoQty;
                        PromoPrice += itemPrice;
                        newPromo.PromoPrice = PromoPrice;
                    }
                    else
                    {
                        newPromo.PromoPrice = PromoPrice;
                    }
                    newPromoCalculationList.Add(newPromo);

                    bogoQtyOld--;
                }

                return newPromoCalculationList;
            }
            catch (Exception ex)
            {
                // Any exception returns the rows built so far instead of propagating.
                return newPromoCalculationList;
            }

        }
        /// <summary>
        /// Produces the cross product of purchased quantities from purchaseQty to oddtotal and
        /// offer quantities from 1 to oddtotal, where oddtotal = intSelectedItemCount + bogoQty is
        /// fixed before the loops. Rows carry Qty, OfferQty and ItemPrice only. A purchaseQty of
        /// exactly 1 returns an empty list. Example: purchaseQty 2, bogoQty 1, count 2 gives
        /// oddtotal 3 and six rows, Qty 2 and 3 each paired with OfferQty 1, 2 and 3.
        /// </summary>
        public List<PromoCalculationsOtherQty> GetPromoCalculationOtherProduct(decimal purchaseQty, decimal itemPrice, decimal bogoQty, int intSelectedItemCount)
        {
            List<PromoCalculationsOtherQty> newPromoCalculationList = new List<PromoCalculationsOtherQty>();
            try
            {
                decimal oddtotal = Convert.ToDecimal(intSelectedItemCount) + bogoQty;

                if (purchaseQty != 1)
                {
                    decimal PromoPrice = itemPrice * purchaseQty;
                    for (decimal i = purchaseQty; i <= oddtotal; i++)
                    {

                        for (decimal a = 1; a <= oddtotal; a++)
                        {
                            PromoCalculationsOtherQty newPromo = new PromoCalculationsOtherQty();
                            newPromo.Qty = i;
                            newPromo.OfferQty = a;
                            newPromo.ItemPrice = itemPrice;
                            newPromoCalculationList.Add(newPromo);

                            // The loop limits do not depend on this decrement, because oddtotal
                            // was computed from bogoQty before the loops.
                            bogoQty--;
                        }
                    }
                }
                return newPromoCalculationList;
            }
            catch (Exception ex)
            {
                return newPromoCalculationList;
            }

        }
        /// <summary>
        /// Returns what is charged for offerCount units of an offer product when every purchaseQty
        /// purchased units make bogoQty offer units free. Each purchased unit bumps a counter; when
        /// the counter reaches purchaseQty, the inner loop takes free units out of offerCount. It
        /// takes either a full bogoQty group or, when fewer remain, all of them. The result is the
        /// offerCount left over times itemPrice.
        /// </summary>
        public decimal CalculateOtherProductPrice(decimal purchasedCount, decimal purchaseQty, decimal bogoQty, decimal offerCount, decimal itemPrice)
        {
            int varPromoQty = 0;
            int varBogoQty = 0;
            decimal PromoPrice = 0;

            try
            {
                for (decimal i = 0; i < purchasedCount; i++)
                {
                    varPromoQty++;

                    // Example: purchasedCount 4, purchaseQty 2, bogoQty 1, offerCount 3, itemPrice
                    // 50. The 2nd and 4th purchased units each free one offer unit, leaving
                    // offerCount 1, so the price is 50.
                    if (varPromoQty == purchaseQty)
                    {
                        for (decimal a = 0; a < offerCount; a++)
                        {
                            varBogoQty++;

                            if (varBogoQty == bogoQty)
                            {
                                offerCount -= bogoQty;
                                // Clearing both counters starts counting the next purchaseQty
                                // group from zero.
                                varPromoQty = 0;
                                varBogoQty = 0;
                                break;
                            }
                            else
                            {
                                // A short last group is given away entirely. Example: with bogoQty
                                // 2 and offerCount 1, the first inner step finds 1 < 2, sets
                                // offerCount to 0, and the final price is 0.
                                if (offerCount < bogoQty)
                                {
                                    offerCount = 0;
                                    varPromoQty = 0;
                                    varBogoQty = 0;
                                    break;
                                }

                            }
                        }
                        PromoPrice = offerCount * itemPrice;

                    }
                }
                // The returned price uses whatever offerCount remains after all groups, replacing
                // the value assigned inside the loop.
                PromoPrice = offerCount * itemPrice;
                return PromoPrice;
            }
            catch (Exception ex)
            {
                // On an exception the last value assigned is returned, which is 0 unless a group
                // had already finished.
                return PromoPrice;
            }

        }
        /// <summary>
        /// Uses the same grouping as CalculateOtherProductPrice, but units that would be free are
        /// charged at (100 - discount) percent of itemPrice instead. Offer units outside any group
        /// are added at full price at the end.
        /// </summary>
        public decimal CalculateOtherProductDiscount(decimal purchasedCount, decimal purchaseQty, decimal bogoQty, decimal discount, decimal offerCount, decimal itemPrice)
        {
            int varPromoQty = 0;
            int varBogoQty = 0;
            decimal PromoPrice = 0;

            try
            {
                for (decimal i = 0; i < purchasedCount; i++)
                {
                    varPromoQty++;

                    if (varPromoQty == purchaseQty)
                    {
                        for (decimal a = 0; a < offerCount; a++)
                        {
                            varBogoQty++;

                            if (varBogoQty == bogoQty)
                            {
                                offerCount -= bogoQty;
                                // Example: purchasedCount 4, purchaseQty 2, bogoQty 1, discount
                                // 50, offerCount 3, itemPrice 40. Each of the two groups adds 1 ×
                                // 40 × 0.5 = 20, and the one remaining unit adds 40 at full price,
                                // for a total of 80.
                                PromoPrice += (bogoQty * itemPrice * ((100 - discount) / 100));
                                varPromoQty = 0;
                                varBogoQty = 0;
                                break;
                            }
                            else
                            {
                                if (offerCount < bogoQty)
                                {
                                    // A short final group charges the discounted rate on every
                                    // remaining unit, then zeroes offerCount so the closing
                                    // full-price addition adds nothing.
                                    PromoPrice += offerCount * itemPrice * ((100 - discount) / 100);
                                    varPromoQty = 0;
                                    varBogoQty = 0;
                                    offerCount = 0;
                                    break;
                                }

                            }
                        }

                    }
                }
                // Full-price charge for offer units not covered by any group; it is zero when a
                // short group used up the rest.
                PromoPrice += offerCount * itemPrice;

                return PromoPrice;
            }
            catch (Exception ex)
            {
                return PromoPrice;
            }

        }
        /// <summary>
        /// Uses the same grouping again, with each grouped unit charged itemPrice minus the flat
        /// value. Example: purchasedCount 4, purchaseQty 2, bogoQty 1, value 15, offerCount 3,
        /// itemPrice 40. The two groups add 25 each and the leftover unit adds 40, giving 90.
        /// </summary>
        public decimal CalculateOtherProductValue(decimal purchasedCount, decimal purchaseQty, decimal bogoQty, decimal value, decimal offerCount, decimal itemPrice)
        {
            int varPromoQty = 0;
            int varBogoQty = 0;
            decimal PromoPrice = 0;

            try
            {
                for (decimal i = 0; i < purchasedCount; i++)
                {
                    varPromoQty++;

                    if (varPromoQty == purchaseQty)
                    {
                        for (decimal a = 0; a < offerCount; a++)
                        {
                            varBogoQty++;

                            if (varBogoQty == bogoQty)
                            {
                                offerCount -= bogoQty;
                                PromoPrice += bogoQty * (itemPrice - value);
                                varPromoQty = 0;
                                varBogoQty = 0;
                                break;
                            }
                            else
                            if (offerCount < bogoQty)
                            {
                                // A short final group charges the reduced amount on every
                                // remaining unit and zeroes offerCount, so nothing is added at
                                // full price afterwards.
                                PromoPrice += offerCount * (itemPrice - value);
                                varPromoQty = 0;
                                varBogoQty = 0;
                                offerCount = 0;
                                break;
                            }
                        }

                    }
                }
                PromoPrice += offerCount * itemPrice;

                return PromoPrice;
            }
            catch (Exception ex)
            {
                return PromoPrice;
            }

        }
        /// <summary>
        /// Drops the subscriptions registered under the shared string subscriber for these message
        /// names, so earlier handlers for them stop running. It then resets the form, applies
        /// tenant branding from the stored tenant record, and builds the login command. An
        /// exception during construction is swallowed, which can leave LoginCommand unassigned.
        /// </summary>
        public LoginViewModel()
        {
            try
            {
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "networkstatus");
                MessagingCenter.Unsubscribe<string, CartItem>("LORDALIA", "UpdateCartItemFromPopupNew");
                MessagingCenter.Unsubscribe<string, CartItem>("LORDALIA", "SendDecimalItem");
                MessagingCenter.Unsubscribe<string, CartItem>("LORDALIA", "SendListNew");
                MessagingCenter.Unsubscribe<string, CartItem>("LORDALIA", "SendListNewRefund");
                MessagingCenter.Unsubscribe<string, CartItem>("LORDALIA", "SendListCMY");
                MessagingCenter.Unsubscribe<string, CartItem>("LORDALIA", "CMCYOSendListNew");
                MessagingCenter.Unsubscribe<string, string>("LORDALIA", "ClearSelectedItemsNew");
                MessagingCenter.Unsubscribe<string, CustomerMasterLocal>("LORDALIA", "CustomerSelectionSales");
                MessagingCenter.Unsubscribe<string, string>("LORDALIA", "ScannedItemFromIOS");
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "CheckQuantity");
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "CheckVoid");
                MessagingCenter.Unsubscribe<string, string>("LORDALIA", "BillCancel");
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "CheckBillCancel");
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "CheckBillReprint ");
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "CheckBillRefund ");
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "CheckCreditReceipt ");
                MessagingCenter.Unsubscribe<string, ObservableCollection<CartItem>>("LORDALIA", "BillResume");
                MessagingCenter.Unsubscribe<string, string>("LORDALIA", "BillCancel");
                MessagingCenter.Unsubscribe<string, SKUMultiPriceLocal>("LORDALIA", "SendPriceData");
                MessagingCenter.Unsubscribe<string, string>("LORDALIA", "SendScantext");
                MessagingCenter.Unsubscribe<string, bool>("LORDALIA", "ScanentryFocus");

                // Both login flags are assigned so the screen starts with login enabled and the
                // spinner hidden.
                ProcessText = "";
                LoginEnabled = true;
                LoginDisabled = false;
                UserName = "";
                Password = "";
                LocCode = "";
                PosNo = "";
                TenantId = "";
                UniqueCode = "";
                // The stored tenant record supplies currency, store name, location and logo; blank
                // fields fall back to fixed defaults and names are upper-cased for display. The
                // command below keeps reading this same object, captured here, for LocCode, PosNo,
                // TenantId, DeviceInfo and ServerDate rather than loading it again.
                TenantAPIURLInfo varTenantUrlInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                App.CurrencyType = string.IsNullOrWhiteSpace(varTenantUrlInfo.Currencysymbol) ? "₹" : varTenantUrlInfo.Currencysymbol;
                App.CurrencyCode = string.IsNullOrWhiteSpace(varTenantUrlInfo.Currencycode) ? "INR" : varTenantUrlInfo.Currencycode;
                CompanyName = string.IsNullOrWhiteSpace(varTenantUrlInfo.StoreName) ? "eRetail" : varTenantUrlInfo.StoreName.ToUpper();
                LocName = string.IsNullOrWhiteSpace(varTenantUrlInfo.LocName) ? "" : varTenantUrlInfo.LocName.ToUpper();
                CompanyLogo = string.IsNullOrWhiteSpace(varTenantUrlInfo.StoreLogo) ? "https://tenantblob.example/skucontainer/plogo.png" : varTenantUrlInfo.StoreLogo;
                // Runs the whole login. It validates input, takes the online or offline path, and
                // on success ends in SODUserConditions. Each refused case shows a popup and
                // re-enables login.
                LoginCommand = new Command(async () =>
                {

                    FullItems = new ObservableCollection<SKUDetailsLocal>();
                    try
                    {
                        // An empty user name or password stops here, before any database or
                        // network work.
                        if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
                        {
                            pv.PopupAlertMethod("Required", "Please Enter User Name and Password", "Return");
                            LoginEnabled = true;
                            return;
                        }
                        LoginEnabled = false;
                        // The local database is initialised and dbManager is assigned before
                        // either branch, because the offline credential check, the POS device
                        // check, GenerateUserInfo and SODUserConditions all depend on them.
                        FlexiLocalDBController.Instance.InitLocalDB();
                        dbManager = FlexiDBController.DefaultManager;
                        // Progress strings sent by the static helpers arrive through this
                        // subscription and are copied into ProcessText.
                        MessagingCenter.Subscribe<string, string>("LORDALIA", "ProcessLabelText", (sender, arg) =>
                        {
                            ProcessText = arg;
                        });
                        LocCode = "";
                        PosNo = "";
                        TenantId = "";
                        // POSNo is converted with ToString, so the stored number is sent as its
                        // decimal text.
                        LocCode = varTenantUrlInfo.LocCode;
                        PosNo = varTenantUrlInfo.POSNo.ToString();
                        TenantId = varTenantUrlInfo.TenantId;
                       
                         ProcessText = "Verifying Internet Available Or not";
                        // Being connected is not enough for the online path: the reachability host
                        // must also answer on port 80 within 5000 ms. If it does not, the user
                        // sees a network error, and the local fallback is not tried.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            ProcessText = "Verifying Mobile Data";
                            if (await CrossConnectivity.Current
                                                  .IsRemoteReachable(Constants.ReachabilityURL,
                                                          port: 80, msTimeout: 5000))
                            {
                                if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
                                {
                                    pv.PopupAlertMethod("Required", "Please Enter User Name and Password", "Return");
                                    LoginEnabled = true;
                                    return;
                                }
                            
                                LoginEnabled = false;
                                ProcessText = "Validating User Credentials";
                                var client = new HttpClient();
                                // User name and password are escaped with Uri.EscapeDataString;
                                // TenantId, LocCode, UniqueCode and PosNo are appended as they
                                // are.
                                var resApi = Constants.ApplicationURL + "/api/Login/Get?zumo-api-version=2.0.0&Tenantid=" + TenantId + "&LocCode=" + LocCode + "&UserName=" + Uri.EscapeDataString(UserName) +
                                                                        "&Password=" + Uri.EscapeDataString(Password) +
                                                                        "&UniqueCode=" + UniqueCode +
                                                                        "&PosNo=" + PosNo;
                                
                                var response = await client.GetAsync(new Uri(resApi));
                                // When the status is not successful, all inner steps are skipped
                                // and the flow reaches the final LoginEnabled = true without a
                                // popup.
                                if (response.IsSuccessStatusCode)
                                {
                                    var content = await response.Content.ReadAsStringAsync();
                                    // The body is a JSON string whose text is itself JSON, so it
                                    // is decoded twice. The LoginRes field inside it is a third
                                    // JSON string, decoded into LoginResponseLocal.
                                    var resultString = JsonConvert.DeserializeObject<string>(content);
                                    var result = JsonConvert.DeserializeObject<LoginRoleResult>(resultString);
                                    if (result.LoginRes != null)
                                    {
                                        var LoginRes = JsonConvert.DeserializeObject<LoginResponseLocal>(result.LoginRes);
                                        if (LoginRes == null)
                                        {
                                            AuditController.AuditLog("Login", "Invalid credentials with " + UserName + " and Device Info " + PosNo, dbManager);
                                            pv.PopupAlertMethod("Invalid", "Invalid Credentials", "Return");
                                            LoginEnabled = true;
                                            return;
                                        }
                                        // A null UserId is treated as rejected credentials and is
                                        // handled in the else branch.
                                        if (LoginRes.UserId != null)
                                        {
                                            AuditController.AuditLog("Master Download", "Downloading masters for device " + PosNo, dbManager, LoginRes.UserId, LoginRes.POSNo, LoginRes.LocCode, UserName);
                                            ProcessText = "Downloading masters";
                                            // An empty ServerDate takes the full path: server
                                            // bills, masters and the Values API. The catch blocks
                                            // of GenerateUserInfo, MastersDownload and
                                            // SKuItemsRead clear this date, so any of those
                                            // failures forces the full path on the next online
                                            // login. When a date is stored, masters are refreshed
                                            // only if it is not today, and then only the audit log
                                            // is synced.
                                            var strDate = varTenantUrlInfo.ServerDate;
                                            var masterStatus = true;
                                            // POS settings are refreshed from the server before
                                            // either download path runs.
                                            await UpdatePOSInfo(LocCode, PosNo, dbManager);
                                            if (string.IsNullOrWhiteSpace(strDate))
                                            {
                                                await DownloadBills(LocCode, PosNo);

                                                masterStatus = await MastersDownload(LoginRes.LocCode, LoginRes.POSNo, LoginRes.UserId, dbManager);
                                                // "l" sends the stored ServerDate as the last-update
                                                // date; on this path that date is empty, so the
                                                // request matches a full "d" download.
                                                await DownloadMasterWithAPI(LocCode, "l");
                                            }
                                            else
                                            {
                                                // Only the calendar day matters, because both dates
                                                // are compared as short-date text. Example: a stored
                                                // date of yesterday at 23:00 against now at 08:00
                                                // today differs, so masters download again. A
                                                // ServerDate that Convert.ToDateTime cannot parse
                                                // throws into the command's catch.
                                                DateTime tranDate = Convert.ToDateTime(varTenantUrlInfo.ServerDate);
                                                var dateTimeNow = DateTime.Now;
                                                if (tranDate.Date.ToShortDateString() != dateTimeNow.Date.ToShortDateString())
                                                {
                                                    masterStatus = await MastersDownload(LoginRes.LocCode, LoginRes.POSNo, LoginRes.UserId, dbManager);

                                                }
                                                await AuditSync();

                                            }
                                            // A device with no transaction-POS row for this
                                            // location and device is refused, even after the
                                            // server accepted the credentials.
                                            var transctionexist = await FlexiLocalDBController.Instance.GetSingleDataTransactionPOSDeviceExist(LocCode, varTenantUrlInfo.DeviceInfo);
                                            if (!transctionexist)
                                            {
                                                pv.PopupAlertMethod("Invalid", "POS unregistered,Please contact administrator", "Return");
                                                ProcessText = "";
                                                LoginEnabled = true;
                                                return;
                                            }
                                            // masterStatus keeps its initial true when no master
                                            // download ran on this attempt.
                                            if (masterStatus)
                                            {
                                                ProcessText = "Completed Dowloading masters";

                                                AuditController.AuditLog("User Info", "Read User info for device " + PosNo, dbManager, LoginRes.UserId, LoginRes.POSNo, LoginRes.LocCode, UserName);
                                                ProcessText = "Reading User Information";
                                                // GenerateUserInfo sets
                                                // FlexiLocalDBController.UserInfo; both the null
                                                // check below and SODUserConditions read it.
                                                var status = await GenerateUserInfo(LocCode, UserName, Password, PosNo, dbManager);
                                                if (status)
                                                {
                                                    ProcessText = "Completed Reading User Information";
                                                    if (FlexiLocalDBController.UserInfo != null)
                                                    {

                                                        AuditController.AuditLog("Login", "SKU items reading for device " + PosNo, dbManager);
                                                        ProcessText = "Reading SKU's Information";
                                                        // SKuItemsRead must succeed before
                                                        // SODUserConditions, which opens either the
                                                        // start-of-day popup or the sales tab.
                                                        if (await SKuItemsRead(dbManager))
                                                        {

                                                           await SODUserConditions();


                                                        }
                                                        else
                                                        {
                                                            ProcessText = string.Empty;
                                                            pv.PopupAlertMethod("Invalid Data", "Unable to read complete data for this pos", "Return");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        AuditController.AuditLog("Login", "Unable to read user info for device " + PosNo + " with User Name " + UserName, dbManager);
                                                        ProcessText = string.Empty;
                                                        pv.PopupAlertMethod("Invalid", "Please contact support team", "Return");
                                                    }
                                                }
                                                else
                                                {
                                                    ProcessText = "";
                                                    pv.PopupAlertMethod("Invalid Data", "Unable to read user info for this device with "+ UserName, "Return");
                                                }
                                            }
                                            else
                                            {
                                                ProcessText = "";
                                                pv.PopupAlertMethod("Invalid", "Unable to read user masters for this device with " + UserName, "Return");
                                            }
                                        }
                                        else
                                        {
                                            AuditController.AuditLog("Failed", "Login Failed for device " + PosNo + " with User Name " + UserName, dbManager);
                                            ProcessText = string.Empty;
                                            pv.PopupAlertMethod("Invalid", "Invalid Credentials", "Return");
                                            LoginEnabled = true;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        AuditController.AuditLog("Failed", "Login Failed for device " + PosNo + " with User Name " + UserName, dbManager);
                                        ProcessText = string.Empty;
                                        pv.PopupAlertMethod("Invalid", "Invalid Credentials", "Return");
                                        LoginEnabled = true;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                ProcessText = string.Empty;
                                AuditController.AuditLog("Failed", "Network Error,Mobile Data Error for device " + PosNo + " with User Name " + UserName, dbManager);
                                pv.PopupAlertMethod("Network Error", "Mobile Data Error", "Return");
                            }
                        }
                        else
                        {
                            // Offline path: credentials are checked only against the local user
                            // table, so the user must already be stored there from an earlier
                            // online sync.
                            ObservableCollection<Lordalia.Portable.SqliteModel.Users> users = await dbManager.UsersLogin(LocCode, UserName, Password);
                            if (users.Count() == 0)
                            {
                                ProcessText = "";

                                AuditController.AuditLog("Login", "Invalid Credentials with username " + UserName, null);
                                pv.PopupAlertMethod("Invalid", "Invalid Credentials", "Return");
                                LoginEnabled = true;
                                return;
                            }

                            var userId = users.FirstOrDefault().UserId;
                            // The same POS registration check as the online path, run against
                            // local data.
                            var transctionExist = await FlexiLocalDBController.Instance.GetSingleDataTransactionPOSDeviceExist(LocCode, varTenantUrlInfo.DeviceInfo);
                            if (!transctionExist)
                            {
                                pv.PopupAlertMethod("Invalid", "POS unregistered,Please contact administrator", "Return");
                                ProcessText = "";
                                LoginEnabled = true;
                                return;
                            }
                            ProcessText = "Reading User Information";
                            // When not connected, GenerateUserInfo skips its server refresh and
                            // works from local tables only.
                            var status = await GenerateUserInfo(LocCode, UserName, Password, PosNo, dbManager);
                            if (status)
                            {
                                ProcessText = "Completed Reading User Information";
                                if (FlexiLocalDBController.UserInfo != null)
                                {

                                    AuditController.AuditLog("Login", "SKU items reading for device " + PosNo, dbManager);
                                    ProcessText = "Reading SKU's Information";
                                    if (await SKuItemsRead(dbManager))
                                    {
                                        ProcessText = "Completed reading SKU's Information";
                                        // The no-internet notice is shown only after local data
                                        // has loaded; navigation then continues as in the online
                                        // path.
                                        AuditController.AuditLog("Login", "No internet connection for device " + PosNo, dbManager);
                                        pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                                        ProcessText = string.Empty;
                                        await SODUserConditions();
                                    }
                                    else
                                    {
                                        ProcessText = "";
                                        pv.PopupAlertMethod("Invalid Data", "Unable to read complete data for this pos", "Return");
                                        AuditController.AuditLog("Invalid Data", "Unable to read complete data for this pos", null);
                                    }
                                }
                                else
                                {
                                    ProcessText = string.Empty;
                                    AuditController.AuditLog("Login", "Invalid credentials with " + UserName + " and Device Info " + PosNo, dbManager);
                                    pv.PopupAlertMethod("Invalid", "Please contact support team", "Return");
                                }
                            }

                        }
                        // Reached after every path that does not return early, including
                        // successful navigation, so the button is usable again when the user comes
                        // back to this screen.
                        LoginEnabled = true;

                    }
                    catch (Exception ex)
                    {
                        // An exception anywhere in the flow only clears the progress text and
                        // re-enables login; no popup is shown and nothing is logged.
                        ProcessText = string.Empty;
                        LoginEnabled = true;
                    }
                });
            }
            catch(Exception ex)
            {

            }
          
        }
        /// <summary>
        /// Only the type "transactionpos" sends a request; any other value returns at once. The
        /// reply is decoded twice, the body into a string and that string into APIResult.
        /// </summary>
        public static async Task DownloadMasterWithAPINew(string LocCode, string strType)
        {
            var client = new HttpClient();
            string resApi = string.Empty;
            if (strType == "transactionpos")
            {
                resApi = Constants.ApplicationURL + "/api/SKUData/get?zumo-api-version=2.0.0&LocCode=" + LocCode + "&Type=" + strType + "&Updatedate=" + string.Empty + "&UserId=" + string.Empty + "&PosNo=" + string.Empty;
                var response = await client.GetAsync(new Uri(resApi));
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var resultString = JsonConvert.DeserializeObject<string>(content);
                    var resSKU = JsonConvert.DeserializeObject<APIResult>(resultString);
                    if (resSKU.TransactionPOS != "")
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Loads the local transaction-POS counter and publishes it as TransactionPOS, then reports
        /// its BillNo to the login endpoint. It then fetches the server's POS settings and copies
        /// them onto the local counter before saving it and publishing it again. Counter fields not
        /// copied here, such as BillNo, keep their local values. Any exception is swallowed,
        /// leaving whatever TransactionPOS was last assigned.
        /// </summary>
        public static async Task UpdatePOSInfo(string LocCode, string strPosNo, FlexiDBController dbManager)
        {
            try
            {
                var client = new HttpClient();
                var varTransactionPosCounter = await FlexiLocalDBController.Instance.GetSingleDataTransactionPOSCounterAsync(LocCode, strPosNo);
                FlexiLocalDBController.TransactionPOS = varTransactionPosCounter;
                string resApi = string.Empty;
                resApi = Constants.ApplicationURL + "/api/login/get?zumo-api-version=2.0.0&strLocCode=" + LocCode + "&strPosNo=" + strPosNo + "&billNo=" + varTransactionPosCounter.BillNo + "&strUserId=0";
                // Only the request is made here; its response is not read.
                var result = await client.GetAsync(new Uri(resApi));
                resApi = Constants.ApplicationURL + "/api/SKUData/get?zumo-api-version=2.0.0&LocCode=" + LocCode + "&Type=transactionpos&Updatedate=" + string.Empty + "&UserId=" + string.Empty + "&PosNo=" + strPosNo;
                var response = await client.GetAsync(new Uri(resApi));
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var resultString = JsonConvert.DeserializeObject<string>(content);
                    // This reply is decoded three times: the body into a string, that string into
                    // another string, and that into APIResult.
                    var resSKU = JsonConvert.DeserializeObject<APIResult>(JsonConvert.DeserializeObject<string>(resultString));
                    if (resSKU.TransactionPOS != "")
                    {
                        var varTransactionPosCounterCollection = JsonConvert.DeserializeObject<List<TransactionPOSCounter>>(resSKU.TransactionPOS);
                        if (varTransactionPosCounterCollection.Any())
                        {
                            // LocCode is matched exactly as given, and PosNo after converting
                            // strPosNo to an integer, so a non-numeric strPosNo throws into the
                            // catch.
                            var varTransactionPosData = varTransactionPosCounterCollection.Where(a => (a.LocCode == LocCode & a.PosNo == Convert.ToInt32(strPosNo))).FirstOrDefault();
                            if (varTransactionPosCounter != null)
                            {
                                varTransactionPosCounter.PosName = varTransactionPosData.PosName;
                                varTransactionPosCounter.BillTemplate = varTransactionPosData.BillTemplate;
                                varTransactionPosCounter.BillPrefix = varTransactionPosData.BillPrefix;
                                varTransactionPosCounter.PaymentMode = varTransactionPosData.PaymentMode;
                                varTransactionPosCounter.POSSINo = varTransactionPosData.POSSINo;
                                varTransactionPosCounter.ShiftNo = varTransactionPosData.ShiftNo;
                                varTransactionPosCounter.EmailEnable = varTransactionPosData.EmailEnable;
                                varTransactionPosCounter.SMSEnable = varTransactionPosData.SMSEnable;
                                varTransactionPosCounter.PrintBillEnable = varTransactionPosData.PrintBillEnable;
                                varTransactionPosCounter.PrintConfirmationEnabled = varTransactionPosData.PrintConfirmationEnabled;
                                varTransactionPosCounter.PrintReason = varTransactionPosData.PrintReason;
                                varTransactionPosCounter.LoginOnEveryTransaction = varTransactionPosData.LoginOnEveryTransaction;
                                varTransactionPosCounter.AllowNegativeBilling = varTransactionPosData.AllowNegativeBilling;
                                varTransactionPosCounter.AskReason = varTransactionPosData.AskReason;
                                varTransactionPosCounter.Denomination = varTransactionPosData.Denomination;
                                varTransactionPosCounter.SalesDisplay = varTransactionPosData.SalesDisplay;
                                varTransactionPosCounter.PrintCopies = varTransactionPosData.PrintCopies;
                                varTransactionPosCounter.PosWorkHours = varTransactionPosData.PosWorkHours;
                                varTransactionPosCounter.CustomerEnable = varTransactionPosData.CustomerEnable;
                                varTransactionPosCounter.TemplateName = varTransactionPosData.TemplateName;
                                varTransactionPosCounter.KOTPrint = varTransactionPosData.KOTPrint;
                                varTransactionPosCounter.KOTPrintCopies = varTransactionPosData.KOTPrintCopies;
                                varTransactionPosCounter.directTender = varTransactionPosData.directTender;
                                varTransactionPosCounter.directTenderWithChange = varTransactionPosData.directTenderWithChange;
                                varTransactionPosCounter.barcodeWeign = varTransactionPosData.barcodeWeign;
                                varTransactionPosCounter.barcodeWeighnLength = varTransactionPosData.barcodeWeighnLength;
                                varTransactionPosCounter.DeviceUniqueId = varTransactionPosData.DeviceUniqueId;
                                varTransactionPosCounter.CheckIsDigit=varTransactionPosData.CheckIsDigit;
                                varTransactionPosCounter.AvoidDigitLength=varTransactionPosData.AvoidDigitLength;
                                // The merged counter is written to the audit log in full as JSON
                                // before it is saved.
                                AuditController.AuditLog("Transaction POS", "read and Update transaction pos " + JsonConvert.SerializeObject(varTransactionPosCounter), null);
                                await FlexiLocalDBController.Instance.TransactionPOSCounterSaveTaskAsync(varTransactionPosCounter);
                                FlexiLocalDBController.TransactionPOS = varTransactionPosCounter;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
           
        }
        /// <summary>
        /// Fetches every master section for a location from the Values API in one response and
        /// upserts each non-empty section into the local database. It then stores the SKU-date
        /// block and syncs audits. strType "d" sends an empty last-update date; any other value
        /// sends the stored ServerDate for an incremental download. Exceptions are logged and
        /// swallowed, so a failure part-way through leaves the sections already saved in place.
        /// </summary>
        public static async Task DownloadMasterWithAPI(string LocCode, string strType)
        {
            try
            {
                var varTenantUrlInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                var client = new HttpClient();
                string resApi = string.Empty;
                if(strType=="d")
                {
                    resApi = Constants.ApplicationURL + "/api/Values/get?zumo-api-version=2.0.0&strLocCode=" + LocCode + "&strLastUpdateDate=" + string.Empty + "&strSKUCOde=" + string.Empty;
                }
                else
                {
                    resApi = Constants.ApplicationURL + "/api/Values/get?zumo-api-version=2.0.0&strLocCode=" + LocCode + "&strLastUpdateDate=" + varTenantUrlInfo.ServerDate + "&strSKUCOde=" + string.Empty;
                }
                MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Data from API");
                var response = await client.GetAsync(new Uri(resApi));
                // A failed status skips all imports but still reaches the completion message and
                // the audit sync at the end.
                if (response.IsSuccessStatusCode)
                {
                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Data from API Completed");
                    var content = await response.Content.ReadAsStringAsync();
                    var resultString = JsonConvert.DeserializeObject<string>(content);
                    var resSKU = JsonConvert.DeserializeObject<SKUResult>(resultString);
                    #region SKU Start Here...
                    // Each section is itself a JSON string inside the result and is decoded into a
                    // list; an empty list skips that section's save.
                    if (resSKU.SKUData != null)
                    {
                        var skuLocalList = JsonConvert.DeserializeObject<List<SKUDetailsLocal>>(resSKU.SKUData);

                        if (skuLocalList.Count > 0)
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Total SKU's from online " + skuLocalList.Count);
                            AuditController.AuditLog("Login", "Total SKU's downloaded from api " + skuLocalList.Count, null);

                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing " + skuLocalList.Count + " sku's into POS");
                            await FlexiLocalDBController.Instance.UpdateSKUItemCartListUpdateAsync(skuLocalList);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing " + skuLocalList.Count + " sku's into POS Completed");
                            // For market type "f", compared without regard to case, each distinct
                            // pair of kitchen section code and name among the downloaded SKUs is
                            // inserted as a kitchen printer. Anonymous types compare by value, so
                            // Distinct drops repeated pairs. Example: SKUs in sections (K1,
                            // Grill), (K1, Grill) and (K2, Bar) insert two rows.
                            if (varTenantUrlInfo.MarketType.ToLower() == "f".ToLower())
                            {
                                var miniMenuCateogory = skuLocalList.Select(m => new
                                {
                                    KitSectionCode = m.KitSectionCode,
                                    KitSectionName = m.KitSectionName
                                }).Distinct().ToList();
                                if (miniMenuCateogory.Any())
                                {
                                    foreach (var varMiniMenuCateogory in miniMenuCateogory)
                                    {
                                        FlexiLocalDBController.Instance.InsertKitchenPrinterLocal(varMiniMenuCateogory.KitSectionCode, varMiniMenuCateogory.KitSectionName);

                                    }
                                }
                            }

                        }
                    }
                    #endregion SKU End Here...
                    #region UserData Start Here...
                    if (!string.IsNullOrWhiteSpace(resSKU.UserModule))
                    {
                        var varUserAccessCollection = JsonConvert.DeserializeObject<List<UserAccessLocal>>(resSKU.UserModule);
                        if (varUserAccessCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Users into POS");
                            await FlexiLocalDBController.Instance.UpdateUserAccessLocalListUpdateAsync(varUserAccessCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Users into POS Completed");
                        }
                    }
                    #endregion UserData End Here...
                    #region StoreData Start Here...
                    if (!string.IsNullOrWhiteSpace(resSKU.StoreData))
                    {
                        var varStoreDataCollection = JsonConvert.DeserializeObject<List<StoreDataLocal>>(resSKU.StoreData);
                        if (varStoreDataCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Store Data into POS");
                            await FlexiLocalDBController.Instance.UpdateStoreDataLocalListUpdateAsync(varStoreDataCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Store Data into POS Completed");
                        }
                    }
                    #endregion Store End Here...
                    #region PaymentModes Here...
                    // Payment masters are tested only for null, while the other sections are
                    // tested with IsNullOrWhiteSpace.
                    if (resSKU.PaymentMasters != null)
                    {
                        var varPaymentMasterCollection = JsonConvert.DeserializeObject<List<PaymentModeLocal>>(resSKU.PaymentMasters);
                        if (varPaymentMasterCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Payment model into POS");
                            await FlexiLocalDBController.Instance.UpdatePaymentModeLocalListUpdateAsync(varPaymentMasterCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Payment model into POS Completed");
                        }
                    }
                    #endregion PaymentModes Here...
                    #region PromoData Start Here...

                    if (!string.IsNullOrWhiteSpace(resSKU.Promos))
                    {
                        var varPromosLocalCollection = JsonConvert.DeserializeObject<List<PromosLocal>>(resSKU.Promos);
                        if (varPromosLocalCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Promos into POS");
                            await FlexiLocalDBController.Instance.UpdatePromosLocalListUpdateAsync(varPromosLocalCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Promos into POS Completed");
                        }
                    }
                    #endregion PromoData End Here...

                    #region InvoicePrinters Start Here...   
                    if (!string.IsNullOrWhiteSpace(resSKU.InvoicePrinters))
                    {
                        var varInvoicePrintDataCollection = JsonConvert.DeserializeObject<List<InvoicePrintDataLocal>>(resSKU.InvoicePrinters);
                        if (varInvoicePrintDataCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Printer Formats into POS");
                            await FlexiLocalDBController.Instance.UpdateInvoicePrintDataLocalAsync(varInvoicePrintDataCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Printer Formats into POS Completed");
                        }
                    }
                    #endregion InvoicePrinters End Here...
                    #region CustomerMasters Start Here...   
                    if (!string.IsNullOrWhiteSpace(resSKU.CustomerMasters))
                    {
                        var varCustomerMasterLocalCollection = JsonConvert.DeserializeObject<List<CustomerMasterLocal>>(resSKU.CustomerMasters);
                        if (varCustomerMasterLocalCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Customers into POS");
                            await FlexiLocalDBController.Instance.UpdateCustomerListUpdateAsync(varCustomerMasterLocalCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Customers into POS Completed");
                        }
                    }
                    #endregion CustomerMasters End Here...
                    #region SKUMultiPrice Start Here...   
                    if (!string.IsNullOrWhiteSpace(resSKU.SKUMultiPrice))
                    {
                        var varSKUMultiPriceLocalCollection = JsonConvert.DeserializeObject<List<SKUMultiPriceLocal>>(resSKU.SKUMultiPrice);
                        if (varSKUMultiPriceLocalCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing SKU prices into POS");
                            await FlexiLocalDBController.Instance.UpdateSKUMultiPriceLocalUpdateAsync(varSKUMultiPriceLocalCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing SKU prices into POS Completed");
                        }
                    }
                    #endregion SKUMultiPrice End Here...
                    #region SKUBatch Here...
                    if (!string.IsNullOrWhiteSpace(resSKU.SKUBatch))
                    {
                        var varSKUBatchLocalCollection = JsonConvert.DeserializeObject<List<SKU_batchLocal>>(resSKU.SKUBatch);
                        if (varSKUBatchLocalCollection.Any())
                        {
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing SKU Batches into POS");
                            await FlexiLocalDBController.Instance.UpdateSKUBatchUpdateAsync(varSKUBatchLocalCollection);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing SKU Batches into POS Completed");
                        }
                    }
                    #endregion SKUBatch Here...
                   
                    #region "Fand B"
                    // Tenants with market type "f" make a second Values request that also carries
                    // strMarketType; only its menu tables are used.
                    if (varTenantUrlInfo.MarketType.ToLower() == "f".ToLower())
                    {
                        string mmenuApi =  Constants.ApplicationURL + "/api/Values/get?zumo-api-version=2.0.0&strLocCode=" + LocCode + "&strLastUpdateDate=" + varTenantUrlInfo.ServerDate + "&strSKUCOde=" + string.Empty + "&strMarketType=" + string.Empty;
                        var responseMenu = await client.GetAsync(new Uri(mmenuApi));
                        if (responseMenu.IsSuccessStatusCode)
                        {
                            var contentMenu = await responseMenu.Content.ReadAsStringAsync();
                            var resultStringMenu = JsonConvert.DeserializeObject<string>(contentMenu);
                            var resFanbB = JsonConvert.DeserializeObject<SKUFANDBData>(resultStringMenu);
                            // All five menu tables are imported only when MenuRawLinkMasters is
                            // present; each of the others is then decoded whatever its own field
                            // holds.
                            if (resFanbB.MenuRawLinkMasters != null)
                            {
                                var varMenuRawCyoGroupsCollection = JsonConvert.DeserializeObject<List<MenuRawCyoGroupsLocal>>(resFanbB.MenuRawCyoGroups);
                                if (varMenuRawCyoGroupsCollection.Any())
                                {
                                    await FlexiLocalDBController.Instance.UpdateMenuRawCyoGroupsLocal(varMenuRawCyoGroupsCollection);

                                }
                                var varMenuRawCyoLevelsCollection = JsonConvert.DeserializeObject<List<MenuRawCyoLevelsLocal>>(resFanbB.MenuRawCyoLevels);
                                if (varMenuRawCyoLevelsCollection.Any())
                                {
                                    await FlexiLocalDBController.Instance.UpdateMenuRawCyoLevelsLocal(varMenuRawCyoLevelsCollection);
                                }
                                //Combi data read
                                var varMenuRawLinkMasterCollection = JsonConvert.DeserializeObject<List<MenuRawLinkMasterLocal>>(resFanbB.MenuRawLinkMasters);
                                if (varMenuRawLinkMasterCollection.Any())
                                {
                                    await FlexiLocalDBController.Instance.UpdateMenuRawLinkMasterLocal(varMenuRawLinkMasterCollection);

                                }
                                var varMenuRawTakeAwayCollection = JsonConvert.DeserializeObject<List<MenuRawTakeAwayLocal>>(resFanbB.MenuRawTakeAways);
                                if (varMenuRawTakeAwayCollection.Any())
                                {
                                    await FlexiLocalDBController.Instance.UpdateMenuRawTakeAwayLocal(varMenuRawTakeAwayCollection);
                                }
                                var varMenuRawCyoMasterCollection = JsonConvert.DeserializeObject<List<MenuRawCyoMasterLocal>>(resFanbB.MenuRawCyoMasters);
                                if (varMenuRawCyoMasterCollection.Any())
                                {
                                    await FlexiLocalDBController.Instance.UpdateMenuRawCyoMasterLocal(varMenuRawCyoMasterCollection);
                                }
                            }
                        }
                    }
                    #endregion "Fand B End"

                    if (!string.IsNullOrWhiteSpace(resSKU.SKUDate))
                    {

                        // Stored in the static field so MastersDownload can apply it too. The
                        // tenant record receives the new LastUpdatedSKUDate, ServerDate and
                        // skucode. That ServerDate becomes the last-update date of the next
                        // incremental request and the date the login command compares with today.
                        objSKuDate = JsonConvert.DeserializeObject<SKUDateData>(resSKU.SKUDate);

                        if (objSKuDate != null)
                        {
                            varTenantUrlInfo.LastUpdatedSKUDate = objSKuDate.LastUpdatedSKUDate;
                            varTenantUrlInfo.ServerDate = objSKuDate.ServerDate;
                            varTenantUrlInfo.skucode = objSKuDate.skucode;
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Updating  Tenant information into POS");
                            FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(varTenantUrlInfo);
                            MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Updating  Tenant information into POS Completed");
                        }
                    }
                }
                MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Data from API Completed");
                // Audit rows written during this import are uploaded at the end.
                await AuditSync();
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Login Master Download", "Exception at master download from api due to " + ex.Message, null);
            }
        }
        /// <summary>
        /// Uploads all local audit rows as one payload. They are deleted locally only when the
        /// server answers with the JSON string "1"; any other answer keeps them for the next sync.
        /// The audit list is serialized into AuditData and the wrapper is serialized again, so the
        /// list travels as a JSON string inside JSON.
        /// </summary>
        public static async Task AuditSync()
        {
            AuditController.AuditLog("Login Audit Sync", "Audit Sync", null);
            AuditSave audit = new AuditSave();
            List<AuditMobile> varAuditMobileList = FlexiLocalDBController.Instance.GetAuditData();
            audit.AuditData = JsonConvert.SerializeObject(varAuditMobileList).ToString();


            var content = new StringContent(JsonConvert.SerializeObject(audit), Encoding.UTF8, "application/json");

            var resApi = Constants.ApplicationURL + "/api/TransactionSave/AuditPost/?ZUMO-API-VERSION=2.0.0";

            HttpClient client = new HttpClient();
            try
            {
                var response = await client.PostAsync(new Uri(resApi), content);
                // The response body is decoded as a JSON string and compared with "1" after
                // lower-casing.
                var resultResonpse = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result).ToString();
                var status = resultResonpse.ToLower() == "1" ? true : false;

                if (status)
                {
                    await FlexiLocalDBController.Instance.DeleteAudit();
                }

            }
            catch (Exception ex)
            {
                // DeleteAudit is not reached on failure, so the existing rows stay for a later
                // sync and the error is logged as a new entry.
                AuditController.AuditLog("Login Audit Sync exception", "Login Audit Sync exception due to " + ex.Message, null);
            }

        }
        public async Task SendWhatsappTwill()
        {

        }


        /// <summary>
        /// Popup helper used by the login command for its alerts; the static methods create their
        /// own instances instead.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();

        public static void DisplayAlertMessage(string strMessage)
        {
            Popup_ViewModel pv = new Popup_ViewModel();
            pv.PopupAlertMethod("Info", strMessage, "Return");
        }
        /// <summary>
        /// Builds the signed-in user's session record from local tables and stores it in
        /// FlexiLocalDBController.UserInfo and tenantInfo. When connected, it first refreshes the
        /// tenant and user tables from the server. The local reads for user, tenant, POS counters,
        /// store and store address must all return rows; the first empty one shows its own alert
        /// and returns false. The dbManager argument is replaced with the default manager on entry.
        /// </summary>
        public static async Task<bool> GenerateUserInfo(string strLocCode, string strUserName, string strPassword, string strPos, FlexiDBController dbManager)
        {
            dbManager = FlexiDBController.DefaultManager;
            bool status = true;
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Company Details into POS");
                    await dbManager.TenantInfoTaskSyncAsync();

                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Company Details into POS");
                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Users into POS");
                    await dbManager.UsersAsync(strLocCode);
                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Users into POS");
                }
                ObservableCollection<Users> varUserData = await dbManager.UsersLogin(strLocCode, strUserName, strPassword);
                if (!varUserData.Any())
                {
                    DisplayAlertMessage("User not available");
                    return false;
                }
                ObservableCollection<TenantInfo> varTenantData = await dbManager.GetTenantInfoAsync();
                if (!varTenantData.Any())
                {
                    DisplayAlertMessage("Tenant data not avaible");
                    return false;
                }
                MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Reading POS Settings");
                var varTransactionPosCounter = await FlexiLocalDBController.Instance.GetTransactionPOSCounterAsync(strLocCode, strPos);
                MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Reading POS Settings Completed");
                if (!varTransactionPosCounter.Any())
                {
                    DisplayAlertMessage("POS data not avaible");
                    return false;
                }
                // A non-blank company logo from the tenant table overwrites the stored logo, which
                // the constructor reads for branding the next time the login screen is built.
                if (!string.IsNullOrWhiteSpace(varTenantData.FirstOrDefault().CompanyLogo))
                {
                    var varTenantUrlInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    varTenantUrlInfo.StoreLogo = varTenantData.FirstOrDefault().CompanyLogo;
                    FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(varTenantUrlInfo);
                }
                MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Store details into POS");
                var varStoreMaster = await dbManager.GetStoreMasterAsync(strLocCode);
                if (!varStoreMaster.Any())
                {
                    DisplayAlertMessage("Store data not avaible");
                    return false;
                }
                var varStoreAddress = await dbManager.GetStoreAddressAsync(strLocCode);
                if (!varStoreAddress.Any())
                {
                    DisplayAlertMessage("Store Address not avaible");
                    return false;
                }

                // Joins user, POS counter, tenant, store and address rows on trimmed, lower-cased
                // LocCode and TenantId, turning null text fields into empty strings. It then keeps
                // the first row whose POS number, user name, password and location match the
                // inputs. User name and password are compared ignoring case and outer spaces on
                // both sides, POS number trims only the input, and location ignores case only.
                // Example: an input user name of " Admin " matches a stored "admin".
                LoginResponseLocal LoginRes = (from UserData in varUserData
                                               join Transact in varTransactionPosCounter
                                               on UserData.LocCode.ToLower().Trim() equals Transact.LocCode.ToLower().Trim()
                                               join TenantData in varTenantData
                                               on UserData.TenantId.ToLower().Trim() equals TenantData.TenantId.ToLower().Trim()
                                               join StoreData in varStoreMaster
                                               on UserData.LocCode.ToLower().Trim() equals StoreData.LocCode.ToLower().Trim()
                                               join storeadd in varStoreAddress
                                               on StoreData.LocCode.ToLower().Trim() equals storeadd.LocCode.ToLower().Trim()
                                               select new LoginResponseLocal
                                               {
                                                   TenantID = Transact.TenantID,
                                                   LocCode = Transact.LocCode,
                                                   POSNo = Transact.PosNo.ToString(),
                                                   PosName = Transact.PosName,
                                                   BillTemplate = Transact.BillTemplate == null ? "" : Transact.BillTemplate,
                                                   BillPrefix = Transact.BillPrefix == null ? "" : Transact.BillPrefix,
                                                   ReceiptNo = Transact.ReceiptNo == null ? "" : Transact.ReceiptNo,
                                                   BillNo = Transact.BillNo == null ? "" : Transact.BillNo,
                                                   PaymentMode = Transact.PaymentMode == null ? "" : Transact.PaymentMode,
                                                   POSSINo = Transact.POSSINo == null ? "" : Transact.POSSINo,
                                                   ShiftNo = Transact.ShiftNo == null ? "" : Transact.ShiftNo,
                                                   EmailEnable = Transact.EmailEnable == null ? "" : Transact.EmailEnable,
                                                   SMSEnable = Transact.SMSEnable == null ? "" : Transact.SMSEnable,
                                                   PrintBillEnable = Transact.PrintBillEnable == null ? "" : Transact.PrintBillEnable,
                                                   PrintReason = Transact.PrintReason == null ? "" : Transact.PrintReason,
                                                   LoginOnEveryTransaction = Transact.LoginOnEveryTransaction == null ? "" : Transact.LoginOnEveryTransaction,
                                                   AllowNegativeBilling = Transact.AllowNegativeBilling == null ? "" : Transact.AllowNegativeBilling,
                                                   AskReason = Transact.AskReason == null ? "" : Transact.AskReason,
                                                   UserId = UserData.UserId.ToString(),
                                                   DisplayName = UserData.DisplayName == null ? "" : UserData.DisplayName,
                                                   UserName = UserData.UserName == null ? "" : UserData.UserName,
                                                   PassWord = UserData.PassWord == null ? "" : UserData.PassWord,
                                                   LevelNo = UserData.LevelNo,
                                                   MaxPercent = UserData.MaxPercent,
                                                   Designation = UserData.Designation == null ? "" : UserData.Designation,
                                                   EnableVipCode = UserData.EnableVipCode == null ? false : UserData.EnableVipCode,
                                                   UniqueCode = UserData.UniqueCode == null ? "" : UserData.UniqueCode,
                                                   RoleId = UserData.RoleId,
                                                   EmailId = UserData.EmailId == null ? "" : UserData.EmailId,
                                                   ProfileUrl = UserData.ProfileUrl == null ? "" : UserData.ProfileUrl,
                                                   DeviceInfo = Transact.PosNo.ToString(),
                                                   Address1 = string.IsNullOrWhiteSpace(storeadd.Address1) ? "" : storeadd.Address1,
                                                   Address2 = string.IsNullOrWhiteSpace(storeadd.Address2) ? "" : storeadd.Address2,
                                                   Address3 = string.IsNullOrWhiteSpace(storeadd.Address3) ? "" : storeadd.Address3,
                                                   LandLineNo = string.IsNullOrWhiteSpace(storeadd.LandLineNo) ? "" : storeadd.LandLineNo,
                                                   LocName = StoreData.LocName,
                                                   StoreLogo = string.IsNullOrWhiteSpace(varTenantData.FirstOrDefault().CompanyLogo) ? "" : varTenantData.FirstOrDefault().CompanyLogo,
                                                   MobileNo = storeadd.MobileNo,
                                                   Zip = storeadd.Zip,
                                                   CINno = string.IsNullOrWhiteSpace(StoreData.CINno) ? "" : StoreData.CINno,
                                                   CustomerRequired = string.IsNullOrWhiteSpace(Transact.CustomerEnable) ? "false" : Transact.CustomerEnable,
                                                   DirectTender = Transact.directTender == false ? false : true,
                                                   DirectTenderWithChange = Transact.directTenderWithChange == false ? false : true,
                                                   BarcodeWeign = Transact.barcodeWeign == false ? false : true,
                                                   BarcodeWeighnLength = Transact.barcodeWeighnLength == 0 ? 0 : Transact.barcodeWeighnLength
                                               }).Where(a => a.POSNo.ToString().ToLower() == strPos.ToLower().Trim()
                                               && a.UserName.ToLower().Trim() == strUserName.ToLower().Trim()
                                               && a.PassWord.ToLower().Trim() == strPassword.ToLower().Trim()
                                               && a.LocCode.ToLower() == strLocCode.ToLower()).FirstOrDefault();

                MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing User details completed");


                // A null result means no joined row matched the inputs; the popup reports it and
                // the progress label is cleared.
                if (LoginRes == null)
                {
                    Popup_ViewModel pv = new Popup_ViewModel();
                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "");
                    pv.PopupAlertMethod("Invalid", "Invalid Credentials Or Unable to fetch User details", "Return");
                    return false;
                }
                else
                {
                    // These statics are read later by the login command's null check, by the error
                    // log in SKuItemsRead and by SODUserConditions.
                    FlexiLocalDBController.UserInfo = LoginRes;
                    FlexiLocalDBController.tenantInfo = varTenantData.FirstOrDefault();
                    return status;
                }
            }
            catch (Exception ex)
            {
                // Clearing ServerDate makes the next online login take the full download path.
                var tenantApiRes = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                tenantApiRes.ServerDate = "";
                FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(tenantApiRes);
                AuditController.AuditLog("Login", "Unable to read User Info  for User Name" + strUserName + "  due to " + ex.Message + " ", dbManager);
                return false;
            }
        }
        /// <summary>
        /// Pulls the server's bill headers, lines and payments for this POS and imports them, but
        /// only when no local bill header is still waiting to be uploaded. It returns false only
        /// when the request itself throws. Being offline, a failed status, an empty BillMast or a
        /// decode error all return true.
        /// </summary>
        public static async Task<bool> DownloadBills(string strLocCode, string strPos)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                string resApi = Constants.ApplicationURL + "/api/SKUData/get?zumo-api-version=2.0.0&LocCode=" + strLocCode + "&Type=bill&Updatedate=&UserId=&PosNo=" + strPos;
                var client = new HttpClient();
                try
                {
                    var response = await client.GetAsync(new Uri(resApi));
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        var resultString = JsonConvert.DeserializeObject<string>(content);
                        try
                        {
                            // Decoded three times, like the transaction-POS reply: body to string,
                            // string to string, then to APIResult.
                            var res = JsonConvert.DeserializeObject<APIResult>(JsonConvert.DeserializeObject<string>(resultString));
                            if (!string.IsNullOrEmpty(res.BillMast))
                            {


                                // Server bills are imported only when GetBillMastsNotUpdate
                                // returns no pending local headers; otherwise nothing is imported,
                                // and true is still returned.
                                if (!FlexiLocalDBController.Instance.GetBillMastsNotUpdate().Any())
                                {
                                    var billMastRes = JsonConvert.DeserializeObject<List<BillMast>>(res.BillMast);
                                    var billTranRes = JsonConvert.DeserializeObject<List<BillTran>>(res.BillTran);
                                    var billPayRes = JsonConvert.DeserializeObject<List<BillPay>>(res.BillPay);
                                    await FlexiLocalDBController.Instance.BillMastUpdateMasterAPI(billMastRes);
                                    await FlexiLocalDBController.Instance.BillTranLocalInsertUpdateAsyncAPI(billTranRes);
                                    await FlexiLocalDBController.Instance.BillPayLocalInsertUpdateAsyncAPI(billPayRes);
                                }
                                return true;
                            }
                        }
                        catch (Exception ex)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// When connected, refreshes customers and uploads pending local bills. It then pulls the
        /// start- and end-of-day summaries and the store tables, and finally copies objSKuDate into
        /// the tenant record. When offline it does nothing and returns true. Any exception clears
        /// ServerDate, logs, shows a retry popup and returns false.
        /// </summary>
        public static async Task<bool> MastersDownload(string strLocCode, string strPosNo, string strUserId, FlexiDBController dbManager)
        {

            var status = true;

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    await dbManager.CustomerMasterAsync();
                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Transactions into POS");

                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing Transactions into POS Completed");

                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing bills into POS");
                    var billMastLocal = FlexiLocalDBController.Instance.GetBillMastsNotUpdate();
                    // Pending bill numbers are joined with commas to select their lines and
                    // payments. Example: bills 101 and 102 give "101,102".
                    var strBillNos = string.Join(",", billMastLocal.Select(p => p.BillNo.ToString()));
                    var billTranLocal = FlexiLocalDBController.Instance.GetBillTranNotUpdate(strBillNos);
                    var billPayLocal = FlexiLocalDBController.Instance.GetBillPayNotUpdate(strBillNos);
                    TransactionModel transaction = new TransactionModel();
                    transaction.BillMast = JsonConvert.SerializeObject(billMastLocal).ToString();
                    transaction.BillTran = JsonConvert.SerializeObject(billTranLocal).ToString();
                    transaction.BillPay = JsonConvert.SerializeObject(billPayLocal).ToString();
                    transaction.TransactionPosCounter = "";
                    transaction.LocCode = strLocCode;
                    transaction.DeviceId = strPosNo;
                    transaction.UserId = strUserId;


                    // SerializeObject yields at least "[]" or "null", so this check passes on
                    // every call and the post runs even when no bills are pending.
                    if (transaction.BillMast != "")
                    {
                        var content = new StringContent(JsonConvert.SerializeObject(transaction), Encoding.UTF8, "application/json");

                        var resApi = Constants.ApplicationURL + "/api/TransactionSave/TransactionPost/?ZUMO-API-VERSION=2.0.0&strPos=" + strPosNo;

                        HttpClient client = new HttpClient();
                        try
                        {
                            var response = await client.PostAsync(new Uri(resApi), content);
                            var resultResonpse = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result).ToString();
                            // Only the JSON string "1" marks the uploaded headers as synced. A
                            // failed post is swallowed, and the bills stay pending for the next
                            // call.
                            var billMastStatus = resultResonpse.ToLower() == "1" ? true : false;

                            if (billMastStatus)
                            {
                                await FlexiLocalDBController.Instance.BillMastUpdateMasterAsync(billMastLocal);
                            }

                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    await dbManager.SODUserSummaryAsync(strLocCode, strPosNo);

                    await dbManager.EODUserSummaryAsync(strLocCode, strPosNo);

                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing bills into POS Completed");

                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing StoreDetails into POS");


                    await dbManager.StoreMasterAsync(strLocCode);
                    await dbManager.StoreAddressAsync(strLocCode);
                    await dbManager.StoreFranchiseeAsync(strLocCode);

                    MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Importing StoreDetails into POS Completed");

                    #region SKU Date to store

                    var varTenantUrlInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    // objSKuDate is set only by DownloadMasterWithAPI. On the first-run login path
                    // that call comes after this one, so in a freshly started process the value is
                    // still null here and this block is skipped.
                    if (objSKuDate != null)
                    {
                        varTenantUrlInfo.LastUpdatedSKUDate = objSKuDate.LastUpdatedSKUDate;
                        varTenantUrlInfo.ServerDate = objSKuDate.ServerDate;
                        varTenantUrlInfo.skucode = objSKuDate.skucode;
                        MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Updating  Tenant information into POS");
                        FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(varTenantUrlInfo);
                        MessagingCenter.Send<string, string>("LORDALIA", "ProcessLabelText", "Updating  Tenant information into POS Completed");
                    }
                    #endregion SKU Date to store
                    return true;
                }
                catch (Exception ex)
                {
                    var tenantApiRes = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    tenantApiRes.ServerDate = "";
                    FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(tenantApiRes);
                    AuditController.AuditLog("Login", "Unable to download masters  at " + strLocCode + " with device " + strPosNo + " due to " + ex.Message + " ", dbManager);
                    Popup_ViewModel pv = new Popup_ViewModel();
                    pv.PopupAlertMethod("Info", "Please try again", "Return");
                    return false;
                }
            }
            return status;
        }
        /// <summary>
        /// Loads payment modes and SKUs from the local database into the static lists used after
        /// login, then user access, then the menu tables for non-retail tenants, and finally active
        /// promotions. Missing payment modes or SKUs show an alert and return false. It has to run
        /// after GenerateUserInfo, because its catch block reads UserInfo.LocCode.
        /// </summary>
        public static async Task<bool> SKuItemsRead(FlexiDBController dbManager)
        {
            Popup_ViewModel pv = new Popup_ViewModel();
            bool status = true;
            try
            {
                ObservableCollection<TenantInfo> varTenantData = await dbManager.GetTenantInfoAsync();

                //Binding Paymentmodes
                List<PaymentModeLocal> varPaymentModes = await FlexiLocalDBController.Instance.GetPaymentModeLocalAync();
                if (!varPaymentModes.Any())
                {
                    pv.PopupAlertMethod("Info", "Payment Modes Not available", "Return");
                    return false;
                }
                List<SKUDetailsLocal> SKUDetailsLocal = await FlexiLocalDBController.Instance.GetSKUDetailsLocalAsync();
                if (!SKUDetailsLocal.Any())
                {
                    pv.PopupAlertMethod("Info", "Products Not available", "Return");
                    return false;
                }
                FlexiLocalDBController.SKUDetailsLocalListItems = SKUDetailsLocal.ToObservableCollection();
                ObservableCollection<PaymentModeLocal> paymentModesLocal = new ObservableCollection<PaymentModeLocal>();
                if (varPaymentModes.Count > 0)
                {
                    foreach (var paymentMode in varPaymentModes)
                    {

                        PaymentModeLocal newPayment = new PaymentModeLocal();
                        newPayment.Code = paymentMode.Code;
                        newPayment.LocCode = paymentMode.LocCode;
                        newPayment.CurrCode = paymentMode.CurrCode;
                        newPayment.Name = paymentMode.Name;
                        newPayment.PayGroup = paymentMode.PayGroup;
                        newPayment.FontIcon = paymentMode.FontIcon;
                        newPayment.MaxAmount = paymentMode.MaxAmount;
                        newPayment.MinAmount = paymentMode.MinAmount;
                        newPayment.ImageUrl = paymentMode.ImageUrl;
                        // Each payment mode is copied into a new object, and a blank colour code
                        // gets a fixed default.
                        newPayment.ColorCode = string.IsNullOrWhiteSpace(paymentMode.ColorCode) ? "#0A90D0" : paymentMode.ColorCode;

                        paymentModesLocal.Add(newPayment);
                    }
                }
                else
                {
                    pv.PopupAlertMethod("Invalid", "Unable to read Payment modes", "Return");

                    return false;
                }

                FlexiLocalDBController.PaymentModesList = paymentModesLocal;
                FlexiLocalDBController.UserAccessList = FlexiLocalDBController.Instance.GetUserAccessLocalList();

                // Market type comes from the first tenant row and is compared to "retail" ignoring
                // case; any other value also loads the menu tables.
                if (varTenantData.FirstOrDefault().MarketType.ToLower() != "retail")
                {
                    await GenerateCMYData(dbManager);
                }

                await GeneratePromoData(dbManager);
                return status;
            }
            catch (Exception ex)
            {
                var tenantApiRes = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                tenantApiRes.ServerDate = "";
                FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(tenantApiRes);
                AuditController.AuditLog("Login", "Unable to read master details from local db at " + FlexiLocalDBController.UserInfo.LocCode + "  due to " + ex.Message + " ", dbManager);
                return false;
            }
        }
        /// <summary>
        /// Copies five locally stored menu tables into new objects and publishes them as static
        /// collections. An exception is logged and stops the remaining copies, while collections
        /// assigned earlier in the method stay replaced.
        /// </summary>
        public static async Task GenerateCMYData(FlexiDBController dbManager)
        {
            try
            {

                AuditController.AuditLog("Login Combi", "Reading Combi data from local", null);
                FlexiLocalDBController.CMYMenuRawLinkMaster = (await FlexiLocalDBController.Instance.GetMenuRawLinkMasterLocal()).Select(varMenuRawLink => new MenuRawLinkMasterLocal
                {
                    Id = varMenuRawLink.Id,
                    LocCode = varMenuRawLink.LocCode,
                    ItemCode = varMenuRawLink.ItemCode,
                    KitSectCode = varMenuRawLink.KitSectCode,
                    UOP = varMenuRawLink.UOP,
                    UOC = varMenuRawLink.UOC,
                    ConvFactor = varMenuRawLink.ConvFactor,
                    ItemMenu = varMenuRawLink.ItemMenu,
                    NonReceipe = varMenuRawLink.NonReceipe,
                    NonPurchase = varMenuRawLink.NonPurchase,
                    NonSale = varMenuRawLink.NonSale,
                    MenuRawType = varMenuRawLink.MenuRawType,
                    MenuRawStyle = varMenuRawLink.MenuRawStyle
                }).ToObservableCollection();


                FlexiLocalDBController.CMYMenuRawCyoMaster = (await FlexiLocalDBController.Instance.GetMenuRawCyoMasterLocal()).Select(varMenuRawCyo => new MenuRawCyoMasterLocal
                {
                    Id = varMenuRawCyo.Id,
                    CyoCode = varMenuRawCyo.CyoCode,
                    CyoMainGroup = varMenuRawCyo.CyoMainGroup,
                    LocCode = varMenuRawCyo.LocCode,
                    MenuServiceCode = varMenuRawCyo.MenuServiceCode

                }).ToObservableCollection();


                FlexiLocalDBController.CMYMenuRawCyoGroups = (await FlexiLocalDBController.Instance.GetMenuRawCyoGroupsLocal()).Select(a => new MenuRawCyoGroupsLocal
                {
                    Id = a.Id,
                    LocCode = a.LocCode,
                    CyoMainGroup = a.CyoMainGroup,

                    CyoGroupCode = a.CyoGroupCode,
                    CyoGroupMode = a.CyoGroupMode,
                    CyoGroupType = a.CyoGroupType,

                    MenuServiceCode = a.MenuServiceCode,
                    CyoGroupInactive = a.CyoGroupInactive,

                    ItemCode = a.ItemCode,
                    Qty = a.Qty,
                    UOC = a.UOC,
                    ConvFactor = a.ConvFactor,
                    Price = a.Price,
                    OpenRate = a.OpenRate
                }).ToObservableCollection();


                FlexiLocalDBController.CMYMenuRawCyoLevels = (await FlexiLocalDBController.Instance.GetMenuRawCyoLevelsLocal()).Select(a => new MenuRawCyoLevelsLocal
                {
                    Id = a.Id,
                    LocCode = a.LocCode,
                    CyoMainGroup = a.CyoMainGroup,
                    CyoGroupCode = a.CyoGroupCode,
                    CyoLevelCode = a.CyoLevelCode,
                    Min = a.Min,
                    Max = a.Max
                }).ToObservableCollection();


                FlexiLocalDBController.CMYMenuRawTakeAway = (await FlexiLocalDBController.Instance.GetMenuRawTakeAwayLocal()).Select(a => new MenuRawTakeAwayLocal
                {
                    Id = a.Id,
                    LocCode = a.LocCode,
                    ItemCode = a.ItemCode,
                    Price = a.Price,
                    Inactive = a.Inactive
                }).ToObservableCollection();


            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception Login Combi", "Exception Reading Combi data from local due to" + ex.Message, null);
            }

        }
        /// <summary>
        /// Publishes only promotions and lot promotions whose IsActive is true. If the second read
        /// fails, the first list has already been replaced.
        /// </summary>
        public static async Task GeneratePromoData(FlexiDBController dbManager)
        {
            try
            {
                FlexiLocalDBController.PromosLocalList = (await FlexiLocalDBController.Instance.GetPromosLocal()).Where(a => a.IsActive == true).ToObservableCollection();
                FlexiLocalDBController.promoLotList = (await FlexiLocalDBController.Instance.GetLotPromosLocal()).Where(a => a.IsActive == true).ToObservableCollection();
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception Login Promo", "Exception Reading Promo data from local due to" + ex.Message, null);
            }
        }
        /// <summary>
        /// Decides where login lands. With no start-of-day summary for the current user and POS,
        /// audits are synced and the start-of-day popup is pushed. Otherwise the existing summary's
        /// login and logout times are both set to now and saved, and the sales tab is pushed
        /// modally. It needs the dbManager field from the login command and UserInfo from
        /// GenerateUserInfo.
        /// </summary>
        public async Task SODUserConditions()
        {
            try
            {
                var varSODUserSummary = new SODUserSummary();
                varSODUserSummary = await dbManager.SODUserSummaryDetail(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.UserId, FlexiLocalDBController.UserInfo.POSNo);
                if (varSODUserSummary == null)
                {
                        AuditController.AuditLog("Login SOD", "Navigating to SOD Page", dbManager);
                        await AuditSync();
                        await PopupNavigation.Instance.PushAsync(new SODUserPopup(new SODUserViewModel()), true);

                }
                else
                {
                    ProcessText = "Completed reading SKU's Information";
                    // The previous login and logout times are written to the audit log before
                    // being overwritten.
                    AuditController.AuditLog("Login SOD", "Updating login,log out time for sod with" + varSODUserSummary.LoginTime.ToString() + " Logout time " + varSODUserSummary.LogoutTime.ToString(), dbManager);
                    varSODUserSummary.LoginTime = DateTime.Now;
                    varSODUserSummary.LogoutTime = DateTime.Now;
                    await dbManager.SODUserSummaryInsertUpdate(varSODUserSummary);
                    AuditController.AuditLog("Login", "Navigating to LORDALIA sales", dbManager);
                    ProcessText = "Navigating to cart page";
                    await Application.Current.MainPage.Navigation.PushModalAsync(
                    new FlexiSalesTab(new FlexiSalesMainNewModel()));
                }
            }
            catch (Exception ex)
            {
                // Failures here, including navigation errors, are only logged; the login command
                // then re-enables the button.
                AuditController.AuditLog("Login", "Exception at SODUserConditions Method with error msg : " + ex.Message, null);
            }
        }


    }
}
