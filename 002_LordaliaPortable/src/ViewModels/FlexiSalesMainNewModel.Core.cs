using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Interface;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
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
        SKUDetailsLocal selectedDataItem;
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
            BillCancelCommand = new Command(async () => await CancelBill());
            BillRefundCommand = new Command(async () => await RefundBill());
        }

        public ObservableCollection<CartItem> ItemsSelected { get { return itemsSelected; } set { itemsSelected = value; OnPropertyChanged(nameof(ItemsSelected)); } }
        /// <summary>Lines removed from the cart during this bill.</summary>
        public ObservableCollection<CartItem> ItemsVoid { get; set; }
        public CartItem StaticCartItem { get { return staticCartItem; } set { staticCartItem = value; OnPropertyChanged(nameof(StaticCartItem)); } }
        public CustomerMasterLocal SelectedCustomer { get { return selectedCustomer; } set { selectedCustomer = value; OnPropertyChanged(nameof(SelectedCustomer)); } }

        // A code set here (scan on UWP/iOS, camera) and in SearchedText (scan on Android, search
        // icon, item search, photo) is looked up in the local SKUs and sent as a cart line.
        public string ScannedText { get { return scannedText; } set { scannedText = value; OnPropertyChanged(nameof(ScannedText)); SearchItem(value); } }
        public string SearchedText { get { return searchedText; } set { searchedText = value; OnPropertyChanged(nameof(SearchedText)); SearchItem(value); } }
        // An item picked from the item grid is added to the cart.
        public SKUDetailsLocal SelectedDataItem { get { return selectedDataItem; } set { selectedDataItem = value; if (value != null) SendItem(value, 0); } }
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

        /// <summary>
        /// Looks a scanned or typed code up in the local SKUs, by SKU code or EAN. With barcode
        /// weighing on, a code not found as it is is read as the item's code (its first
        /// BarcodeWeighnLength characters) followed by the weight in grams.
        /// </summary>
        void SearchItem(string strCode)
        {
            if (string.IsNullOrWhiteSpace(strCode))
                return;
            try
            {
                strCode = strCode.Trim();
                decimal weight = 0;
                var sku = FindSKU(strCode);
                int intLength = FlexiLocalDBController.UserInfo.BarcodeWeighnLength;
                if (sku == null && FlexiLocalDBController.UserInfo.BarcodeWeign && intLength > 0 && strCode.Length > intLength)
                {
                    sku = FindSKU(strCode.Substring(0, intLength));
                    weight = Convert.ToDecimal(strCode.Substring(intLength)) / 1000;
                }
                AuditController.AuditLog("Lordalia Sale", "Searched Item " + strCode + (sku == null ? " not found" : ""));
                if (sku == null)
                {
                    pv.PopupAlertMethod("Oops", "Item not available", "Return");
                    return;
                }
                NonBarcodeWeighnItem = false;
                SendItem(sku, weight);
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception Lordalia Sales", "Exception at SearchItem with error :" + ex.Message);
            }
        }

        SKUDetailsLocal FindSKU(string strCode)
        {
            return FlexiLocalDBController.Instance.GetSingleSKUFull(strCode) ?? FlexiLocalDBController.SKUDetailsLocalListItems.FirstOrDefault(a => a.EanCode == strCode);
        }

        /// <summary>
        /// Sends the SKU to the cart. An item with several prices asks for the price first
        /// (MultipricePage), one with batches for the batch (SkuBatchPage); each answer is taken
        /// once.
        /// </summary>
        void SendItem(SKUDetailsLocal sku, decimal weight, SKUMultiPriceLocal price = null)
        {
            if (price == null)
            {
                var prices = FlexiLocalDBController.Instance.GetSkuMultiPriceList(sku.SkuCode);
                if (prices.Count > 1)
                {
                    MessagingCenter.Unsubscribe<string, SKUMultiPriceLocal>("LORDALIA", "SendPriceData");
                    MessagingCenter.Subscribe<string, SKUMultiPriceLocal>("LORDALIA", "SendPriceData", async (sender, arg) =>
                    {
                        MessagingCenter.Unsubscribe<string, SKUMultiPriceLocal>("LORDALIA", "SendPriceData");
                        await PopupNavigation.Instance.PopAsync();
                        SendItem(sku, weight, arg);
                    });
                    PopupNavigation.Instance.PushAsync(new MultipricePage(new MultiPriceViewModel(prices)));
                    return;
                }
                price = prices.FirstOrDefault() ?? new SKUMultiPriceLocal { Id = sku.MultiPriceId ?? "", SalePrice = sku.SalePriceItem, MRP = sku.MRPItem };
            }
            var batches = sku.BatchFlag ? FlexiLocalDBController.Instance.GetSkuBatchList(FlexiLocalDBController.UserInfo.LocCode, sku.SkuCode) : new List<SKU_batchLocal>();
            if (batches.Count > 0)
            {
                MessagingCenter.Unsubscribe<string, SKU_batchLocal>("LORDALIA", "SendBatchData");
                MessagingCenter.Subscribe<string, SKU_batchLocal>("LORDALIA", "SendBatchData", async (sender, arg) =>
                {
                    MessagingCenter.Unsubscribe<string, SKU_batchLocal>("LORDALIA", "SendBatchData");
                    await PopupNavigation.Instance.PopAsync();
                    SendLine(sku, weight, price, arg.BatchNo);
                });
                PopupNavigation.Instance.PushAsync(new SkuBatchPage(new SkuBatchViewModel(batches)));
                return;
            }
            SendLine(sku, weight, price, "");
        }

        /// <summary>
        /// A decimal-quantity item with no weight from its barcode is weighed first
        /// (WeighnKeyboardPopup, fed by the scale) and goes in as "SendDecimalItem"; any other line
        /// as "SendListNew" ("SendListNewRefund" while refunding).
        /// </summary>
        void SendLine(SKUDetailsLocal sku, decimal weight, SKUMultiPriceLocal price, string strBatchNo)
        {
            var item = new CartItem(sku.SkuLongName, price.SalePrice.ToString(), weight > 0 ? weight : 1, sku.SkuLongName, sku.ImagePath, sku.SkuCode.ToLower(), sku.EanCode, new ObservableCollection<CMYSUBItemDisplay>(), false, ItemsSelected.Count + 1, price.Id ?? "", strBatchNo);
            item.ShortTitle = item.ShortDesc = sku.SkuShortName;
            item.LongTitle = sku.SkuLongName;
            item.MRP = price.MRP.ToString();
            item.BatchFlag = sku.BatchFlag;
            item.QOH = Convert.ToString(sku.QOH);
            item.ItemFontColor = "#000000";
            item.PromoItemColor = "#646669";
            if (weight == 0 && FlexiLocalDBController.Instance.GetSingleSKUFullAlloqDecimal(sku.SkuCode))
            {
                PopupNavigation.Instance.PushAsync(new WeighnKeyboardPopup(new WeighnKeyboardModel { ItemName = item.Header, StaticCartItem = item, IsDotEnable = true }));
                return;
            }
            // A food-and-beverage menu item is chosen first: its combo, modifier or create-your-own
            // page sends the line with its sub-items as "SendListCMY".
            string strMenuType = BillRefundEnable ? null : FlexiLocalDBController.CMYMenuRawLinkMaster.FirstOrDefault(a => a.ItemCode.ToLower() == sku.SkuCode.ToLower())?.MenuRawType?.ToLower();
            if (strMenuType == "combi" || strMenuType == "modifier" || strMenuType == "cyo")
            {
                PopupNavigation.Instance.PushAsync(strMenuType == "combi" ? new CMY(new COMBIViewModel(item, 1))
                    : strMenuType == "modifier" ? (Rg.Plugins.Popup.Pages.PopupPage)new Modifier(new ModifierViewModel(item, 1)) : new CYO(new CYOViewModel(item, 1)));
                return;
            }
            MessagingCenter.Send("LORDALIA", BillRefundEnable ? "SendListNewRefund" : "SendListNew", item);
        }

        /// <summary>
        /// Cancels the loaded bill BillCancelNo (none while refunding): its BillMast, BillTran and
        /// BillPay rows are saved again negated as "Bill Cancel" under the POS counter's next bill
        /// number, against the bill (so it leaves the cancel list); the SOD row takes the bill
        /// into its range and cancel totals; the bill prints as the POS prints bills; the screen
        /// goes back to a clean sale.
        /// </summary>
        async Task CancelBill()
        {
            if (BillCancelNo == 0)
                return;
            try
            {
                var user = FlexiLocalDBController.UserInfo;
                var objBillMast = FlexiLocalDBController.Instance.GetBillMastWithBillNo(user.LocCode, Convert.ToInt32(user.POSNo), BillCancelNo);
                var lstTran = FlexiLocalDBController.Instance.GetBillTranForCancelBill(user.POSNo, user.LocCode, BillCancelNo);
                var lstPay = FlexiLocalDBController.Instance.GetBillPayCancelBillAsync(user.POSNo, user.LocCode, BillCancelNo);
                var objPos = await NextBillNo();
                int intBillNo = Convert.ToInt32(objPos.BillNo);
                var sod = await BillInSOD(intBillNo);
                sod.CancelValue += objBillMast.NettTotal;
                sod.CancelTranCount++;
                objBillMast.BillNo = intBillNo;
                objBillMast.RefundAgainstReceipt = BillCancelNo;
                await FlexiLocalDBController.Instance.BillMastCancelSaveTasWithoutkAsync(objBillMast);
                await FlexiLocalDBController.Instance.BillTranCancelTaskWithoutAsyncList(lstTran, intBillNo);
                await FlexiLocalDBController.Instance.BillPayCancelSaveTasWithoutkAsync(lstPay, intBillNo);
                await FlexiLocalDBController.Instance.UpdateTransactionPOSCounter(objPos);
                await FlexiDBController.DefaultManager.BoolSODUserSummaryInsertUpdate(sod);
                AuditController.AuditLog("Bill Cancel", "Bill " + BillCancelNo + " cancelled by bill " + intBillNo);
                await PrintBill(intBillNo);
                MessagingCenter.Send("LORDALIA", "ClearSelectedItemsNew", "");
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Cancel", "Exception at CancelBill with error : " + ex.Message);
                pv.PopupAlertMethod("Oops", "Unable to save the cancel of bill " + BillCancelNo, "Return");
            }
        }

        /// <summary>
        /// Refunds the cart's lines of bill BillRefundBillNo: each line's bill row at the cart's
        /// quantity and amount (its GST, bill and promotion discounts in proportion), a header of their totals
        /// and the bill's first tender for the amount, saved negated as "Bill Refund" under the
        /// POS counter's next bill number in one transaction with the counter and the SOD row;
        /// then the bill prints as the POS prints bills and the screen goes back to a clean sale.
        /// </summary>
        async Task RefundBill()
        {
            try
            {
                var user = FlexiLocalDBController.UserInfo;
                int intRefundNo = Convert.ToInt32(BillRefundBillNo);
                var objBillMast = FlexiLocalDBController.Instance.GetBillMastWithBillNo(user.LocCode, Convert.ToInt32(user.POSNo), intRefundNo);
                var lstBilled = FlexiLocalDBController.Instance.GetBillTranForCancelBill(user.POSNo, user.LocCode, intRefundNo);
                var lstTran = new List<BillTran>();
                foreach (var item in ItemsSelected)
                {
                    var line = lstBilled.First(a => a.VoidFlag.ToLower() == "n" && !a.MenuType.ToLower().Contains("ccmb") && a.SkuCode.ToLower() == item.SkuCode.ToLower() && (a.BatchNo ?? "") == (item.BatchNo ?? ""));
                    decimal decPart = item.ItemCount / Convert.ToDecimal(line.Qty);
                    line.Qty = (float)item.ItemCount;
                    line.Price = item.SelectedItemPrice;
                    line.GstAmount = Math.Round(line.GstAmount.Value * decPart, 2);
                    line.CGSTVal = Math.Round(line.CGSTVal * decPart, 2);
                    line.SGSTVal = Math.Round(line.SGSTVal * decPart, 2);
                    line.OverallDiscAmt = Math.Round(line.OverallDiscAmt.Value * decPart, 2);
                    line.PromoDiscAmt = Math.Round(line.PromoDiscAmt * decPart, 2);
                    lstTran.Add(line);
                }
                objBillMast.GrossTotal = lstTran.Sum(a => a.Price.Value);
                objBillMast.MdiscountAmount = lstTran.Sum(a => a.OverallDiscAmt.Value);
                objBillMast.NettTotal = objBillMast.GrossTotal - objBillMast.MdiscountAmount;
                objBillMast.TaxAmount = lstTran.Sum(a => a.GstAmount.Value);
                objBillMast.CGSTVal = lstTran.Sum(a => a.CGSTVal);
                objBillMast.SGSTVal = lstTran.Sum(a => a.SGSTVal);
                objBillMast.SubTotal = objBillMast.TaxValue = objBillMast.NettTotal - objBillMast.TaxAmount;
                objBillMast.RoundOffAmount = 0;
                objBillMast.RefundAgainstReceipt = intRefundNo;
                var lstPay = FlexiLocalDBController.Instance.GetBillPayCancelBillAsync(user.POSNo, user.LocCode, intRefundNo).Take(1).ToList();
                lstPay.ForEach(a => { a.Amount = objBillMast.NettTotal; a.TenderedChange = "0"; });
                var objPos = await NextBillNo();
                objBillMast.BillNo = Convert.ToInt32(objPos.BillNo);
                var sod = await BillInSOD(objBillMast.BillNo);
                sod.SalesRefundValue += objBillMast.NettTotal;
                sod.SalesRefundCount++;
                if (!await FlexiLocalDBController.Instance.TransactionBillRefundSave(objBillMast, lstTran, lstPay, objPos, sod, FlexiDBController.DefaultManager))
                {
                    pv.PopupAlertMethod("Oops", "Unable to save the refund of bill " + intRefundNo, "Return");
                    return;
                }
                AuditController.AuditLog("Bill Refund", "Bill " + intRefundNo + " refunded by bill " + objBillMast.BillNo);
                await PrintBill(objBillMast.BillNo);
                MessagingCenter.Send("LORDALIA", "ClearSelectedItemsNew", "");
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Refund", "Exception at RefundBill with error : " + ex.Message);
            }
        }

        /// <summary>
        /// The POS counter with its next bill number not yet used (not saved).
        /// </summary>
        internal static async Task<TransactionPOSCounterLocal> NextBillNo()
        {
            var user = FlexiLocalDBController.UserInfo;
            var objPos = await FlexiLocalDBController.Instance.GetSingleTransactionPOSCounterAsync(user.LocCode, user.DeviceInfo);
            int intBillNo = Convert.ToInt32(objPos.BillNo) + 1;
            while (FlexiLocalDBController.Instance.CheckBillNoExist(user.LocCode, user.POSNo, intBillNo.ToString()))
            {
                intBillNo++;
            }
            objPos.BillNo = intBillNo.ToString();
            return objPos;
        }

        /// <summary>
        /// The user's SOD row with bill intBillNo in its bill range (not saved).
        /// </summary>
        async Task<SODUserSummary> BillInSOD(int intBillNo)
        {
            var user = FlexiLocalDBController.UserInfo;
            var sod = await FlexiDBController.DefaultManager.SODUserSummaryDetail(user.LocCode, user.UserId, user.POSNo);
            sod.BillNoStart = sod.BillNoStart == 0 ? intBillNo : sod.BillNoStart;
            sod.BillNoEnd = intBillNo;
            return sod;
        }

        /// <summary>
        /// Prints bill intBillNo when the POS prints bills, on the printer of the printer settings.
        /// </summary>
        async Task PrintBill(int intBillNo)
        {
            string strBill = await BillPrintContentRead(intBillNo);
            if (string.IsNullOrEmpty(strBill))
                return;
            var varPrinterSettings = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
            string strWhatHappend = "success";
            switch (varPrinterSettings.PrinterType.ToLower())
            {
                case "n": strWhatHappend = DependencyService.Get<IPrinter>().Print(varPrinterSettings.NetworkPrinterAddress, varPrinterSettings.NetworkPrinterPort, strBill); break;
                case "b": strWhatHappend = DependencyService.Get<IBluetooth>().Bluetooth(varPrinterSettings.BultoothAddress, strBill); break;
                case "u": strWhatHappend = await DependencyService.Get<IPrinter>().PrintUSBPrinter(strBill, intBillNo.ToString().Length + new PrinterAlignments().AlignRightWithchar(DateTime.Now.ToString("ddMM") + FlexiLocalDBController.UserInfo.POSNo + intBillNo, 12, "0")); break;
            }
            if (strWhatHappend != "success")
            {
                pv.PopupAlertMethod("OOPS", "Unable Print a bill  due to " + strWhatHappend, "OK");
            }
        }
    }
}
