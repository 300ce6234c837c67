/*
 * Drives a bill reprint screen: bindable state for the bill list, the selection and the buttons,
 * plus a command that reprints the selected bill. The command checks the POS counter's print flag
 * and may ask for confirmation. GetBillDataWithBillNo then gets the bill text from
 * BillPrintContentRead and sends it to a network, Bluetooth or USB printer chosen by PrinterType.
 * BillPrintContentRead rebuilds the bill from locally stored master, line and payment rows,
 * filling the instance fields BillTransactionList and ReprintScheemesPromoData before formatting.
 * Errors are mostly audit-logged and shown as popups rather than thrown.
 */
using System;
using Xamarin.Forms;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.Interface;
using System.Net.Http;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Controller;
using System.Data;
using static Lordalia.Portable.Pages.Popup_View;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;

namespace Lordalia.Portable.ViewModels
{
    public class BillReprintViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Shared default FlexiDBController; passed to audit calls and used to fetch store details
        /// while the bill text is built.
        /// </summary>
        FlexiDBController Manager;
        /// <summary>
        /// Backing field for SelectedBillItem; the command reads it, both through the property and
        /// directly, to pick the bill to reprint.
        /// </summary>
        BillReprintModel selectedBillItem;
        string sysDateCol;
        string normalDate;
        string offsetDate;
        bool runSpinnerED;
        bool buttonEnDB;
        bool reprintButtonVisibility;
        private bool isKeyboardEnable;

        /// <summary>
        /// Public field behind BillItems; writing it directly skips the change notification that
        /// the BillItems setter raises.
        /// </summary>
        public ObservableCollection<BillReprintModel> billItems;
        private bool billsListEnability;
        private bool isSelected;
        /// <summary>
        /// Payment rows of the last bill read; BillPrintContentRead replaces it with a fresh
        /// collection each time it reaches the payment step.
        /// </summary>
        private ObservableCollection<BillTransaction> billTransactionList;

        #endregion

        #region Properties

        /// <summary>
        /// A null value is ignored, so once a bill is chosen the selection cannot be cleared
        /// through this setter; the command's null check only catches the state before any
        /// selection.
        /// </summary>
        public BillReprintModel SelectedBillItem
        {
            get
            {
                return selectedBillItem;
            }
            set
            {
                if (value != null)
                {
                    selectedBillItem = value;
                    OnPropertyChanged(nameof(SelectedBillItem));
                }
            }
        }

        /// <summary>
        /// Like SelectedBillItem, null writes are dropped without notification; NormalDate and
        /// OffsetDate below follow the same rule.
        /// </summary>
        public string SysDateCol
        {
            get
            {
                return sysDateCol;
            }
            set
            {
                if (value != null)
                {
                    sysDateCol = value;
                    OnPropertyChanged(nameof(SysDateCol));
                }
            }
        }

        public string NormalDate
        {
            get
            {
                return normalDate;
            }
            set
            {
                if (value != null)
                {
                    normalDate = value;
                    OnPropertyChanged(nameof(NormalDate));
                }
            }
        }

        public string OffsetDate
        {
            get
            {
                return offsetDate;
            }
            set
            {
                if (value != null)
                {
                    offsetDate = value;
                    OnPropertyChanged(nameof(OffsetDate));
                }
            }
        }

        public bool RunSpinnerED
        {
            get { return runSpinnerED; }
            set
            {
                runSpinnerED = value;
                OnPropertyChanged(nameof(RunSpinnerED));
            }
        }

        /// <summary>
        /// Set false when a reprint starts and back to true when it ends.
        /// </summary>
        public bool ButtonEnDB
        {
            get { return buttonEnDB; }
            set
            {
                buttonEnDB = value;
                OnPropertyChanged(nameof(ButtonEnDB));
            }
        }

        public bool ReprintButtonVisibility
        {
            get { return reprintButtonVisibility; }
            set
            {
                reprintButtonVisibility = value;
                OnPropertyChanged(nameof(ReprintButtonVisibility));
            }
        }

        public bool IsKeyboardEnable
        {
            get { return isKeyboardEnable; }
            set
            {
                isKeyboardEnable = value;
                OnPropertyChanged(nameof(IsKeyboardEnable));
            }
        }

        public Command LoadBillsCommand { get; set; }
        public Command BillReprintCommand { get; set; }

        public ObservableCollection<BillReprintModel> BillItems
        {
            get { return billItems; }
            set
            {
                billItems = value;
                OnPropertyChanged(nameof(BillItems));
            }
        }

        /// <summary>
        /// Set once in the constructor; it is false only for Windows users with the onlybarcode
        /// access entry.
        /// </summary>
        public bool BillsListEnability { get => billsListEnability; set { billsListEnability = value; OnPropertyChanged(nameof(BillsListEnability)); } }
        public bool IsSelected { get => isSelected; set { isSelected = value; OnPropertyChanged(nameof(IsSelected)); } }
        #endregion

        #region Instances
        private Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// Scheme lines collected through ReprintSchemesDataMethod while items are built; cleared
        /// at the start of each item pass and later handed to the scheme formatter.
        /// </summary>
        List<PromoData> ReprintScheemesPromoData = new List<PromoData>();
        #endregion

        #region Constructor
        public BillReprintViewModel()
        {
            try
            {
                ButtonEnDB = true;
                BillItems = new ObservableCollection<BillReprintModel>();
                Manager = FlexiDBController.DefaultManager;
                IsKeyboardEnable = true;

                // The sub-module name is compared lower-cased, so any casing of onlybarcode
                // counts. The list is disabled only for entries with IsAccess true, and only on
                // Windows.
                if (FlexiLocalDBController.UserAccessList.Where(a => a.SubModuleName.ToLower() == "onlybarcode" && a.IsAccess).Count() > 0 && Device.OS == TargetPlatform.Windows)
                {
                    BillsListEnability = false;
                }
                else
                    BillsListEnability = true;


                // Reprint flow: require a selection, log it, read the POS counter, check the print
                // flag, optionally confirm, then print. Exceptions inside are only audit-logged.
                BillReprintCommand = new Command(async () =>
                {
                    try
                    {
                        // Without a selection the user gets a popup, and nothing is read or
                        // printed.
                        if (SelectedBillItem == null)
                        {
                            pv.PopupAlertMethod("Required", "Please select Bill to Reprint", "Return");
                            AuditController.AuditLog("Bill Reprint", "User didn't Select any bill ", this.Manager);
                            return;
                        }

                        AuditController.AuditLog("Bill Reprint", "Selected  " + this.selectedBillItem.BillNo + " for bill reprint   ", this.Manager);
                        // Stays false for the whole read-and-print run; the printed, declined and
                        // disabled paths all reach the reset further down.
                        ButtonEnDB = false;
                        // The counter is looked up by location and POSNo as text. Its
                        // PrintBillEnable and PrintConfirmationEnabled settings decide what
                        // happens next.
                        var varPosData = await FlexiLocalDBController.Instance.GetSingleTransactionPOSCounterAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.POSNo.ToString());

                        var result = true;
                        // PrintBillEnable is a string compared case-insensitively with "true", so
                        // any other value counts as disabled. A null value throws and ends in the
                        // catch below.
                        if (varPosData.PrintBillEnable.ToLower() == "true")
                        {
                            // result stays true when no confirmation is configured; otherwise the
                            // popup's answer decides whether the bill is read and printed.
                            if (varPosData.PrintConfirmationEnabled)
                            {
                                Popup_View objPopup_View = new Popup_View(pv.ClearMethod("Info", "Do you want to Print Bill", "YES", "NO"));
                                result = await objPopup_View.Show();
                            }
                            if (result)
                            {
                                await GetBillDataWithBillNo(SelectedBillItem.BillNo);
                                ButtonEnDB = true;
                            }
                        }
                        else
                        {
                            pv.PopupAlertMethod("Not valid authorize", "Print Bill  is Disabled.", "Return");
                        }
                        // Reached after printing, after a declined confirmation and after the
                        // disabled message, so the button is re-enabled in each of these cases.
                        ButtonEnDB = true;
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Bill Reprint", "Exception at BillReprint ViewModel BillReprintCommand with error Msg : " + ex.Message, null);
                    }
                });

            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Reprint", "Exception at BillReprint ViewModel Consrtuctor method with error Msg : " + ex.Message, null);
            }
        }

        #endregion
        /// <summary>
        /// Raises the change notification only when a different collection instance is assigned.
        /// </summary>
        public ObservableCollection<BillTransaction> BillTransactionList
        {
            get
            {
                return billTransactionList;
            }
            set
            {
                if (billTransactionList != value)
                {
                    billTransactionList = value;
                    OnPropertyChanged(nameof(BillTransactionList));
                }
            }
        }
        /// <summary>
        /// Reads the bill text, picks the printer type from the tenant settings and sends the text.
        /// Every outcome is reported by audit log or popup; nothing is returned.
        /// </summary>
        public async Task GetBillDataWithBillNo(string Billno)
        {
            string printContent = string.Empty;

            try
            {
                
                // Billno must parse as an int; text such as "A12" throws FormatException, which
                // lands in the catch below and shows its message.
                printContent = await this.BillPrintContentRead(Convert.ToInt32(Billno));
                var varPrinterSettings = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                                // On Windows a blank PrinterType is treated as "u" (USB). On other
                                // platforms a blank type makes BillPrintContentRead return empty
                                // after its own popup, and the else branch below then adds a
                                // second message.
                                if (Device.OS == TargetPlatform.Windows && string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
                                {
                                    varPrinterSettings.PrinterType = "u";
                                }
                // PrinterType values other than n, b and u match no branch, so nothing is printed
                // and no message is shown.
                if (!string.IsNullOrWhiteSpace(printContent))
                {

                    // Network printer: the text goes to the configured address and port through
                    // the platform IPrinter service.
                    if (varPrinterSettings.PrinterType.ToLower() == "n")
                    {
                        string strBill = printContent;
                        var printManager = DependencyService.Get<IPrinter>();
                        String ipAddress = varPrinterSettings.NetworkPrinterAddress;
                        int port = varPrinterSettings.NetworkPrinterPort;

                        // Only the exact string "success" counts as printed; any other return
                        // value is shown to the user as the failure reason.
                        string strWhatHappend = printManager.Print(ipAddress, port, strBill);
                        if (strWhatHappend == "success")
                        {
                            AuditController.AuditLog("Bill Reprint", "Printed bill for billno " + Billno.ToString() + " ", this.Manager);
                        }
                        else
                        {
                            pv.PopupAlertMethod("OOPS", "Unable Print a bill  due to " + strWhatHappend, "OK");
                        }
                        printContent = strBill;
                    }
                    else if (varPrinterSettings.PrinterType.ToLower() == "b")
                    {
                        // Bluetooth printer: the text is sent to BultoothAddress. Failures are
                        // both audit-logged and shown, while the network branch only shows them.
                        string strBill = printContent;
                        var bluetoothService = DependencyService.Get<IBluetooth>();
                        string strWhatHappend = bluetoothService.Bluetooth(varPrinterSettings.BultoothAddress,strBill);

                        if (strWhatHappend == "success")
                        {
                            AuditController.AuditLog("Bill Reprint", "Printed bill for billno " + Billno.ToString() + " ", this.Manager);
                        }
                        else
                        {
                            AuditController.AuditLog("Lordalia Payment", "Unable Print a bill  due to " + strWhatHappend, this.Manager);
                            pv.PopupAlertMethod("OOPS", "Unable Print a bill  due to " + strWhatHappend, "OK");
                        }
                        printContent = strBill;
                    }
                    else if (varPrinterSettings.PrinterType.ToLower() == "u")
                    {

                        // USB printer: the text is sent together with a reference string built
                        // below from the date, the POS number and the bill number.
                        string strBillContent=printContent;
                        var printManager = DependencyService.Get<IPrinter>();
                        var strWhatHappend = "";
                        PrinterAlignments obja = new PrinterAlignments();
                        var billNoText=Convert.ToString(Billno);
                        // dayMonth is day then month, two digits each. Example: bill "117" on POS
                        // 2 on 5 March gives "0503" + "2" + "117" = "05032117". That is aligned to
                        // width 12 with "0", and the bill number's length "3" is put in front.
                        var dayMonth = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00");
                        var paddedBillRef = obja.AlignRightWithchar(dayMonth +$"{FlexiLocalDBController.UserInfo.POSNo}" + Billno.ToString(), 12, "0");
                         var reportInfo = (billNoText.Length.ToString()) + paddedBillRef;
                        if (!string.IsNullOrWhiteSpace( reportInfo))
                        {
                            strWhatHappend = await printManager.PrintUSBPrinter(printContent, reportInfo);
                        }
                        if (strWhatHappend == "success")
                        {
                            AuditController.AuditLog("Bill Reprint", "Bill Reprint for billno " + Billno.ToString() + " ", this.Manager);
                        }
                        else
                        {
                            pv.PopupAlertMethod("OOPS", "Unable Print a bill  due to " + strWhatHappend, "OK");
                        }
                        printContent = strBillContent;
                    }


                }
                else
                {
                    // Reached whenever BillPrintContentRead returned empty or whitespace, whatever
                    // the cause.
                    pv.PopupAlertMethod("OOPS", "Unable to read data for Bill " + Billno, "OK");
                }
            }
            catch (Exception ex)
            {
                // Conversion, settings and printing exceptions end here: the button is re-enabled,
                // and the error is logged with the location code and shown.
                ButtonEnDB = true;
                AuditController.AuditLog("Lordalia Payment", "Unable Print a bill at " + FlexiLocalDBController.UserInfo.LocCode + "  due to " + ex.Message, this.Manager);
                pv.PopupAlertMethod("OOPS", "Unable Print a bill  due to " + ex.Message, "OK");
            }
        }
        /// <summary>
        /// Sums what the customer saved against MRP. For each row whose MRP exceeds SalePrice it
        /// adds MRP × Qty − Price; rows at or below MRP add nothing. Example: MRP 50, SalePrice 40,
        /// Qty 2, Price 80 gives 100 − 80 = 20.
        /// </summary>
        public decimal SavedItemsMRPPrice(List<BillTran> lstItems)
        {
            decimal itemSaved = 0;

            try
            {
                foreach (var item in lstItems.ToList())
                {
                    if (Convert.ToDecimal(item.MRP) > Convert.ToDecimal(item.SalePrice))
                    {
                        itemSaved = itemSaved + ((Convert.ToDecimal(item.MRP) * Convert.ToDecimal(item.Qty)) - Convert.ToDecimal(item.Price));
                    }
                }
            }
            catch (Exception)
            {
                // A row whose values cannot convert stops the loop, and the total gathered from
                // earlier rows is returned instead of an error.
                return itemSaved;
            }

            return itemSaved;
        }

        /// <summary>
        /// Builds the printable bill text for intBillno. It returns empty when printing is
        /// disabled, settings are missing or building fails. As a side effect it refills
        /// ReprintScheemesPromoData and BillTransactionList.
        /// </summary>
        public async Task<string> BillPrintContentRead(int intBillno)
        {
            string strBillContent = string.Empty;
            // This lookup sits outside the try, so its exceptions go to the caller's catch. Here
            // the counter, and below the bill rows, are keyed by UserInfo.DeviceInfo.
            var varPosData = await FlexiLocalDBController.Instance.GetSingleTransactionPOSCounterAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.DeviceInfo);
            try
            {
                // When PrintBillEnable is not "true" the block is skipped, and the initial empty
                // string is returned.
                if (varPosData.PrintBillEnable.ToLower() == "true")
                {
                    var varPrinterSettings = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    // Outside Windows a printer type is required. On Windows a blank type is
                    // allowed, and further down it becomes "u" with 30 columns.
                    if (Device.OS != TargetPlatform.Windows && string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
                    {

                        pv.PopupAlertMethod("Required", "Printer settings required,Unable to print bill", "Return");
                        return "";
                    }
                    string Column = string.Empty;
                    FlexiSalesPaymentModel obj = new FlexiSalesPaymentModel();
                    // DeviceInfo must parse as an int here; all three bill reads use location,
                    // device and bill number.
                    var varBillMaster = FlexiLocalDBController.Instance.GetBillMastWithBillNo(FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(FlexiLocalDBController.UserInfo.DeviceInfo), intBillno);
                    var varBillTran = FlexiLocalDBController.Instance.GetBillTranForCancelBill(FlexiLocalDBController.UserInfo.DeviceInfo, FlexiLocalDBController.UserInfo.LocCode, intBillno);
                    var varBillPay = FlexiLocalDBController.Instance.GetBillPayCancelBillAsync(FlexiLocalDBController.UserInfo.DeviceInfo, FlexiLocalDBController.UserInfo.LocCode, intBillno);
                    var varStoreDetails = await Manager.GetStoreFranchiseeAsync(FlexiLocalDBController.UserInfo.LocCode);

                    // Non-voided lines are split in two. Ordinary lines become cart items, while
                    // lines whose MenuType contains "ccmb" are kept aside and attached to their
                    // main item as sub-items. A null VoidFlag or MenuType throws, and the method
                    // returns empty.
                    var lstBillTransaciont = varBillTran.Where(a => a.VoidFlag.ToLower() == "n" && !a.MenuType.ToLower().Contains("ccmb"));

                    ObservableCollection<CartItem> SingleItems = new ObservableCollection<CartItem>();
                    var lstCoupleItems = varBillTran.Where(a => a.VoidFlag.ToLower() == "n" && a.MenuType.ToLower().Contains("ccmb")).ToList();
                    // Cleared before the item pass because the list is an instance field; without
                    // this, a second reprint would also print the previous bill's scheme lines.
                    ReprintScheemesPromoData.Clear();
                    try
                    {
                        foreach (var item in lstBillTransaciont)
                        {
                            var dataSKU = FlexiLocalDBController.Instance.GetSingleSKUFull(item.SkuCode);
                            var objCart = new CartItem();
                            // The header shows the long name, but only when a short name exists; a
                            // blank short name leaves the header empty.
                            objCart.Header = string.IsNullOrWhiteSpace(dataSKU.SkuShortName) ? "" : dataSKU.SkuLongName;
                            objCart.ItemPrice = item.SalePrice.ToString();
                            // A Qty whose text form is blank counts as 0.
                            objCart.ItemCount = string.IsNullOrWhiteSpace(Convert.ToString(item.Qty)) ? 0: Convert.ToDecimal(item.Qty); ;
                            objCart.SelectedItemPrice = Convert.ToDecimal(item.Price);
                            objCart.ShortTitle = dataSKU.SkuShortName;
                            objCart.ShortDesc = dataSKU.SkuShortName;
                            objCart.LongTitle = dataSKU.SkuLongName;
                            objCart.LongDesc = dataSKU.SkuLongName;
                            // Nullable discount values are read with .Value, so a null throws, is
                            // caught below, and makes the whole read return empty.
                            objCart.MdiscountAmount = item.MdiscountAmount.Value;
                            objCart.MdiscountPercent = item.MdiscountPercent.Value;
                            objCart.SkuCode = item.SkuCode;
                            objCart.EanCode = string.IsNullOrWhiteSpace(item.EanCode) ? "" : item.EanCode;
                            objCart.Discount = 0;
                            objCart.ArrowFontIcon = "\uf191";
                            objCart.DeleteFontIcon = "\uf1f8";
                            objCart.LineNo = item.LineNo;
                            objCart.MRP = item.MRP.ToString();
                            // Only lines flagged "y", in any case, get promo fields; a null flag
                            // counts as not flagged. Each promo branch also adds one scheme line
                            // with name, count, type and discount amount.
                            if ((string.IsNullOrWhiteSpace(item.PromoCondition) ? "" : item.PromoCondition.ToLower()) == "y")
                            {
                                objCart.ItemPromoType = item.PromoType;
                                objCart.ItemPromoCode = item.PromoCode;
                                // Two promo codes are joined by a comma, and the first and last
                                // parts are looked up in PromosLocalList. If both are found, the
                                // type becomes both PromosType values joined: codes "P1,P2" with
                                // types A and B give "A,B". Otherwise the line's own PromoType
                                // stays.
                                if (objCart.ItemPromoCode.Contains(","))
                                {
                                    var varbogoPromoData = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == objCart.ItemPromoCode.Split(',').First().ToString());
                                    var varthrPromoData = FlexiLocalDBController.PromosLocalList.Where(a => a.PromoCode == objCart.ItemPromoCode.Split(',').Last().ToString());

                                    if (varbogoPromoData.Count() > 0 && varthrPromoData.Count() > 0)
                                    {
                                        objCart.ItemPromoType = varbogoPromoData.FirstOrDefault().PromosType + "," + varthrPromoData.FirstOrDefault().PromosType;
                                    }
                                    objCart.PromoPrice = item.PromoDiscAmt.ToString("0.00");
                                    ReprintSchemesDataMethod(objCart.LongTitle, Convert.ToString(objCart.ItemCount), objCart.ItemPromoType, objCart.PromoPrice.ToString());
                                }
                                else if (item.PromoType.ToLower() == "discount")
                                {
                                    // OfferType "value" shows the fixed discount value, and
                                    // anything else shows the percentage, both as two-decimal text
                                    // such as "5.00".
                                    objCart.ItemPromoDiscValueBogo = (item.OfferType.ToLower() == "value" ? item.PromoDiscvalue : item.PromoDiscPer).ToString("0.00");
                                    objCart.PromoPrice = item.PromoDiscAmt.ToString("0.00");
                                    ReprintSchemesDataMethod(objCart.LongTitle, Convert.ToString(objCart.ItemCount), objCart.ItemPromoType, objCart.PromoPrice.ToString());
                                }
                                else if (item.PromoType.ToLower() == "bogo")
                                {
                                    objCart.FreeQty = Convert.ToInt32(item.FreeQty);
                                    objCart.PromoPrice = item.PromoDiscAmt.ToString("0.00");
                                    ReprintSchemesDataMethod(objCart.LongTitle, Convert.ToString(objCart.ItemCount), objCart.ItemPromoType, objCart.PromoPrice.ToString());
                                }
                                else if (item.PromoType.ToLower() == "multi pack")
                                {
                                    objCart.FreeQty = Convert.ToInt32(item.FreeQty);
                                    objCart.PromoPrice = item.PromoDiscAmt.ToString("0.00");
                                    ReprintSchemesDataMethod(objCart.LongTitle, Convert.ToString(objCart.ItemCount), objCart.ItemPromoType, objCart.PromoPrice.ToString());
                                }
                                else if (item.PromoType.ToLower() == "threshold")
                                {
                                    objCart.FreeQty = Convert.ToInt32(item.FreeQty);
                                    objCart.PromoPrice = item.PromoDiscAmt.ToString("0.00");
                                    ReprintSchemesDataMethod(objCart.LongTitle, Convert.ToString(objCart.ItemCount), objCart.ItemPromoType, objCart.PromoPrice.ToString());
                                }

                                // Set for every flagged line, even when PromoType matches none of
                                // the branches and no scheme line was added.
                                objCart.ItemType = "Promo";
                            }

                            // Combo lines whose MenuType names this SKU become its sub-items.
                            objCart.SubItemList = ReturnSubItems(lstCoupleItems, item.SkuCode);
                            SingleItems.Add(objCart);
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Lordalia Reprint", "Exception at BillPrintContentRead method with error : " + ex.Message, null);
                        return string.Empty;
                    }

                    obj.CalculateCGSTVal(SingleItems);
                    // Column is "30" for a blank printer type. Otherwise PrinterColumn is used as
                    // given, and it must parse as an int when passed to InvoicePrinter.
                    if (string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
                    {
                        Column = "30";
                        varPrinterSettings.PrinterType = "u";
                    }
                    else
                    {
                        Column = varPrinterSettings.PrinterColumn;
                    }

                    // Passed into InvoicePrinter before its FormatId is read to pick the layout.
                    PrintBillContentMast objBillMast = new PrintBillContentMast();

                    var lstFlexiPayment = FlexiLocalDBController.PaymentModesList;
                    var tmpBillTransaction = new ObservableCollection<BillTransaction>();

                    // One display row per payment, named from PaymentModesList by case-insensitive
                    // code. A code with no matching mode makes FirstOrDefault return null, and the
                    // .Name read throws; the outer catch turns that into an empty result.
                    foreach (var varTran in varBillPay)
                    {
                        var paymenName = lstFlexiPayment.Where(a => a.Code.ToLower() == varTran.PaymentCode.ToLower()).FirstOrDefault().Name;

                        var objTemp = new BillTransaction
                        {
                            Amount = varTran.Amount.ToString(),
                            TenderChange = varTran.TenderedChange.ToString(),
                            BillName = paymenName,
                            BillType = varTran.PaymentCode,
                            CardNo = varTran.CardNo,
                            CurrencyCode = varTran.CurrencyCode
                        };
                        try
                        {
                            // Duplicates are judged by BillTransaction's own equality; an
                            // exception from the check just skips that row.
                            if (!tmpBillTransaction.Contains(objTemp))
                            {
                                tmpBillTransaction.Add(objTemp);
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }
                    // Assigned through the property, so the change notification fires before the
                    // list is passed to InvoicePrinter.
                    BillTransactionList = tmpBillTransaction;


                    // This receives every non-voided BillTran row, including "ccmb" rows, unlike
                    // the item list above.
                    var itemSaved = SavedItemsMRPPrice(varBillTran.Where(a => a.VoidFlag.ToLower() == "n").ToList());

                    try
                    {
                        // The customer is looked up from the bill master's CustomerCode.
                        // InvoicePrinter then builds the base text from counter, store, bill and
                        // payment data.
                        obj.SelectedCustomer = FlexiLocalDBController.Instance.CustomerMasterLocalCustCode(varBillMaster.CustomerCode);
                        strBillContent = obj.InvoicePrinter(varPosData, objBillMast, varStoreDetails.FirstOrDefault(), varBillMaster, varBillTran, varBillPay.ToList(), BillTransactionList.ToList(), 0,
                               itemSaved, Convert.ToInt32(Column));
                        // Layouts format1 to format6 each have a 30-column and a 40-column
                        // variant; any Column other than "30" selects the 40-column one. An
                        // unknown FormatId keeps the InvoicePrinter text unchanged.
                        if (objBillMast.FormatId.ToLower() == "format1")
                        {
                            strBillContent = Column == "30" ? obj.Format1Column30Printer(strBillContent, SingleItems) : obj.Format1Column40Printer(strBillContent, SingleItems);
                        }

                        else if (objBillMast.FormatId.ToLower() == "format2")
                        {
                            strBillContent = Column == "30" ? obj.Format2Column30Printer(strBillContent, SingleItems) : obj.Format2Column40Printer(strBillContent, SingleItems);
                        }
                        else if (objBillMast.FormatId.ToLower() == "format3")
                        {
                            strBillContent = Column == "30" ? obj.Format3Column30Printer(strBillContent, SingleItems) : obj.Format3Column40Printer(strBillContent, SingleItems);
                        }
                        else if (objBillMast.FormatId.ToLower() == "format4")
                        {
                            strBillContent = Column == "30" ? obj.Format4Column30Printer(strBillContent, SingleItems) : obj.Format4Column40Printer(strBillContent, SingleItems);
                        }
                        else if (objBillMast.FormatId.ToLower() == "format5")
                        {
                            strBillContent = Column == "30" ? obj.Format5Column30Printer(strBillContent, SingleItems) : obj.Format5Column40Printer(strBillContent, SingleItems);
                        }
                        else if (objBillMast.FormatId.ToLower() == "format6")
                        {
                            strBillContent = Column == "30" ? obj.Format6Column30Printer(strBillContent, SingleItems) : obj.Format6Column40Printer(strBillContent, SingleItems);
                        }
                        // Scheme lines are added only when the text holds a line containing
                        // "scheme :1". The formatter runs once on the whole text, and then the
                        // scan stops.
                        foreach (var line in strBillContent.Replace("\r", "").Split('\n'))
                        {
                            if (line.Contains("scheme :1"))
                            {
                                strBillContent = Column == "30" ? obj.SchemeFormat1Column30Printer(strBillContent, ReprintScheemesPromoData) : obj.SchemeFormat1Column40Printer(strBillContent, ReprintScheemesPromoData);
                                break;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Lordalia Reprint", "Exception at BillPrintContentRead method with error : " + ex.Message, null);
                        return string.Empty;
                    }
                    // The banner is added only after formatting above succeeded; a failure returns
                    // empty content, so the caller's empty check reports it.
                    var reprintContent = new StringBuilder();
                    var obja = new PrinterAlignments();
                    reprintContent.Append(obja.AlignCentre("Duplicate", Convert.ToInt32(Column)));
                    reprintContent.Append(Environment.NewLine);
                    strBillContent = reprintContent.ToString() + strBillContent;
                }
                // Reached with empty text when printing is disabled.
                return strBillContent;
            }
            catch (Exception ex)
            {
                // Returns whatever text exists so far. That is empty for failures before
                // formatting, and the formatted text without the banner for a failure while the
                // banner is added.
                AuditController.AuditLog("Lordalia Reprint", "Exception at BillPrintContentRead method with error : " + ex.Message, null);
                return strBillContent;
            }
        }

        /// <summary>
        /// Appends one scheme line (name, quantity, promo type, discount amount) to
        /// ReprintScheemesPromoData; each value is stored as the string given.
        /// </summary>
        private void ReprintSchemesDataMethod(string Skuname, string itemcount, string ItemPromoType, string PromoPrice)
        {
            try
            {
                PromoData PromoDataclass = new PromoData();
                PromoDataclass.Description = Skuname;
                PromoDataclass.Qty = itemcount;
                PromoDataclass.Promo = ItemPromoType;
                PromoDataclass.DiscAmount = PromoPrice;
                this.ReprintScheemesPromoData.Add(PromoDataclass);
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Payment", "Exception At SchemesDataMethod with error Msg : " + ex.Message, null);
            }
        }
        /// <summary>
        /// Picks combo lines whose MenuType part after the first '-' equals strMainSKUCOde,
        /// ignoring case. Example: MenuType "ccmb-SKU1" matches the main SKU "sku1".
        /// </summary>
        public ObservableCollection<CMYSUBItemDisplay> ReturnSubItems(List<BillTran> varBillTranSubMenu, string strMainSKUCOde)
        {

            // Where is deferred, so a MenuType without '-' throws inside the foreach below, and
            // the catch then returns the sub-items gathered so far.
            var filteredItems = varBillTranSubMenu.Where(a => a.MenuType.Split('-')[1].ToString().ToLower() == strMainSKUCOde.ToLower());

            ObservableCollection<CMYSUBItemDisplay> observableCollection2 = new ObservableCollection<CMYSUBItemDisplay>();
            try
            {
                

                foreach (var item in filteredItems)
                {
                    string[] SKUCode = item.MenuType.Split('-');
                    var dataSKU = FlexiLocalDBController.Instance.GetSingleSKUFull(item.SkuCode);
                    CMYSUBItemDisplay objCmySubItems = new CMYSUBItemDisplay();

                    // Lines whose SKU is not found in the local store are skipped.
                    if (dataSKU != null)
                    {
                        objCmySubItems.MainSKUCode = SKUCode[1].ToString();
                        objCmySubItems.SubSKUCode = dataSKU.SkuCode;
                        objCmySubItems.Title = dataSKU.SkuShortName.ToUpper();
                        objCmySubItems.ImagePath = dataSKU.ImagePath;
                        objCmySubItems.Selected = false;
                        objCmySubItems.CMYSelectFont = "\uf10c";
                        objCmySubItems.Qty = Convert.ToDecimal(item.Qty);
                        objCmySubItems.Price = Convert.ToDecimal(item.Price);
                        objCmySubItems.CmyType = "###";
                        observableCollection2.Add(objCmySubItems);
                    }
                }
                return observableCollection2;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Reprint", "Exception at ReturnSubitem method with error : " + ex.Message, null);
                return observableCollection2;

            }
        }
    }
}
