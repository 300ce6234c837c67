/*
 * Takes payment for a bill handed over by the sales screen and turns it into saved, printed bill
 * records. totalAmount keeps the bill as received and Sum the amount due after this page's
 * discount. Tender lines arrive from the payment list (CashCommandDroid) or the "PopupPaymentMode"
 * message and go through AddTender, and every change to them or to Sum is followed by
 * GroupWiseData, which derives the balance and the change. TenderCommand accepts only when the
 * lines cover Sum, then SaveBill numbers the bill, writes its master, line and payment rows
 * locally, updates the start-of-day row and prints. The receipt is built as text by InvoicePrinter
 * with placeholder lines that FormatItems and FormatSchemes replace, and FormatItems reads the GST
 * rates that CalculateCGSTVal must have stored first.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Pages;
using Lordalia.Portable.Response;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Lordalia.Portable.Interface;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// The bill being paid: its total, the tender lines entered against it (BillTransactionList) and
    /// what is still owed. The payment pages and the direct tender of the sales screen build it.
    /// </summary>
    public class FlexiSalesPaymentModel : ViewModelBase
    {
        /// <summary>
        /// The shared alert helper for every validation, network and printer message of the payment
        /// page.
        /// </summary>
        private Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// Starts empty and is replaced by the bill constructor with the sales screen's own
        /// collection. SaveBill, the items popup and the receipt item lines all read it.
        /// </summary>
        private ObservableCollection<CartItem> paymentItems = new ObservableCollection<CartItem>();
        /// <summary>
        /// Voided cart lines: SaveBill stores them as BillTran rows flagged "Y", but they stay out
        /// of the bill totals, the kitchen tickets and the receipt's item lines.
        /// </summary>
        private ObservableCollection<CartItem> voidItems = new ObservableCollection<CartItem>();
        /// <summary>
        /// One entry per cart line carrying a promotion type, filled by the bill constructor.
        /// SchemesViewCommand shows it and FormatSchemes prints it.
        /// </summary>
        private List<PromoData> schemesPromoData = new List<PromoData>();
        /// <summary>
        /// The cart total before any discount of this page.
        /// </summary>
        private decimal totalAmount;

        #region Totals
        /// <summary>
        /// The amount due after this page's discount; GroupWiseData measures every tender against
        /// it.
        /// </summary>
        decimal sum;
        /// <summary>
        /// Also raises TenderTotalAmount, because that property only returns Sum and has no change
        /// notice of its own.
        /// </summary>
        public decimal Sum { get { return sum; } set { if (sum != value) { sum = value; OnPropertyChanged("Sum"); OnPropertyChanged("TenderTotalAmount"); } } }
        public decimal TenderTotalAmount { get { return Sum; } }
        decimal balanceAmount;
        /// <summary>
        /// Like most properties of this model, raises PropertyChanged only when the value actually
        /// changes.
        /// </summary>
        public decimal BalanceAmount { get { return balanceAmount; } set { if (balanceAmount != value) { balanceAmount = value; OnPropertyChanged("BalanceAmount"); } } }
        decimal totalEnterValue;
        public decimal TotalEnterValue { get { return totalEnterValue; } set { if (totalEnterValue != value) { totalEnterValue = value; OnPropertyChanged("TotalEnterValue"); } } }
        decimal tenderChangeAmount;
        public decimal TenderChangeAmount { get { return tenderChangeAmount; } set { if (tenderChangeAmount != value) { tenderChangeAmount = value; OnPropertyChanged("TenderChangeAmount"); } } }
        decimal changeBalance;
        public decimal ChangeBalance { get { return changeBalance; } set { if (changeBalance != value) { changeBalance = value; OnPropertyChanged("ChangeBalance"); } } }
        decimal cashAmount;
        public decimal CashAmount { get { return cashAmount; } set { if (cashAmount != value) { cashAmount = value; OnPropertyChanged("CashAmount"); } } }
        decimal cashReceived;
        public decimal CashReceived { get { return cashReceived; } set { if (cashReceived != value) { cashReceived = value; OnPropertyChanged("CashReceived"); } } }
        decimal cardAmount;
        public decimal CardAmount { get { return cardAmount; } set { if (cardAmount != value) { cardAmount = value; OnPropertyChanged("CardAmount"); } } }
        decimal visaCardAmount;
        public decimal VisaCardAmount { get { return visaCardAmount; } set { if (visaCardAmount != value) { visaCardAmount = value; OnPropertyChanged("VisaCardAmount"); } } }
        decimal walletAmount;
        public decimal WalletAmount { get { return walletAmount; } set { if (walletAmount != value) { walletAmount = value; OnPropertyChanged("WalletAmount"); } } }
        decimal walletCardAmount;
        public decimal WalletCardAmount { get { return walletCardAmount; } set { if (walletCardAmount != value) { walletCardAmount = value; OnPropertyChanged("WalletCardAmount"); } } }
        decimal voucherCardAmount;
        public decimal VoucherCardAmount { get { return voucherCardAmount; } set { if (voucherCardAmount != value) { voucherCardAmount = value; OnPropertyChanged("VoucherCardAmount"); } } }
        decimal creditCustBalance;
        public decimal CreditCustBalance { get { return creditCustBalance; } set { if (creditCustBalance != value) { creditCustBalance = value; OnPropertyChanged("CreditCustBalance"); } } }
        decimal discountApplyText;
        public decimal DiscountApplyText { get { return discountApplyText; } set { if (discountApplyText != value) { discountApplyText = value; OnPropertyChanged("DiscountApplyText"); } } }
        #endregion

        #region Texts
        string currencyType;
        public string CurrencyType { get { return currencyType; } set { if (currencyType != value) { currencyType = value; OnPropertyChanged("CurrencyType"); } } }
        string cardNo;
        public string CardNo { get { return cardNo; } set { if (cardNo != value) { cardNo = value; OnPropertyChanged("CardNo"); } } }
        string visaCardNo;
        public string VisaCardNo { get { return visaCardNo; } set { if (visaCardNo != value) { visaCardNo = value; OnPropertyChanged("VisaCardNo"); } } }
        string voucherCardNo;
        public string VoucherCardNo { get { return voucherCardNo; } set { if (voucherCardNo != value) { voucherCardNo = value; OnPropertyChanged("VoucherCardNo"); } } }
        string cardPaymentText;
        public string CardPaymentText { get { return cardPaymentText; } set { if (cardPaymentText != value) { cardPaymentText = value; OnPropertyChanged("CardPaymentText"); } } }
        string customerWalletPhoneNo;
        public string CustomerWalletPhoneNo { get { return customerWalletPhoneNo; } set { if (customerWalletPhoneNo != value) { customerWalletPhoneNo = value; OnPropertyChanged("CustomerWalletPhoneNo"); } } }
        string walletOTP;
        public string WalletOTP { get { return walletOTP; } set { if (walletOTP != value) { walletOTP = value; OnPropertyChanged("WalletOTP"); } } }
        string processText;
        public string ProcessText { get { return processText; } set { if (processText != value) { processText = value; OnPropertyChanged("ProcessText"); } } }
        string creditCustMobileNo;
        public string CreditCustMobileNo { get { return creditCustMobileNo; } set { if (creditCustMobileNo != value) { creditCustMobileNo = value; OnPropertyChanged("CreditCustMobileNo"); } } }
        string creditCustName;
        public string CreditCustName { get { return creditCustName; } set { if (creditCustName != value) { creditCustName = value; OnPropertyChanged("CreditCustName"); } } }
        string creditCustCustomerName;
        public string CreditCustCustomerName { get { return creditCustCustomerName; } set { if (creditCustCustomerName != value) { creditCustCustomerName = value; OnPropertyChanged("CreditCustCustomerName"); } } }
        #endregion

        #region Panels and buttons
        bool cashDIVVisiblesable;
        public bool CashDIVVisiblesable { get { return cashDIVVisiblesable; } set { if (cashDIVVisiblesable != value) { cashDIVVisiblesable = value; OnPropertyChanged("CashDIVVisiblesable"); } } }
        bool cardDIVVisiblesable;
        public bool CardDIVVisiblesable { get { return cardDIVVisiblesable; } set { if (cardDIVVisiblesable != value) { cardDIVVisiblesable = value; OnPropertyChanged("CardDIVVisiblesable"); } } }
        bool cardDIVVisiblesableSub;
        public bool CardDIVVisiblesableSub { get { return cardDIVVisiblesableSub; } set { if (cardDIVVisiblesableSub != value) { cardDIVVisiblesableSub = value; OnPropertyChanged("CardDIVVisiblesableSub"); } } }
        bool walletDIVVisiblesable;
        public bool WalletDIVVisiblesable { get { return walletDIVVisiblesable; } set { if (walletDIVVisiblesable != value) { walletDIVVisiblesable = value; OnPropertyChanged("WalletDIVVisiblesable"); } } }
        bool walletSubDivVisibleDisable;
        public bool WalletSubDivVisibleDisable { get { return walletSubDivVisibleDisable; } set { if (walletSubDivVisibleDisable != value) { walletSubDivVisibleDisable = value; OnPropertyChanged("WalletSubDivVisibleDisable"); } } }
        bool voucherDIVVisiblesable;
        public bool VoucherDIVVisiblesable { get { return voucherDIVVisiblesable; } set { if (voucherDIVVisiblesable != value) { voucherDIVVisiblesable = value; OnPropertyChanged("VoucherDIVVisiblesable"); } } }
        bool voucherDIVVisiblesableSub;
        public bool VoucherDIVVisiblesableSub { get { return voucherDIVVisiblesableSub; } set { if (voucherDIVVisiblesableSub != value) { voucherDIVVisiblesableSub = value; OnPropertyChanged("VoucherDIVVisiblesableSub"); } } }
        bool creditCustDIVVisiblesable;
        public bool CreditCustDIVVisiblesable { get { return creditCustDIVVisiblesable; } set { if (creditCustDIVVisiblesable != value) { creditCustDIVVisiblesable = value; OnPropertyChanged("CreditCustDIVVisiblesable"); } } }
        bool depositCardDIVVisibleSable;
        public bool DepositCardDIVVisibleSable { get { return depositCardDIVVisibleSable; } set { if (depositCardDIVVisibleSable != value) { depositCardDIVVisibleSable = value; OnPropertyChanged("DepositCardDIVVisibleSable"); } } }
        bool islHouseDIVVisiblesableSub;
        public bool IslHouseDIVVisiblesableSub { get { return islHouseDIVVisiblesableSub; } set { if (islHouseDIVVisiblesableSub != value) { islHouseDIVVisiblesableSub = value; OnPropertyChanged("IslHouseDIVVisiblesableSub"); } } }
        /// <summary>
        /// The payment-type list starts visible; the other panels start hidden.
        /// </summary>
        bool paymentTypesVisible = true;
        public bool PaymentTypesVisible { get { return paymentTypesVisible; } set { if (paymentTypesVisible != value) { paymentTypesVisible = value; OnPropertyChanged("PaymentTypesVisible"); } } }
        bool changeAmountVisible;
        public bool ChangeAmountVisible { get { return changeAmountVisible; } set { if (changeAmountVisible != value) { changeAmountVisible = value; OnPropertyChanged("ChangeAmountVisible"); } } }
        bool discountGridVisibility;
        public bool DiscountGridVisibility { get { return discountGridVisibility; } set { if (discountGridVisibility != value) { discountGridVisibility = value; OnPropertyChanged("DiscountGridVisibility"); } } }
        bool schemeButtonVisibility;
        public bool SchemeButtonVisibility { get { return schemeButtonVisibility; } set { if (schemeButtonVisibility != value) { schemeButtonVisibility = value; OnPropertyChanged("SchemeButtonVisibility"); } } }
        bool walletCardButtonVisibility;
        public bool WalletCardButtonVisibility { get { return walletCardButtonVisibility; } set { if (walletCardButtonVisibility != value) { walletCardButtonVisibility = value; OnPropertyChanged("WalletCardButtonVisibility"); } } }
        bool walletPayGatewayCardButtonVisibility;
        public bool WalletPayGatewayCardButtonVisibility { get { return walletPayGatewayCardButtonVisibility; } set { if (walletPayGatewayCardButtonVisibility != value) { walletPayGatewayCardButtonVisibility = value; OnPropertyChanged("WalletPayGatewayCardButtonVisibility"); } } }
        bool percentageRadio = true;
        public bool PercentageRadio { get { return percentageRadio; } set { if (percentageRadio != value) { percentageRadio = value; OnPropertyChanged("PercentageRadio"); } } }
        bool percentageCircle;
        public bool PercentageCircle { get { return percentageCircle; } set { if (percentageCircle != value) { percentageCircle = value; OnPropertyChanged("PercentageCircle"); } } }
        bool valueRadio;
        public bool ValueRadio { get { return valueRadio; } set { if (valueRadio != value) { valueRadio = value; OnPropertyChanged("ValueRadio"); } } }
        bool valueCircle = true;
        public bool ValueCircle { get { return valueCircle; } set { if (valueCircle != value) { valueCircle = value; OnPropertyChanged("ValueCircle"); } } }
        /// <summary>
        /// True: DiscountApplyText is a percentage of the bill; false: an amount.
        /// </summary>
        bool isDiscountofPercentageorValue = true;
        /// <summary>
        /// DiscountApplyCommand reads this to choose between percentage and amount; LotApplyCommand
        /// sets it from the promotion's offer type.
        /// </summary>
        public bool IsDiscountofPercentageorValue { get { return isDiscountofPercentageorValue; } set { if (isDiscountofPercentageorValue != value) { isDiscountofPercentageorValue = value; OnPropertyChanged("IsDiscountofPercentageorValue"); } } }
        bool discountButtonEnable = true;
        public bool DiscountButtonEnable { get { return discountButtonEnable; } set { if (discountButtonEnable != value) { discountButtonEnable = value; OnPropertyChanged("DiscountButtonEnable"); } } }
        /// <summary>
        /// False while a tender is being completed; the key shortcuts then only ask to wait.
        /// </summary>
        bool tenderisiblesable = true;
        public bool Tenderisiblesable { get { return tenderisiblesable; } set { if (tenderisiblesable != value) { tenderisiblesable = value; OnPropertyChanged("Tenderisiblesable"); } } }
        bool paymentListEnable = true;
        public bool PaymentListEnable { get { return paymentListEnable; } set { if (paymentListEnable != value) { paymentListEnable = value; OnPropertyChanged("PaymentListEnable"); } } }
        bool cardButtonEnableDisable;
        public bool CardButtonEnableDisable { get { return cardButtonEnableDisable; } set { if (cardButtonEnableDisable != value) { cardButtonEnableDisable = value; OnPropertyChanged("CardButtonEnableDisable"); } } }
        bool voucherButtonEnableDisable;
        public bool VoucherButtonEnableDisable { get { return voucherButtonEnableDisable; } set { if (voucherButtonEnableDisable != value) { voucherButtonEnableDisable = value; OnPropertyChanged("VoucherButtonEnableDisable"); } } }
        bool creditCashButtonEnableDisable;
        public bool CreditCashButtonEnableDisable { get { return creditCashButtonEnableDisable; } set { if (creditCashButtonEnableDisable != value) { creditCashButtonEnableDisable = value; OnPropertyChanged("CreditCashButtonEnableDisable"); } } }
        bool getCreditCustDetailsBtnEnableDisable = true;
        public bool GetCreditCustDetailsBtnEnableDisable { get { return getCreditCustDetailsBtnEnableDisable; } set { if (getCreditCustDetailsBtnEnableDisable != value) { getCreditCustDetailsBtnEnableDisable = value; OnPropertyChanged("GetCreditCustDetailsBtnEnableDisable"); } } }
        bool walletCardButtonEnableDisable;
        public bool WalletCardButtonEnableDisable { get { return walletCardButtonEnableDisable; } set { if (walletCardButtonEnableDisable != value) { walletCardButtonEnableDisable = value; OnPropertyChanged("WalletCardButtonEnableDisable"); } } }
        bool requestButtonEnableDisable = true;
        public bool RequestButtonEnableDisable { get { return requestButtonEnableDisable; } set { if (requestButtonEnableDisable != value) { requestButtonEnableDisable = value; OnPropertyChanged("RequestButtonEnableDisable"); } } }
        bool verifyButtonEnableDisable = true;
        public bool VerifyButtonEnableDisable { get { return verifyButtonEnableDisable; } set { if (verifyButtonEnableDisable != value) { verifyButtonEnableDisable = value; OnPropertyChanged("VerifyButtonEnableDisable"); } } }
        bool walletCancelButtonEnableDisable = true;
        public bool WalletCancelButtonEnableDisable { get { return walletCancelButtonEnableDisable; } set { if (walletCancelButtonEnableDisable != value) { walletCancelButtonEnableDisable = value; OnPropertyChanged("WalletCancelButtonEnableDisable"); } } }
        bool salesSummeryEnableDisable = true;
        public bool SalesSummeryEnableDisable { get { return salesSummeryEnableDisable; } set { if (salesSummeryEnableDisable != value) { salesSummeryEnableDisable = value; OnPropertyChanged("SalesSummeryEnableDisable"); } } }
        bool swipeEnabled;
        public bool SwipeEnabled { get { return swipeEnabled; } set { if (swipeEnabled != value) { swipeEnabled = value; OnPropertyChanged("SwipeEnabled"); } } }
        /// <summary>
        /// Unlike the other properties here, it raises PropertyChanged on every assignment, even to
        /// the same value.
        /// </summary>
        bool runSpinner;
        public bool RunSpinner { get { return runSpinner; } set { runSpinner = value; OnPropertyChanged("RunSpinner"); } }
        #endregion

        #region Lists and selections
        /// <summary>
        /// A single collection for the model's lifetime, cleared and edited in place rather than
        /// replaced, so bindings to it stay attached.
        /// </summary>
        public ObservableCollection<BillTransaction> BillTransactionList { get; } = new ObservableCollection<BillTransaction>();
        /// <summary>
        /// One row per payment group (Cash, Card, Credit, Voucher, Wallet): Name and PayGroup are the
        /// group, the other fields those of its first payment mode.
        /// </summary>
        ObservableCollection<PaymentModeResponse> paymentTyeList = new ObservableCollection<PaymentModeResponse>();
        /// <summary>
        /// The setter swaps the whole collection, which LoadPaymentModes does on every call.
        /// </summary>
        public ObservableCollection<PaymentModeResponse> PaymentTyeList { get { return paymentTyeList; } set { paymentTyeList = value; OnPropertyChanged("PaymentTyeList"); } }
        ObservableCollection<PaymentModeResponse> paymentTyeListFilterCard = new ObservableCollection<PaymentModeResponse>();
        public ObservableCollection<PaymentModeResponse> PaymentTyeListFilterCard { get { return paymentTyeListFilterCard; } set { paymentTyeListFilterCard = value; OnPropertyChanged("PaymentTyeListFilterCard"); } }
        ObservableCollection<PaymentModeResponse> paymentTyeListFilterVoucher = new ObservableCollection<PaymentModeResponse>();
        public ObservableCollection<PaymentModeResponse> PaymentTyeListFilterVoucher { get { return paymentTyeListFilterVoucher; } set { paymentTyeListFilterVoucher = value; OnPropertyChanged("PaymentTyeListFilterVoucher"); } }
        ObservableCollection<PaymentModeResponse> paymentTyeListFilterWallet = new ObservableCollection<PaymentModeResponse>();
        public ObservableCollection<PaymentModeResponse> PaymentTyeListFilterWallet { get { return paymentTyeListFilterWallet; } set { paymentTyeListFilterWallet = value; OnPropertyChanged("PaymentTyeListFilterWallet"); } }
        PaymentModeResponse selectedPaymentModeResponse;
        /// <summary>
        /// Set by ChangePaymentItemColor; nothing in this model reads it back.
        /// </summary>
        public PaymentModeResponse SelectedPaymentModeResponse { get { return selectedPaymentModeResponse; } set { selectedPaymentModeResponse = value; OnPropertyChanged("SelectedPaymentModeResponse"); } }
        CustomerMasterLocal selectedCustomer;
        /// <summary>
        /// The bill's customer from the sales screen. PrintBill replaces it with the customer
        /// looked up from the saved bill's code before printing.
        /// </summary>
        public CustomerMasterLocal SelectedCustomer { get { return selectedCustomer; } set { selectedCustomer = value; OnPropertyChanged("SelectedCustomer"); } }
        #endregion

        #region Commands
        /// <summary>
        /// TenderCommand is assigned in the parameterless constructor, which the other constructors
        /// chain to.
        /// </summary>
        public Command TenderCommand { get; set; }
        public Command CashCommandDroid { get; set; }
        public Command DiscountApplyCommand { get; set; }
        public Command LotApplyCommand { get; set; }
        public Command BackCommand { get; set; }
        public Command CancelCommand { get; set; }
        public Command LoadItemsCommand { get; set; }
        public Command ItemsListVisbleCommand { get; set; }
        public Command SchemesViewCommand { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// A model with no bill, used for its receipt formatters.
        /// </summary>
        public FlexiSalesPaymentModel()
        {
            // Copied once at creation; later changes to App.CurrencyType do not reach this
            // property.
            CurrencyType = App.CurrencyType;
            // When the tender lines cover Sum: the bill is saved and printed, the sales screen's cart
            // cleared and this page closed.
            TenderCommand = new Command(async () =>
            {
                try
                {
                    // Re-totals first so BalanceAmount matches the current lines before it is
                    // checked.
                    GroupWiseData();
                    // While a save is running the flag is false, so a second tap returns without
                    // doing anything.
                    if (!Tenderisiblesable)
                    {
                        return;
                    }
                    // No lines, or lines that leave anything owed, stop here. With Sum 500 and
                    // tenders of 300, the balance of 200 brings up this alert; paying more than
                    // Sum is accepted.
                    if (BillTransactionList.Count == 0 || BalanceAmount > 0)
                    {
                        pv.PopupAlertMethod("Oops", "Entered Amount is Lessthan Tendered Amount.Please Check Once.", "Return");
                        return;
                    }
                    // These two flags are set back below once the save ends.
                    Tenderisiblesable = false;
                    RunSpinner = true;
                    await SaveBill();
                    // From here on this model takes no more tenders from the payment option popup.
                    MessagingCenter.Unsubscribe<string, PaymentDetails>(this, "PopupPaymentMode");
                    // Tells the sales screen to clear its cart.
                    MessagingCenter.Send<string, string>("LORDALIA", "ClearSelectedItemsNew", "Clear");
                    // The page is popped only when the top modal page is bound to this model; with
                    // an empty modal stack or another page on top, nothing is popped.
                    if (Application.Current.MainPage.Navigation.ModalStack.LastOrDefault()?.BindingContext == this)
                    {
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                    }
                }
                catch (Exception ex)
                {
                    AuditController.AuditLog("Lordalia Payment", "Exception at TenderCommand with error : " + ex.Message);
                }
                // Runs after a completed save and after a logged failure. The early returns above
                // skip it, but they change neither flag.
                Tenderisiblesable = true;
                RunSpinner = false;
            });
            // Adds the amount typed into one payment-list row as a tender line of that row's mode.
            CashCommandDroid = new Command((object arg) =>
            {
                try
                {
                    // The tapped row. Any other argument type gives null, and the lookups below
                    // then throw into the catch.
                    var row = arg as PaymentModeResponse;
                    // Nothing is added once the bill is fully covered.
                    if (BalanceAmount <= 0)
                    {
                        pv.PopupAlertMethod("Invalid", "Balance amount 0", "Return");
                        return;
                    }
                    // The full payment mode is found by its code; with no match it is null, and
                    // AddTender throws into the catch.
                    var mode = FlexiLocalDBController.PaymentModesList.Where(a => a.Code == row.Code).FirstOrDefault();
                    // The row keeps its amount as text; text that is not a number throws here and
                    // is only logged.
                    decimal amount = Convert.ToDecimal(row.PaymentTypeTotal);
                    if (amount > 0)
                    {
                        AddTender(mode, amount, "0");
                        // Resetting the row to "0" means a second tap adds nothing, because zero
                        // amounts are skipped.
                        row.PaymentTypeTotal = "0";
                    }
                }
                catch (Exception ex)
                {
                    AuditController.AuditLog("Lordalia Payment", "Exception at CashCommandDroid with error : " + ex.Message);
                }
            });
            DiscountApplyCommand = new Command(() =>
            {
                // The discount is always taken from totalAmount, not from Sum, so applying again
                // replaces the earlier discount rather than stacking on it. With totalAmount 1000,
                // 10 percent gives 100; in value mode, 150 gives 150.
                decimal discount = IsDiscountofPercentageorValue ? Math.Round(totalAmount * DiscountApplyText / 100, 2) : DiscountApplyText;
                // A negative discount, or one above the bill, is refused; a discount equal to the
                // bill is accepted and makes Sum 0.
                if (discount < 0 || discount > totalAmount)
                {
                    pv.PopupAlertMethod("Invalid", "You entered wrong data", "Return");
                    return;
                }
                // With totalAmount 1000 and a discount of 100, Sum becomes 900; tender lines
                // already entered are kept.
                Sum = totalAmount - discount;
                // Re-totals the existing tenders against the new Sum.
                GroupWiseData();
            });
            // A lot promotion running now whose bill value (TotalBIllDiscount) the bill reaches is
            // applied as the bill's discount: DiscValue percent, or DiscValue off for a value offer.
            LotApplyCommand = new Command(() =>
            {
                // A promotion with no TotalBIllDiscount counts as needing 0, so it matches any
                // bill. Among the matches, the one with the earliest FromDate wins.
                var promo = FlexiLocalDBController.promoLotList.Where(a => a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)
                    && totalAmount >= Convert.ToDecimal(string.IsNullOrWhiteSpace(a.TotalBIllDiscount) ? "0" : a.TotalBIllDiscount)).OrderBy(a => a.FromDate).FirstOrDefault();
                if (promo != null)
                {
                    // Any offer type other than "value", compared without case, is treated as a
                    // percentage.
                    IsDiscountofPercentageorValue = promo.OfferType.ToLower() != "value";
                    DiscountApplyText = promo.DiscValue;
                    // Applied through DiscountApplyCommand, so the same range check and
                    // re-totalling apply. For example, a bill of 1200, a 1000 threshold and a 5
                    // percent offer give 60 off and a Sum of 1140.
                    DiscountApplyCommand.Execute(null);
                }
            });
            BackCommand = new Command(async () =>
            {
                // The subscription is dropped before leaving, so tenders sent afterwards do not
                // reach this model.
                MessagingCenter.Unsubscribe<string, PaymentDetails>(this, "PopupPaymentMode");
                await Application.Current.MainPage.Navigation.PopModalAsync();
            });
            // Cancel drops the tender lines entered so far; Back leaves the page.
            CancelCommand = new Command(() =>
            {
                // Only the tender lines go; Sum and any discount stay as they are.
                BillTransactionList.Clear();
                GroupWiseData();
            });
            // Rebuilds the payment lists from the stored payment modes, as the bill constructor
            // does.
            LoadItemsCommand = new Command(LoadPaymentModes);
            // The items popup gets the cart lines this model holds.
            ItemsListVisbleCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new PaymentItemsPopup(new PaymentItemsModel(paymentItems))));
            // The schemes popup gets the promotion lines collected by the bill constructor.
            SchemesViewCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new SchemesViewPopup(new SchemesPopupViewModel(schemesPromoData))));
        }

        /// <summary>
        /// Only the sender of the "GotoCardCenter" message; strSource names who sent it.
        /// </summary>
        public FlexiSalesPaymentModel(string strSource) : this()
        {
        }

        /// <summary>
        /// The bill of the sales screen: strTotal is its total, lstSelectedItems its lines,
        /// lstVoidItems the lines voided on it.
        /// </summary>
        public FlexiSalesPaymentModel(string strTotal, ObservableCollection<CartItem> lstSelectedItems, ObservableCollection<CartItem> lstVoidItems, CustomerMasterLocal selecteCustomer) : this()
        {
            try
            {
                // The sales screen's collections are kept by reference, not copied.
                paymentItems = lstSelectedItems;
                voidItems = lstVoidItems;
                SelectedCustomer = selecteCustomer;
                // totalAmount keeps the bill as received; DiscountApplyCommand and BillLine both
                // read it. A strTotal that is not a number throws, and the catch below leaves Sum
                // at 0 and subscribes to nothing.
                totalAmount = Convert.ToDecimal(strTotal);
                Sum = totalAmount;
                // The payment lists are loaded before GroupWiseData, so they are in place when the
                // balance first shows.
                LoadPaymentModes();
                // Only lines carrying a promotion type become scheme entries.
                foreach (var item in lstSelectedItems.Where(a => !string.IsNullOrWhiteSpace(a.ItemPromoType)))
                {
                    // The discount is stored as text with two decimals, the form in which the
                    // schemes popup and FormatSchemes print it.
                    schemesPromoData.Add(new PromoData { Description = item.LongDesc, Qty = item.ItemCount.ToString(), Promo = item.ItemPromoType, DiscAmount = item.PromoDiscAmount.ToString("0.00") });
                }
                // The schemes button shows only when at least one line carries a promotion.
                SchemeButtonVisibility = schemesPromoData.Count > 0;
                // With nothing tendered yet, BalanceAmount and TotalEnterValue both equal Sum: a
                // bill of 500 shows 500 owed.
                GroupWiseData();
                // The payment option popup sends each tender it takes (card, wallet, credit, voucher).
                MessagingCenter.Subscribe<string, PaymentDetails>(this, "PopupPaymentMode", (sender, details) =>
                {
                    try
                    {
                        // The payment code of the message is matched without case; a null code
                        // throws and is only logged.
                        var mode = FlexiLocalDBController.PaymentModesList.Where(a => a.Code.ToLower() == details.PaymentCode.ToLower()).FirstOrDefault();
                        // A credit tender carries a customer code. The code is kept for SaveBill,
                        // which then files the bill under that customer.
                        if (!string.IsNullOrWhiteSpace(details.CustomerCode))
                        {
                            CreditCustMobileNo = details.PhoneNo;
                            creditCustomerCode = details.CustomerCode;
                        }
                        // An empty card number is stored as "0", which InvoicePrinter treats as
                        // having no card and does not print.
                        AddTender(mode, Convert.ToDecimal(details.Amount), string.IsNullOrWhiteSpace(details.CardNo) ? "0" : details.CardNo);
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Lordalia Payment", "Exception at PopupPaymentMode with error : " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                // Any failure while setting up the bill is only logged, and the page then opens
                // with whatever was set before it.
                AuditController.AuditLog("Lordalia Payment", "Exception at FlexiSalesPaymentModel constructor with error : " + ex.Message);
            }
        }
        #endregion

        #region Tender lines
        /// <summary>
        /// Fills the payment group list and the card, voucher and wallet lists from the POS's
        /// payment modes.
        /// </summary>
        private void LoadPaymentModes()
        {
            // A snapshot of the stored modes; the lists built below do not follow later changes to
            // it.
            var modes = FlexiLocalDBController.PaymentModesList.ToList();
            // One row per payment group, taken from the first mode of that group in list order and
            // named after the group. For example, Visa and Master in "Card" plus a Cash mode give
            // two rows, "Card" with Visa's code and "Cash".
            PaymentTyeList = new ObservableCollection<PaymentModeResponse>(modes.GroupBy(a => a.PayGroup).Select(g => ToResponse(g.First(), g.Key)));
            // The card, voucher and wallet lists keep each mode's own name and match the group
            // without case.
            PaymentTyeListFilterCard = new ObservableCollection<PaymentModeResponse>(modes.Where(a => a.PayGroup.ToLower() == "card").Select(a => ToResponse(a, a.Name)));
            PaymentTyeListFilterVoucher = new ObservableCollection<PaymentModeResponse>(modes.Where(a => a.PayGroup.ToLower() == "voucher").Select(a => ToResponse(a, a.Name)));
            PaymentTyeListFilterWallet = new ObservableCollection<PaymentModeResponse>(modes.Where(a => a.PayGroup.ToLower() == "wallet").Select(a => ToResponse(a, a.Name)));
        }

        private static PaymentModeResponse ToResponse(PaymentModeLocal mode, string strName)
        {
            // Every row starts with the text "0" as its typed amount.
            return new PaymentModeResponse { Code = mode.Code, Name = strName, PayGroup = mode.PayGroup, CurrCode = mode.CurrCode, LocCode = mode.LocCode, FontIcon = mode.FontIcon, ImageUrl = mode.ImageUrl, ColorCode = mode.ColorCode, CurrencyType = App.CurrencyType, PaymentTypeTotal = "0" };
        }

        /// <summary>
        /// Adds a tender line, one per payment mode: an earlier line of the mode is taken into the
        /// new one. What the line pays beyond the amount still owed is its change.
        /// </summary>
        private void AddTender(PaymentModeLocal mode, decimal amount, string strCardNo)
        {
            // Only one tender line is allowed per payment mode, matched by code without case.
            var existing = BillTransactionList.Where(a => a.BillType.ToLower() == mode.Code.ToLower()).FirstOrDefault();
            if (existing != null)
            {
                // An earlier line of the mode is merged in: Cash 200 followed by Cash 100 leaves a
                // single Cash line of 300.
                amount = amount + Convert.ToDecimal(existing.Amount);
                BillTransactionList.Remove(existing);
            }
            // The amount still owed is measured after removing the merged line. With Sum 500, a
            // Card line of 250 and a new Cash line of 300, the amount owed is 250 and the Cash
            // line's TenderChange is 50.
            decimal due = Sum - BillTransactionList.Sum(a => Convert.ToDecimal(a.Amount));
            BillTransactionList.Add(new BillTransaction
            {
                BillType = mode.Code,
                BillName = mode.Name,
                CurrencyCode = mode.CurrCode,
                CurrencyType = App.CurrencyType,
                CardNo = strCardNo,
                DeleteFontIcon = "\uF014",
                Amount = amount.ToString(),
                TenderChange = amount > due ? (amount - due).ToString() : "0"
            });
            // The change of lines added earlier is not recomputed; only the totals are.
            GroupWiseData();
        }

        /// <summary>
        /// Totals the tender lines: what is still owed (BalanceAmount, also the amount the next
        /// tender starts from) and the change when they pay more than Sum.
        /// </summary>
        public void GroupWiseData()
        {
            // Tender amounts are stored as text and parsed again on every total.
            decimal paid = BillTransactionList.Sum(a => Convert.ToDecimal(a.Amount));
            // The balance never goes below zero. With Sum 500 and 550 paid, BalanceAmount is 0.
            BalanceAmount = Sum > paid ? Sum - paid : 0;
            // The amount field of the next tender starts from what is still owed.
            TotalEnterValue = BalanceAmount;
            // With Sum 500 and 550 paid, TenderChangeAmount is 50 and the change line is shown.
            TenderChangeAmount = paid > Sum ? paid - Sum : 0;
            ChangeAmountVisible = TenderChangeAmount > 0;
            // The payment list is disabled once nothing is owed.
            PaymentListEnable = BalanceAmount > 0;
        }

        /// <summary>
        /// The page handlers call this after adding a tender line: the other lines then leave a new
        /// balance, which is totalled again.
        /// </summary>
        public void ChangeOtherItemsColor(BillTransaction item)
        {
            // Only re-totals, so that the balance reflects every line now in the list.
            GroupWiseData();
        }

        /// <summary>
        /// The tapped payment mode becomes the selected one.
        /// </summary>
        public void ChangePaymentItemColor(PaymentModeResponse item)
        {
            // Only the selection changes; no totals are recomputed.
            SelectedPaymentModeResponse = item;
        }

        public void OnDelete(BillTransaction item)
        {
            // Removing a line leaves the stored change of the other lines as it was; only the
            // totals are recomputed.
            BillTransactionList.Remove(item);
            GroupWiseData();
        }

        /// <summary>
        /// Looks up the credit customer of CreditCustMobileNo on the server: name and available
        /// credit balance.
        /// </summary>
        public async void GetCreditCustomerDetails()
        {
            try
            {
                // The credit button stays disabled on every failure path and is enabled again only
                // when a customer is found.
                CreditCashButtonEnableDisable = false;
                // Only a minimum length of 10 is checked here.
                if (string.IsNullOrEmpty(CreditCustMobileNo) || CreditCustMobileNo.Length < 10)
                {
                    pv.PopupAlertMethod("Info", "Please Enter 10 Digit Valid Mobile Number.", "Return");
                    return;
                }
                // Being offline and the server being unreachable share one message.
                if (!CrossConnectivity.Current.IsConnected || !await CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000))
                {
                    pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                    return;
                }
                FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                HttpResponseMessage response = await new HttpClient().GetAsync(new Uri(Constants.ApplicationURL + "/api/CustomerAPI/Get?zumo-api-version=2.0.0&MobileNo=" + CreditCustMobileNo));
                // As in CreditReceiptViewModel, the body is a JSON string holding JSON, so it is
                // unwrapped first and then parsed as a list.
                string outputMessage = JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync());
                // An empty list gives null and the invalid-number alert.
                CustomerDetails customer = JsonConvert.DeserializeObject<List<CustomerDetails>>(outputMessage).FirstOrDefault();
                if (customer == null)
                {
                    pv.PopupAlertMethod("Info", "Please Enter Valid Mobile Number.", "Return");
                    return;
                }
                // The customer's first name and server balance are shown for the credit tender.
                CreditCustName = customer.FirstName;
                CreditCustBalance = customer.AvailableBalance;
                CreditCashButtonEnableDisable = true;
                // Once a customer is found, the lookup button stays disabled in this model.
                GetCreditCustDetailsBtnEnableDisable = false;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Payment", "Exception at GetCreditCustomerDetails with error : " + ex.Message);
            }
        }
        #endregion

        #region Bill
        /// <summary>
        /// The customer of a credit tender; the bill is theirs.
        /// </summary>
        private string creditCustomerCode;

        /// <summary>
        /// Saves the paid bill under the POS counter's next bill number not yet used: its BillMast
        /// row (UpdateMaster "N": the next masters download uploads it), a BillTran row per cart
        /// line, sub-item ("CCMB-" and the line's SKU) and voided line, a BillPay row per tender
        /// line. The counter moves on, the SOD row takes the bill into its bill range and a credit
        /// tender into its credit amount; then the kitchen tickets (POS with KOTPrint, one per
        /// kitchen section) and the receipt are printed.
        /// </summary>
        private async Task SaveBill()
        {
            // Bill numbering, the master row and the payment rows all take the location, user and
            // POS from the logged-in user.
            var user = FlexiLocalDBController.UserInfo;
            // The next bill number not yet used on this POS counter, worked out by the sales
            // screen's model.
            var objPos = await FlexiSalesMainNewModel.NextBillNo();
            int intBillNo = Convert.ToInt32(objPos.BillNo);
            // The counter is stored before any bill row is written, so if a later step throws,
            // this number stays taken.
            await FlexiLocalDBController.Instance.UpdateTransactionPOSCounter(objPos);

            DateTime dtBill = DateTime.Now;
            int intPosNo = Convert.ToInt32(user.POSNo);
            // The discount of this page, shared out over the sold lines: a bill of 1000 with Sum
            // 900 gives 100.
            decimal decDiscount = totalAmount - Sum;
            var lstBillTran = new List<BillTran>();
            // Sold lines come first and then voided ones, each tagged with the void flag it is
            // saved with.
            foreach (var item in paymentItems.Select(a => (Item: a, Void: "N")).Concat(voidItems.Select(a => (Item: a, Void: "Y"))))
            {
                // Voided lines take no share of the discount.
                var line = BillLine(item.Item.SkuCode, item.Item.ItemCount, item.Item.SelectedItemPrice, item.Void == "N" ? decDiscount : 0);
                line.EanCode = item.Item.EanCode;
                // The cart's own price, MRP, discount, promotion and batch values replace those
                // BillLine read from the SKU.
                line.SalePrice = Convert.ToDecimal(item.Item.ItemPrice);
                line.MRP = Convert.ToDecimal(item.Item.MRP);
                line.MdiscountPercent = item.Item.MdiscountPercent;
                line.MdiscountAmount = item.Item.MdiscountAmount;
                line.VoidFlag = item.Void;
                line.PromoCode = item.Item.PromoCode;
                line.PromoType = item.Item.ItemPromoType;
                // A promotion line is flagged "Y", which makes InvoicePrinter add the schemes
                // placeholder.
                line.PromoCondition = string.IsNullOrWhiteSpace(item.Item.ItemPromoType) ? null : "Y";
                line.FreeQty = item.Item.FreeQty;
                line.PromoDiscAmt = item.Item.PromoDiscAmount;
                line.LineNo = item.Item.LineNo;
                line.BatchNo = item.Item.BatchNo;
                lstBillTran.Add(line);
                // Sub-line numbers restart for each cart line, so its add-ons are numbered 1, 2
                // and so on under the same LineNo.
                int intSubLineNo = 0;
                foreach (var sub in item.Item.SubItemList ?? new ObservableCollection<CMYSUBItemDisplay>())
                {
                    // Only priced add-ons count in the cart total (FlexiSalesMainNewModel.CalculateTotal).
                    bool priced = !string.IsNullOrWhiteSpace(sub.CmyType) && sub.CmyType != "###" && sub.CmyType.ToLower() != "combi" && sub.CyoSUBItemGroupMode.ToLower() != "bogo";
                    // An unpriced add-on is saved with amount 0, which also gives it no GST and no
                    // share of the discount.
                    var subLine = BillLine(sub.SubSKUCode, sub.Qty, priced ? sub.Price : 0, item.Void == "N" ? decDiscount : 0);
                    subLine.VoidFlag = item.Void;
                    // The parent SKU in MenuType links each add-on row to its line.
                    subLine.MenuType = "CCMB-" + item.Item.SkuCode;
                    subLine.LineNo = item.Item.LineNo;
                    // Sub-lines share the parent's LineNo and differ only by SubLineNo.
                    subLine.SubLineNo = ++intSubLineNo;
                    lstBillTran.Add(subLine);
                }
            }
            // The fields common to every row, sold, voided or add-on, are set in one pass.
            foreach (var line in lstBillTran)
            {
                line.TenantId = user.TenantID;
                line.LocCode = user.LocCode;
                line.BillNo = intBillNo;
                line.BillDate = dtBill;
                line.PosMachineNo = intPosNo;
                line.ShiftNo = Convert.ToInt32(objPos.ShiftNo);
                line.BillMode = "Sale";
                line.ModifiedDate = dtBill;
                // With kitchen tickets on, the ticket number is the bill number and the SKU's
                // kitchen section, for example "42-K1"; an SKU that is not found gives "42-".
                line.KOTNO = objPos.KOTPrint ? intBillNo + "-" + FlexiLocalDBController.Instance.GetSingleSKUFull(line.SkuCode)?.KitSectionCode : "";
            }
            // Only sold lines feed the tax totals and the kitchen tickets.
            var lstSold = lstBillTran.Where(a => a.VoidFlag == "N").ToList();
            // A credit tender's customer comes first, then the customer from the sales screen,
            // else an empty code.
            string strCustCode = creditCustomerCode ?? SelectedCustomer?.CustCode ?? "";
            // The discount percent is the discount over the gross total: 100 off 1000 gives 10; a
            // zero total gives 0.
            var objBillMast = new BillMast
            {
                LocCode = user.LocCode, PosMachineNo = intPosNo, UserId = user.UserId, BillNo = intBillNo, BillPrefix = objPos.BillPrefix, Counter = user.POSNo,
                BillDate = dtBill, BillMode = "Sale", CusCode = strCustCode, CustomerCode = strCustCode, GrossTotal = totalAmount, NettTotal = Sum,
                CGSTVal = lstSold.Sum(a => a.CGSTVal), SGSTVal = lstSold.Sum(a => a.SGSTVal), TaxAmount = lstSold.Sum(a => a.GstAmount.Value),
                MdiscountAmount = decDiscount, MdiscountPer = totalAmount == 0 ? 0 : Math.Round(decDiscount * 100 / totalAmount, 2), RoundOffAmount = 0
            };
            // SubTotal and TaxValue are both the net amount without the tax it includes: a Sum of
            // 900 with tax of 120 gives 780.
            objBillMast.SubTotal = objBillMast.TaxValue = Sum - objBillMast.TaxAmount;
            // One payment row per tender line, carrying that line's change.
            var lstBillPay = BillTransactionList.Select(a => new BillPay
            {
                LocCode = user.LocCode, PosMachineNo = intPosNo, UserId = user.UserId, BillNo = intBillNo, BillDate = dtBill, PaymentCode = a.BillType,
                CurrencyCode = a.CurrencyCode, CardNo = a.CardNo, Amount = Convert.ToDecimal(a.Amount), TenderedChange = a.TenderChange
            }).ToList();
            // The local writes are plain calls, not awaited.
            FlexiLocalDBController.Instance.BillMastLocalInsertUpdate(objBillMast);
            FlexiLocalDBController.Instance.BillTranLocalInsertUpdate(lstBillTran);
            FlexiLocalDBController.Instance.BillPayLocalInsertUpdate(lstBillPay);
            AuditController.AuditLog("Lordalia Payment", "Bill " + intBillNo + " saved with total " + Sum.ToString("0.00"));

            // The start-of-day row of this user, location and POS collects the bill range and
            // credit sales.
            var sod = await FlexiDBController.DefaultManager.SODUserSummaryDetail(user.LocCode, user.UserId, user.POSNo);
            // A BillNoStart of 0 means no bill yet today, so only the first bill sets it.
            sod.BillNoStart = sod.BillNoStart == 0 ? intBillNo : sod.BillNoStart;
            // Every bill moves the end of the range to its number.
            sod.BillNoEnd = intBillNo;
            // Only payments whose mode is in the credit group count: Credit 300 and Cash 200 add
            // 300.
            sod.CreditAmount += lstBillPay.Where(a => FlexiLocalDBController.PaymentModesList.Any(m => m.Code == a.PaymentCode && m.PayGroup.ToLower() == "credit")).Sum(a => a.Amount);
            await FlexiDBController.DefaultManager.InsertUpdateCreditAmtInSODUserSummary(sod);

            // Kitchen tickets print before the receipt and only for sold lines.
            if (objPos.KOTPrint)
            {
                new KotBillReprintViewModel().PrintKOT(lstSold, objPos);
            }
            // The receipt is printed last, so a printing problem cannot undo the saved bill.
            await PrintBill(objPos, objBillMast, lstBillTran, lstBillPay);
        }

        /// <summary>
        /// A bill line of strSkuCode: decQty for decAmount (GST included), its share of the bill's
        /// discount decDiscount, and the GST the rest includes at the SKU's CGST and SGST rates.
        /// </summary>
        private BillTran BillLine(string strSkuCode, decimal decQty, decimal decAmount, decimal decDiscount)
        {
            // An SKU that is not found gives GST rates of 0 and null SKU fields.
            var sku = FlexiLocalDBController.Instance.GetSingleSKUFull(strSkuCode);
            // Rates stored as empty text count as 0.
            decimal cgstPer = string.IsNullOrWhiteSpace(sku?.CGSTPerc) ? 0 : Convert.ToDecimal(sku.CGSTPerc);
            decimal sgstPer = string.IsNullOrWhiteSpace(sku?.SGSTPerc) ? 0 : Convert.ToDecimal(sku.SGSTPerc);
            // The line's share of the discount is proportional to its amount: 236 of a 1000 bill
            // with 100 off takes 23.60.
            decimal overall = totalAmount == 0 ? 0 : Math.Round(decAmount * decDiscount / totalAmount, 2);
            // The GST is taken out of the line's discounted amount, which already includes it. At
            // 9 and 9 percent, 236 with no discount gives 18.00 of CGST and 18.00 of SGST; 212.40
            // gives 16.20 of each.
            decimal cgstVal = Math.Round((decAmount - overall) * cgstPer / (100 + cgstPer + sgstPer), 2);
            decimal sgstVal = Math.Round((decAmount - overall) * sgstPer / (100 + cgstPer + sgstPer), 2);
            // SalePrice is the price of one unit, rounded to two decimals; a quantity of 0 keeps
            // the whole amount.
            return new BillTran
            {
                SkuCode = strSkuCode, PluCode = strSkuCode, EanCode = sku?.EanCode, HG_Code = sku?.HGCode, Qty = (float)decQty,
                Price = decAmount, SalePrice = decQty == 0 ? decAmount : Math.Round(decAmount / decQty, 2), MRP = sku?.MRPItem, MdiscountPercent = 0, MdiscountAmount = 0,
                VoidFlag = "N", Gst = sku?.TaxCode, GstDesc = sku?.TaxDesc, GstPercent = cgstPer + sgstPer, GstAmount = cgstVal + sgstVal, OverallDiscAmt = overall,
                OfferType = "", CGSTPer = cgstPer, CGSTVal = cgstVal, SGSTPer = sgstPer, SGSTVal = sgstVal, HSNCode = sku?.HSNCode, MenuType = "",
                CostPrice = sku?.CostPriceItem, KOTNO = "", BatchNo = ""
            };
        }

        /// <summary>
        /// Prints the receipt of the bill when the POS prints bills (PrintBillEnable), on the
        /// printer of the printer settings: TenantAPIURLInfo.PrinterType "n" network, "b" Bluetooth,
        /// "u" USB, in its PrinterColumn columns (30, else 40), in the POS's bill format.
        /// </summary>
        private async Task PrintBill(TransactionPOSCounterLocal objPos, BillMast objBillMast, List<BillTran> lstBillTran, List<BillPay> lstBillPay)
        {
            // The setting is text compared with "true" without case.
            if (objPos.PrintBillEnable.ToLower() != "true")
            {
                return;
            }
            var varPrinterSettings = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
            // Without a printer type, nothing is printed and the user is told.
            if (string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
            {
                pv.PopupAlertMethod("Required", "Printer settings required,Unable to print bill", "Return");
                return;
            }
            // Any column setting other than "30" prints in 40 columns.
            string columntype = varPrinterSettings.PrinterColumn == "30" ? "30" : "40";
            var varPrintBillMaster = new PrintBillContentMast();
            var varStore = await FlexiDBController.DefaultManager.GetStoreFranchiseeAsync(objBillMast.LocCode);
            // The saving over MRP counts sold lines whose MRP is above their unit price: MRP 60
            // times quantity 2 against a line price of 100 gives 20.
            decimal decSaved = lstBillTran.Where(a => a.VoidFlag == "N" && a.MRP > a.SalePrice).Sum(a => a.MRP.Value * Convert.ToDecimal(a.Qty) - a.Price.Value);
            // gstLines has to be filled before FormatItems reads it.
            CalculateCGSTVal(paymentItems);
            // The receipt's customer is the saved bill's, as on its reprint.
            SelectedCustomer = FlexiLocalDBController.Instance.CustomerMasterLocalCustCode(objBillMast.CustomerCode);
            // InvoicePrinter also stores the POS's bill template in varPrintBillMaster, which the
            // switch below reads. The discount passed is zero because the bill master already
            // carries it.
            string strBill = InvoicePrinter(objPos, varPrintBillMaster, varStore.FirstOrDefault(), objBillMast, lstBillTran, lstBillPay, BillTransactionList.ToList(), decimal.Zero, decSaved, Convert.ToInt32(columntype));
            // Any other template, or none, leaves the text as InvoicePrinter built it.
            switch (varPrintBillMaster.FormatId?.ToLower())
            {
                case "format1": strBill = columntype == "30" ? Format1Column30Printer(strBill, paymentItems) : Format1Column40Printer(strBill, paymentItems); break;
                case "format2": strBill = columntype == "30" ? Format2Column30Printer(strBill, paymentItems) : Format2Column40Printer(strBill, paymentItems); break;
                case "format3": strBill = columntype == "30" ? Format3Column30Printer(strBill, paymentItems) : Format3Column40Printer(strBill, paymentItems); break;
                case "format4": strBill = columntype == "30" ? Format4Column30Printer(strBill, paymentItems) : Format4Column40Printer(strBill, paymentItems); break;
                case "format5": strBill = columntype == "30" ? Format5Column30Printer(strBill, paymentItems) : Format5Column40Printer(strBill, paymentItems); break;
                case "format6": strBill = columntype == "30" ? Format6Column30Printer(strBill, paymentItems) : Format6Column40Printer(strBill, paymentItems); break;
            }
            // Always applied, so the schemes placeholder is either filled or removed.
            strBill = columntype == "30" ? SchemeFormat1Column30Printer(strBill, schemesPromoData) : SchemeFormat1Column40Printer(strBill, schemesPromoData);
            // A printer type other than "n", "b" or "u" prints nothing and reports no error.
            string strWhatHappend = "success";
            // The printer type is matched without case.
            switch (varPrinterSettings.PrinterType.ToLower())
            {
                case "n": strWhatHappend = DependencyService.Get<IPrinter>().Print(varPrinterSettings.NetworkPrinterAddress, varPrinterSettings.NetworkPrinterPort, strBill); break;
                case "b": strWhatHappend = DependencyService.Get<IBluetooth>().Bluetooth(varPrinterSettings.BultoothAddress, strBill); break;
                case "u":
                    // The bill barcode as the USB printer takes it: the bill number's length, then day,
                    // month, POS and bill number in 12 digits.
                    strWhatHappend = await DependencyService.Get<IPrinter>().PrintUSBPrinter(strBill, objBillMast.BillNo.ToString().Length + new PrinterAlignments().AlignRightWithchar(DateTime.Now.ToString("ddMM") + objPos.PosNo + objBillMast.BillNo, 12, "0"));
                    break;
            }
            // Any answer other than "success" is logged and shown; the bill stays saved.
            if (strWhatHappend != "success")
            {
                AuditController.AuditLog("Lordalia Payment", "Unable Print a bill  due to " + strWhatHappend);
                pv.PopupAlertMethod("OOPS", "Unable Print a bill  due to " + strWhatHappend, "OK");
            }
        }
        #endregion

        #region Receipt
        /// <summary>
        /// Each bill line with its CGST and SGST rates and its taxable value (the line amount
        /// without the GST it includes); CalculateCGSTVal fills it for the item formatters.
        /// </summary>
        private List<(CartItem Item, decimal CGSTPer, decimal SGSTPer, decimal Taxable)> gstLines = new List<(CartItem Item, decimal CGSTPer, decimal SGSTPer, decimal Taxable)>();

        /// <summary>
        /// The GST of the lines from their SKUs' CGST and SGST rates; line amounts include it.
        /// </summary>
        public void CalculateCGSTVal(ObservableCollection<CartItem> lstItems)
        {
            // Cleared on every call, so only the lines passed last are used.
            gstLines.Clear();
            foreach (var item in lstItems)
            {
                var sku = FlexiLocalDBController.Instance.GetSingleSKUFull(item.SkuCode);
                decimal cgstPer = string.IsNullOrWhiteSpace(sku?.CGSTPerc) ? 0 : Convert.ToDecimal(sku.CGSTPerc);
                decimal sgstPer = string.IsNullOrWhiteSpace(sku?.SGSTPerc) ? 0 : Convert.ToDecimal(sku.SGSTPerc);
                // The taxable value is the line amount without the GST it includes: 236 at 9 and 9
                // percent gives 200.00.
                gstLines.Add((item, cgstPer, sgstPer, Math.Round(item.SelectedItemPrice * 100 / (100 + cgstPer + sgstPer), 2)));
            }
        }

        /// <summary>
        /// The receipt's header, bill details, totals, payments, footer and bill barcode in
        /// intColumns columns. The line "items :1" marks where the FormatN printers put the item
        /// lines, "scheme :1" (bills with promotion lines) where the scheme printers put the
        /// schemes. objBillMast receives the receipt format: the POS's bill template.
        /// </summary>
        public string InvoicePrinter(TransactionPOSCounterLocal objPos, PrintBillContentMast objBillMast, StoreFranchisee objStore, BillMast objBillMaster, List<BillTran> lstBillTran, List<BillPay> lstBillPay, List<BillTransaction> lstTransactions, decimal decDiscount, decimal decSaved, int intColumns)
        {
            // The bill template is returned to the caller through objBillMast, which is what
            // PrintBill's switch reads.
            objBillMast.FormatId = objPos.BillTemplate;
            var obja = new PrinterAlignments();
            // Two equal halves and four quarters of the line width: 40 columns give 20 and 10.
            int intHalf = intColumns / 2;
            // Used for the right-aligned amount columns of totals and payments.
            int intWidth = intColumns / 4;
            // The dashed rule is as wide as the paper and ends with its own line break.
            string strRule = new string('-', intColumns) + Environment.NewLine;
            var sb = new StringBuilder();
            sb.Append(obja.AlignCentre(FlexiLocalDBController.tenantInfo.CompanyName, intColumns) + Environment.NewLine);
            sb.Append(obja.AlignCentre(FlexiLocalDBController.UserInfo.LocName, intColumns) + Environment.NewLine);
            // Empty address lines are left out.
            foreach (var address in new[] { FlexiLocalDBController.UserInfo.Address1, FlexiLocalDBController.UserInfo.Address2, FlexiLocalDBController.UserInfo.Address3 }.Where(a => !string.IsNullOrWhiteSpace(a)))
            {
                sb.Append(obja.AlignCentre(address, intColumns) + Environment.NewLine);
            }
            // Without store details, the GSTIN and FL No lines are left out.
            if (objStore != null)
            {
                sb.Append(obja.AlignCentre("GSTIN : " + objStore.GSTNo, intColumns) + Environment.NewLine);
                if (!string.IsNullOrWhiteSpace(objStore.FLNo))
                {
                    sb.Append(obja.AlignCentre("FL No : " + objStore.FLNo, intColumns) + Environment.NewLine);
                }
            }
            sb.Append(obja.AlignCentre("Tax Invoice", intColumns) + Environment.NewLine);
            sb.Append(strRule);
            // In 40 columns the bill number takes the left 20 and the POS the right 20.
            sb.Append(Row(intColumns, intHalf, "Bill No : " + objBillMaster.BillNo, "POS : " + objPos.PosNo));
            sb.Append(Row(intColumns, intHalf, "Date : " + objBillMaster.BillDate?.ToString("dd-MM-yyyy HH:mm")));
            sb.Append(Row(intColumns, intHalf, "User : " + objBillMaster.UserId));
            // The customer block prints only when a customer is set.
            if (SelectedCustomer != null)
            {
                sb.Append(Row(intColumns, intHalf, "Customer : " + SelectedCustomer.FirstName));
                sb.Append(Row(intColumns, intHalf, "Ph : " + SelectedCustomer.MobileNo));
            }
            sb.Append(strRule);
            // FormatItems replaces this whole line, line break included.
            sb.Append("items :1" + Environment.NewLine);
            sb.Append(strRule);
            sb.Append(Row(intColumns, intWidth, "Gross Total", objBillMaster.GrossTotal.ToString("0.00")));
            // Printed only when the total discount is not zero.
            if (objBillMaster.MdiscountAmount + decDiscount != 0)
            {
                sb.Append(Row(intColumns, intWidth, "Discount", (objBillMaster.MdiscountAmount + decDiscount).ToString("0.00")));
            }
            // A missing round-off counts as zero and is not printed.
            if ((objBillMaster.RoundOffAmount ?? 0) != 0)
            {
                sb.Append(Row(intColumns, intWidth, "Round Off", objBillMaster.RoundOffAmount.Value.ToString("0.00")));
            }
            sb.Append(Row(intColumns, intWidth, "Net Total", objBillMaster.NettTotal.ToString("0.00")));
            sb.Append(strRule);
            // One line per tender, with its card number below it when one is known.
            foreach (var tender in lstTransactions)
            {
                sb.Append(Row(intColumns, intWidth, tender.BillName, Convert.ToDecimal(tender.Amount).ToString("0.00")));
                // "0" stands for no card, as AddTender stores it.
                if (!string.IsNullOrWhiteSpace(tender.CardNo) && tender.CardNo != "0")
                {
                    sb.Append(Row(intColumns, intWidth, "Card No : " + tender.CardNo));
                }
            }
            // The change printed is the sum of the change stored on each tender line.
            decimal decChange = lstTransactions.Sum(a => Convert.ToDecimal(a.TenderChange));
            if (decChange > 0)
            {
                sb.Append(Row(intColumns, intWidth, "Change", decChange.ToString("0.00")));
            }
            sb.Append(strRule);
            if (decSaved > 0)
            {
                sb.Append(obja.AlignCentre("You saved " + decSaved.ToString("0.00") + " on MRP", intColumns) + Environment.NewLine);
            }
            // The schemes placeholder is added only when some bill line is flagged as a promotion.
            if (lstBillTran.Any(a => (a.PromoCondition ?? "").ToLower() == "y"))
            {
                sb.Append("scheme :1" + Environment.NewLine);
            }
            sb.Append(obja.AlignCentre("Thank You", intColumns) + Environment.NewLine);
            // The bill barcode as the bill lists' scanners read it and the USB print's reportInfo
            // has it: the bill number's length, then day, month, POS and bill number in 12 digits;
            // GS H 2 prints it under the bars, GS k 73 as a Code 128 barcode.
            string strBarcode = objBillMaster.BillNo.ToString().Length + obja.AlignRightWithchar(DateTime.Now.ToString("ddMM") + objPos.PosNo + objBillMaster.BillNo, 12, "0");
            // The byte after GS k 73 holds the length of "{B" plus the barcode text, that is the
            // text's length plus 2.
            sb.Append(Convert.ToChar(29) + "H" + Convert.ToChar(2) + Convert.ToChar(29) + "k" + Convert.ToChar(73) + Convert.ToChar(strBarcode.Length + 2) + "{B" + strBarcode + Environment.NewLine);
            // Four empty lines before the cut.
            sb.Append(Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine);
            // ESC m: the paper cut, as on the kitchen tickets.
            sb.Append(Convert.ToChar(27) + "m");
            return sb.ToString();
        }

        /// <summary>
        /// Each wrapper fixes one receipt format and one width, 30 or 40 columns.
        /// </summary>
        public string Format1Column30Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 1, 30); }
        public string Format1Column40Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 1, 40); }
        public string Format2Column30Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 2, 30); }
        public string Format2Column40Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 2, 40); }
        public string Format3Column30Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 3, 30); }
        public string Format3Column40Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 3, 40); }
        public string Format4Column30Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 4, 30); }
        public string Format4Column40Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 4, 40); }
        public string Format5Column30Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 5, 30); }
        public string Format5Column40Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 5, 40); }
        public string Format6Column30Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 6, 30); }
        public string Format6Column40Printer(string strBillContent, ObservableCollection<CartItem> lstItems) { return FormatItems(strBillContent, lstItems, 6, 40); }
        public string SchemeFormat1Column30Printer(string strBillContent, List<PromoData> lstSchemes) { return FormatSchemes(strBillContent, lstSchemes, 30); }
        public string SchemeFormat1Column40Printer(string strBillContent, List<PromoData> lstSchemes) { return FormatSchemes(strBillContent, lstSchemes, 40); }

        /// <summary>
        /// Puts the item lines of receipt format intFormat, then the GST summary, in place of the
        /// "items :1" line. Format 1: name and amount, "qty x rate" below; 2: name, qty, amount
        /// on one line; 3: name, then qty, rate, amount; 4: name, then MRP, rate, qty, amount;
        /// 5: name, then qty, rate, GST %, amount; 6: qty, name, amount. Combo sub-items follow
        /// their line.
        /// </summary>
        private string FormatItems(string strBillContent, ObservableCollection<CartItem> lstItems, int intFormat, int intColumns)
        {
            // The width of each right-aligned column is a quarter of the line, as in
            // InvoicePrinter.
            var obja = new PrinterAlignments();
            int intWidth = intColumns / 4;
            var sb = new StringBuilder();
            // The header row matches the item rows of the same format.
            switch (intFormat)
            {
                case 1: sb.Append(Row(intColumns, intWidth, "Item", "Amount")); break;
                case 2: sb.Append(Row(intColumns, intWidth, "Item", "Qty", "Amount")); break;
                case 3: sb.Append(Row(intColumns, intWidth, "Item") + Row(intColumns, intWidth, "", "Qty", "Rate", "Amount")); break;
                case 4: sb.Append(Row(intColumns, intWidth, "Item") + Row(intColumns, intWidth, "", "MRP", "Rate", "Qty", "Amount")); break;
                case 5: sb.Append(Row(intColumns, intWidth, "Item") + Row(intColumns, intWidth, "", "Qty", "Rate", "GST %", "Amount")); break;
                // Format 6 and any number outside 1 to 5 use the quantity-first layout, with the
                // quantity padded to 6 characters.
                default: sb.Append(Row(intColumns, intWidth, obja.AlignLeft("Qty", 6) + "Item", "Amount")); break;
            }
            sb.Append(new string('-', intColumns) + Environment.NewLine);
            foreach (var item in lstItems)
            {
                // The quantity shows no trailing zeros: 3 prints as "3" and 2.5 as "2.5".
                string qty = item.ItemCount.ToString("0.###");
                string rate = Convert.ToDecimal(item.ItemPrice).ToString("0.00");
                string amount = item.SelectedItemPrice.ToString("0.00");
                switch (intFormat)
                {
                    // Format 1 puts "qty x rate" on a second, indented line.
                    case 1: sb.Append(Row(intColumns, intWidth, item.LongDesc, amount) + "  " + qty + " x " + rate + Environment.NewLine); break;
                    case 2: sb.Append(Row(intColumns, intWidth, item.LongDesc, qty, amount)); break;
                    case 3: sb.Append(Row(intColumns, intWidth, item.LongDesc) + Row(intColumns, intWidth, "", qty, rate, amount)); break;
                    case 4: sb.Append(Row(intColumns, intWidth, item.LongDesc) + Row(intColumns, intWidth, "", Convert.ToDecimal(item.MRP).ToString("0.00"), rate, qty, amount)); break;
                    // The GST percent is the sum of the line's two rates from gstLines, matched by
                    // reference; a line that is not there shows 0.
                    case 5: sb.Append(Row(intColumns, intWidth, item.LongDesc) + Row(intColumns, intWidth, "", qty, rate, gstLines.Where(a => a.Item == item).Sum(a => a.CGSTPer + a.SGSTPer).ToString("0.##"), amount)); break;
                    default: sb.Append(Row(intColumns, intWidth, obja.AlignLeft(qty, 6) + item.LongDesc, amount)); break;
                }
                // A line's add-ons follow it, indented, with name and quantity only.
                foreach (var sub in item.SubItemList ?? new ObservableCollection<CMYSUBItemDisplay>())
                {
                    sb.Append(Row(intColumns, intWidth, "  + " + sub.Title + " x " + sub.Qty.ToString("0.###")));
                }
            }
            // The GST summary is printed only when CalculateCGSTVal has filled gstLines.
            if (gstLines.Count > 0)
            {
                sb.Append(new string('-', intColumns) + Environment.NewLine);
                sb.Append(Row(intColumns, intWidth, "GST %", "Taxable", "CGST", "SGST"));
                // One row per total GST rate, lowest first: two lines at 18 percent with taxable
                // values 200 and 100 give 300.00, 27.00 of CGST and 27.00 of SGST.
                foreach (var rate in gstLines.GroupBy(a => a.CGSTPer + a.SGSTPer).OrderBy(a => a.Key))
                {
                    sb.Append(Row(intColumns, intWidth, rate.Key.ToString("0.##"), rate.Sum(a => a.Taxable).ToString("0.00"),
                        Math.Round(rate.Sum(a => a.Taxable * a.CGSTPer / 100), 2).ToString("0.00"), Math.Round(rate.Sum(a => a.Taxable * a.SGSTPer / 100), 2).ToString("0.00")));
                }
            }
            // The line break of the placeholder goes too, so no empty line is left where it stood.
            return strBillContent.Replace("items :1" + Environment.NewLine, sb.ToString());
        }

        /// <summary>
        /// Puts the schemes of the bill (offer, quantity and amount saved per promotion line) in
        /// place of the "scheme :1" line; with none, the line goes.
        /// </summary>
        private string FormatSchemes(string strBillContent, List<PromoData> lstSchemes, int intColumns)
        {
            int intWidth = intColumns / 4;
            var sb = new StringBuilder();
            // With no promotion lines nothing is added, and the placeholder is simply removed.
            if (lstSchemes.Count > 0)
            {
                sb.Append(new PrinterAlignments().AlignCentre("Schemes", intColumns) + Environment.NewLine);
                sb.Append(Row(intColumns, intWidth, "Offer", "Qty", "Saved"));
                foreach (var scheme in lstSchemes)
                {
                    sb.Append(Row(intColumns, intWidth, scheme.Description));
                    sb.Append(Row(intColumns, intWidth, "  " + scheme.Promo, scheme.Qty, scheme.DiscAmount));
                }
                sb.Append(new string('-', intColumns) + Environment.NewLine);
            }
            // Bill text without the placeholder comes back unchanged.
            return strBillContent.Replace("scheme :1" + Environment.NewLine, sb.ToString());
        }

        /// <summary>
        /// One receipt line: the first text left-aligned in what the others leave of intColumns,
        /// each other text right-aligned in intWidth columns.
        /// </summary>
        private static string Row(int intColumns, int intWidth, params string[] texts)
        {
            var obja = new PrinterAlignments();
            // The first text gets whatever the other columns leave: in 40 columns with a width of
            // 10, three texts give 20, 10 and 10, and a single text gets all 40. At least one text
            // is required.
            var row = new StringBuilder(obja.AlignLeft(texts[0], intColumns - intWidth * (texts.Length - 1)));
            // The other texts are right-aligned, each in its own column.
            foreach (var text in texts.Skip(1))
            {
                row.Append(obja.AlignRight(text, intWidth));
            }
            // Trailing padding is trimmed, so rows end at their last character before the line
            // break.
            return row.ToString().TrimEnd() + Environment.NewLine;
        }
        #endregion
    }
}
