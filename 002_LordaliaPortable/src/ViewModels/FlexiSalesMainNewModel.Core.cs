using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Plugin.Media.Abstractions;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// The state of the sales screen: the cart, its totals, the selected customer, the bill being
    /// cancelled or refunded, and the flags that show or hide the screen's parts.
    /// </summary>
    public partial class FlexiSalesMainNewModel : BindableBase
    {
        string sideArrowImage, userNameWithPosNo, barcodeImage, purpleImage, itemName, cartCountString, qtyentryStr, selectedMenu;
        int cartCount, count;
        decimal allQtyCount, oldItemCount, qtyentry;
        bool isEnableQtyOverrideText, itemCountAndDetailbtnVisibility, scannerEntryVisibility, editScanEntryVisibility, isdotenable;
        bool uWPVisibleScanEntry, keyboardVisibleScanEntry, androidVisibleScanEntry;
        ObservableCollection<CartItem> itemsSelected;
        CartItem staticCartItem, _oldItem;
        MediaFile _photo;
        Popup_ViewModel pv = new Popup_ViewModel();
        // The keypad key last pressed; AddItemQty logs it.
        NumberKey selectedNumber = new NumberKey();
        class NumberKey { public string Number { get; set; } }

        CustomerMasterLocal selectedCustomer;
        string scannedText, searchedText, sumString, displayItemPriceAtBottom, displayItemNameAtBottom, displayItemIndividualQty, custMobileNo, customerFontIconColor, selectedBillNo;
        decimal totalSum;
        bool boolMainListVisible, boolNumberButtonVisible, boolSelectedMainListVisible, boolItemAvailbleVisble, boolItemAvailbleInVisble, boolMainGrid;
        bool bottomItemPriceCurrencyTypeVisisbility, refundButtonEnableDisable, addCustomerenabled, billCancelEnable, billRefundEnable;

        public FlexiSalesMainNewModel()
        {
            ItemsSelected = new ObservableCollection<CartItem>();
            ItemsVoid = new ObservableCollection<CartItem>();
            SelectedCustomer = new CustomerMasterLocal();
            DesignType = FlexiLocalDBController.Instance.GetTenantAPIURLInfo()?.DesignType;
            UserNameWithPosNo = FlexiLocalDBController.UserInfo?.UserName + " - POS NO " + FlexiLocalDBController.UserInfo?.POSNo;
            ScannerEntryVisibility = true;
            ItemCountAndDetailbtnVisibility = true;
            BoolMainGrid = true;
            BoolMainListVisible = true;
            BoolSelectedMainListVisible = true;
            BoolItemAvailbleInVisble = true;
            PaymentButtonEnableDisable = true;
            AddCustomerenabled = true;
            // Each guarded action is checked against the user's access rows; the "Check..."
            // messages turn a check off.
            CheckQuantity = CheckVoid = CheckBillCancel = CheckBillRefund = CheckCreditReceipt = CheckBillReprint = CheckResumeBill = CheckHoldBill = CheckBillClearCart = true;
            MenuList = new ObservableCollection<MenuItemModel>();
            foreach (var name in new[] { "Home", "Hold Bill", "Resume Bill", "Clear Cart", "Bill Cancel", "Bill Refund", "Bill Reprint", "Credit Receipt", "KOT Bill Reprint", "KOT Printers", "Printer Settings", "Design Settings", "Weighing Machine", "Settings", "Help", "Profile", "EOD", "Log Out" })
                MenuList.Add(new MenuItemModel { MenuName = name });
            // The customer picked in the customer search (F8) becomes the sale's customer.
            MessagingCenter.Subscribe<string, CustomerMasterLocal>("LORDALIA", "SendCustomerData", (sender, customer) =>
            {
                SelectedCustomer = customer;
                CustomerFontIconColor = "#3b578f";
                CustMobileNo = customer.MobileNo;
            });
            // [cancel-refund]: cancelling the loaded bill (BillCancelNo) and refunding the scanned
            // lines of BillRefundBillNo, then "ClearSelectedItemsNew".
            BillCancelCommand = new Command(() => { });
            BillRefundCommand = new Command(() => { });
        }

        public ObservableCollection<CartItem> ItemsSelected { get { return itemsSelected; } set { itemsSelected = value; OnPropertyChanged(nameof(ItemsSelected)); } }
        /// <summary>Lines removed from the cart during this bill.</summary>
        public ObservableCollection<CartItem> ItemsVoid { get; set; }
        public CartItem StaticCartItem { get { return staticCartItem; } set { staticCartItem = value; OnPropertyChanged(nameof(StaticCartItem)); } }
        public CustomerMasterLocal SelectedCustomer { get { return selectedCustomer; } set { selectedCustomer = value; OnPropertyChanged(nameof(SelectedCustomer)); } }

        // [sale]: a code set here (scan on UWP/iOS, camera) and in SearchedText (scan on Android,
        // search icon, photo) is looked up in the local SKUs and sent as a cart line.
        public string ScannedText { get { return scannedText; } set { scannedText = value; OnPropertyChanged(nameof(ScannedText)); } }
        public string SearchedText { get { return searchedText; } set { searchedText = value; OnPropertyChanged(nameof(SearchedText)); } }
        // [sale]: an item picked from the item grid is added to the cart.
        public SKUDetailsLocal SelectedDataItem { get; set; }
        public bool NonBarcodeWeighnItem { get; set; }
        public bool Scannerentryunfocus { get; set; }
        public string DesignType { get; set; }
        public ObservableCollection<MenuItemModel> MenuList { get; set; }
        public Command SearchCommad { get; set; }
        public double ProbabilityThreshold { get; set; }

        public decimal TotalSum { get { return totalSum; } set { totalSum = value; OnPropertyChanged(nameof(TotalSum)); } }
        public string SumString { get { return sumString; } set { sumString = value; OnPropertyChanged(nameof(SumString)); } }
        public string DisplayItemPriceAtBottom { get { return displayItemPriceAtBottom; } set { displayItemPriceAtBottom = value; OnPropertyChanged(nameof(DisplayItemPriceAtBottom)); } }
        public string DisplayItemNameAtBottom { get { return displayItemNameAtBottom; } set { displayItemNameAtBottom = value; OnPropertyChanged(nameof(DisplayItemNameAtBottom)); } }
        public string DisplayItemIndividualQty { get { return displayItemIndividualQty; } set { displayItemIndividualQty = value; OnPropertyChanged(nameof(DisplayItemIndividualQty)); } }
        public bool BottomItemPriceCurrencyTypeVisisbility { get { return bottomItemPriceCurrencyTypeVisisbility; } set { bottomItemPriceCurrencyTypeVisisbility = value; OnPropertyChanged(nameof(BottomItemPriceCurrencyTypeVisisbility)); } }

        public bool BoolMainGrid { get { return boolMainGrid; } set { boolMainGrid = value; OnPropertyChanged(nameof(BoolMainGrid)); } }
        public bool BoolMainListVisible { get { return boolMainListVisible; } set { boolMainListVisible = value; OnPropertyChanged(nameof(BoolMainListVisible)); } }
        public bool BoolSelectedMainListVisible { get { return boolSelectedMainListVisible; } set { boolSelectedMainListVisible = value; OnPropertyChanged(nameof(BoolSelectedMainListVisible)); } }
        public bool BoolNumberButtonVisible { get { return boolNumberButtonVisible; } set { boolNumberButtonVisible = value; OnPropertyChanged(nameof(BoolNumberButtonVisible)); } }
        public bool BoolItemAvailbleVisble { get { return boolItemAvailbleVisble; } set { boolItemAvailbleVisble = value; OnPropertyChanged(nameof(BoolItemAvailbleVisble)); } }
        public bool BoolItemAvailbleInVisble { get { return boolItemAvailbleInVisble; } set { boolItemAvailbleInVisble = value; OnPropertyChanged(nameof(BoolItemAvailbleInVisble)); } }

        public bool PaymentButtonEnableDisable { get; set; }
        public bool RefundButtonEnableDisable { get { return refundButtonEnableDisable; } set { refundButtonEnableDisable = value; OnPropertyChanged(nameof(RefundButtonEnableDisable)); } }
        public bool AddCustomerenabled { get { return addCustomerenabled; } set { addCustomerenabled = value; OnPropertyChanged(nameof(AddCustomerenabled)); } }
        public string CustMobileNo { get { return custMobileNo; } set { custMobileNo = value; OnPropertyChanged(nameof(CustMobileNo)); } }
        public string CustomerFontIconColor { get { return customerFontIconColor; } set { customerFontIconColor = value; OnPropertyChanged(nameof(CustomerFontIconColor)); } }

        public bool CheckQuantity { get; set; }
        public bool CheckVoid { get; set; }
        public bool CheckBillCancel { get; set; }
        public bool CheckBillRefund { get; set; }
        public bool CheckCreditReceipt { get; set; }
        public bool CheckBillReprint { get; set; }
        public bool CheckResumeBill { get; set; }
        public bool CheckHoldBill { get; set; }
        public bool CheckBillClearCart { get; set; }

        /// <summary>Set while a saved bill is shown for cancellation (BillCancelNo) or refund.</summary>
        public bool BillCancelEnable { get { return billCancelEnable; } set { billCancelEnable = value; OnPropertyChanged(nameof(BillCancelEnable)); } }
        public bool BillRefundEnable { get { return billRefundEnable; } set { billRefundEnable = value; OnPropertyChanged(nameof(BillRefundEnable)); } }
        public int BillCancelNo { get; set; }
        public string BillRefundBillNo { get; set; }
        public string SelectedBillNo { get { return selectedBillNo; } set { selectedBillNo = value; OnPropertyChanged(nameof(SelectedBillNo)); } }
        public Command BillCancelCommand { get; set; }
        public Command BillRefundCommand { get; set; }
        // The refunded bill's own values, copied when it is loaded.
        public string RefundRoundOffAmount { get; set; }
        public string RefundTaxAmount { get; set; }
        public string RefundTransFromTaxValue { get; set; }
        public string RefundMRPTaxValue { get; set; }
        public string RefundNoRateTaxValue { get; set; }
        public string RefundTaxValue { get; set; }
        public string RefundInvDiscValue { get; set; }
        public string RefundScannedText { get; set; }

        public ObservableCollection<BillTransaction> BillTransactionList { get; set; }
        public ObservableCollection<ResumeBillViewModel.BillResumeModel> ResumeBillList { get; set; }
    }
}
