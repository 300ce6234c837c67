/*
 * Turns a camera photo into search text through an image-classification service, and builds the
 * printable text of a saved bill from local database rows. It also provides the number keypad that
 * edits the current cart item's quantity, plus bindable visibility and entry properties. The bill
 * path runs in this order: counter and printer settings, then non-voided item rows become cart
 * lines with their combo sub-rows attached, then payments, MRP savings and customer, then the base
 * invoice, and finally a format- and column-specific rework. Keypad commands share QtyentryStr and
 * Count: Count 0 means the next key replaces the current entry instead of appending. Enter and
 * AddItemQty write that entry into staticCartItem and broadcast it with MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.Input;
using Lordalia.Portable.Controller;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json.Linq;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Training;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Training.Models;
using Microsoft.Azure.CognitiveServices.Vision.CustomVision.Prediction.Models;
using SQLite;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public partial class FlexiSalesMainNewModel : BindableBase
    {
        #region image prediction
        // Note : set API key in constants file 
        private async Task TakePhoto()
        {
            // Plugin.Media returns null when the user cancels the camera. That null is first
            // dereferenced at GetStream inside the try below, so a cancelled capture ends in the
            // same alert as a failed prediction.
            _photo = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {

            });
            try
            {
                using (var stream = _photo.GetStream())
                {

                    // Both clients below use the same endpoint, with a separate key for training
                    // and for prediction.
                    string trainingKey = Constants.trainingKey;
                    string predictionKey = Constants.predictionKey;
                    string ENDPOINT = Constants.ENDPOINT;

                    // Create the Api, passing in the training key
                    CustomVisionTrainingClient trainingApi = new CustomVisionTrainingClient()
                    {
                        ApiKey = trainingKey,
                        Endpoint = ENDPOINT
                    };
                    // Get project ID
                    var ProjectGuid = new Guid(Constants.ProjectId);
                    // Get the existing project
                    var Project = trainingApi.GetProject(ProjectGuid);
                    // Together with the project Id, the published model name selects which trained
                    // iteration classifies the image.
                    string PublishedModelName = Constants.publishedModelName;

                    // Make a prediction against the project
                    var predictionEndpoint = new CustomVisionPredictionClient()
                    {
                        ApiKey = predictionKey,
                        Endpoint = ENDPOINT
                    };

                    // The project Id comes from the training client's GetProject call. A
                    // prediction therefore needs a successful training-API round trip first.
                    var result = predictionEndpoint.ClassifyImage(Project.Id, PublishedModelName, stream);
                    if (result != null)
                    {
                        // Only tags whose probability is strictly above ProbabilityThreshold are
                        // kept. The first match is taken in the order the service returned the
                        // predictions.
                        var predictedResult = from a in result.Predictions
                                              where a.Probability >  ProbabilityThreshold
                                              select a;
                        // A LINQ query object is never null, so this check always passes. When no
                        // tag clears the threshold, FirstOrDefault yields null, reading TagName
                        // throws, and control goes to the catch.
                        if (predictedResult != null)
                        {
                            // Writing SearchedText feeds the recognised tag name into the item
                            // search, just as typed text would.
                            SearchedText = predictedResult.FirstOrDefault().TagName;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure in the block gets this same alert: no photo, a network or key
                // error, or no confident tag. The exception itself is not logged.
                pv.PopupAlertMethod("Oops", "Item not available", "Return");
            }
        }
        #endregion
        #region Format 1
        /// <summary>
        /// Returns the printable text for bill number intBillno. It returns an empty string when
        /// bill printing is disabled for this counter, or when a non-UWP device has no printer type
        /// configured.
        /// </summary>
        public async Task<string> BillPrintContentRead(int intBillno)
        {

            FlexiDBController Manager = FlexiDBController.DefaultManager;
            var strBillContent = string.Empty;

            PrintBillContentMast varPrintBillMaster = new PrintBillContentMast();
            // This read sits outside the try, so a failure loading the POS counter row reaches the
            // caller instead of returning an empty string.
            TransactionPOSCounterLocal varPosData = await FlexiLocalDBController.Instance.GetSingleTransactionPOSCounterAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.DeviceInfo);
            try
            {

                // PrintBillEnable is a text flag compared case-insensitively, so "True" and "TRUE"
                // also enable printing.
                if (varPosData.PrintBillEnable.ToLower() == "true")
                {
                    var varPrinterSettings = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    // UWP may print without a printer type; further down it defaults to 30 columns
                    // and type "u".
                    if (Device.RuntimePlatform != Device.UWP && string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
                    {
                        pv.PopupAlertMethod("Required", "Printer settings required,Unable to print bill", "Return");
                        return "";
                    }

                    string columntype = string.Empty;
                    FlexiSalesPaymentModel pMMODEL = new FlexiSalesPaymentModel();
                    // The bill header, item rows, payment rows and store data are all keyed by the
                    // same location, device and bill number.
                    var varBillMaster = FlexiLocalDBController.Instance.GetBillMastWithBillNo(FlexiLocalDBController.UserInfo.LocCode, Convert.ToInt32(FlexiLocalDBController.UserInfo.DeviceInfo), intBillno);
                    List<Lordalia.Portable.SqliteModel.BillTran> varBillTran = FlexiLocalDBController.Instance.GetBillTranForCancelBill(FlexiLocalDBController.UserInfo.DeviceInfo, FlexiLocalDBController.UserInfo.LocCode, intBillno);
                    var varBillPay = FlexiLocalDBController.Instance.GetBillPayCancelBillAsync(FlexiLocalDBController.UserInfo.DeviceInfo, FlexiLocalDBController.UserInfo.LocCode, intBillno);
                    var varStoreFranchiseeData = await Manager.GetStoreFranchiseeAsync(FlexiLocalDBController.UserInfo.LocCode);

                    // Rows with VoidFlag "n" count as live. Rows whose MenuType contains "ccmb"
                    // are combo sub-items; they are kept out of the main lines and attached to
                    // their parent by ReturnSubItems.
                    var varBillTranList = varBillTran.Where(a => a.VoidFlag.ToLower() == "n" && !a.MenuType.ToLower().Contains("ccmb")).ToList();
                    ObservableCollection<CartItem> obCol = new ObservableCollection<CartItem>();

                    var varBillTranSubMenu = varBillTran.Where(a => a.VoidFlag.ToLower() == "n" && a.MenuType.ToLower().Contains("ccmb")).ToList();

                    foreach (Lordalia.Portable.SqliteModel.BillTran varItem in varBillTranList)
                    {
                        try
                        {
                            // The SKU code is lowercased for this lookup; ReturnSubItems passes
                            // its SKU code as stored.
                            var skuData = FlexiLocalDBController.Instance.GetSingleSKUFull(varItem.SkuCode.ToLower());
                            CartItem obj = new CartItem();
                            // The header uses the long name, but only when a short name exists.
                            // With a blank short name the header is empty.
                            obj.Header = string.IsNullOrWhiteSpace(skuData.SkuShortName) ? "" : skuData.SkuLongName;
                            obj.ItemPrice = varItem.SalePrice.ToString();
                            // The saved quantity is kept as a decimal for the cart line, so a
                            // quantity of 1.5 stays 1.5.
                            obj.ItemCount = string.IsNullOrWhiteSpace(Convert.ToString(varItem.Qty)) ? 0 : Convert.ToDecimal(varItem.Qty);
                            obj.SelectedItemPrice = Convert.ToDecimal(varItem.Price);
                            obj.ShortTitle = skuData.SkuShortName;
                            obj.ShortDesc = skuData.SkuShortName;
                            obj.LongTitle = skuData.SkuLongName;
                            obj.LongDesc = skuData.SkuLongName;
                            obj.SkuCode = varItem.SkuCode;
                            obj.EanCode = varItem.EanCode;
                            obj.Discount = Decimal.Zero;
                            obj.ArrowFontIcon = '\uF191'.ToString();
                            obj.DeleteFontIcon = '\uF1F8'.ToString();
                            obj.LineNo = varItem.LineNo;
                            obj.MRP = varItem.MRP.ToString();
                            // These are nullable values read through .Value. A null discount
                            // throws here, and the catch below skips only this line and writes an
                            // audit entry.
                            obj.MdiscountAmount = varItem.MdiscountAmount.Value;
                            obj.MdiscountPercent = varItem.MdiscountPercent.Value;

                            var varPromoData = string.IsNullOrWhiteSpace(varItem.PromoCondition) ? "" : varItem.PromoCondition.ToLower();
                            // Promo fields are filled only when PromoCondition is "y" in any case;
                            // null or blank counts as no promo.
                            if (varPromoData == "y")
                            {
                                obj.ItemPromoType = varItem.PromoType;
                                if (varItem.PromoType.ToLower() == "discount")
                                {
                                    // With OfferType "value" the flat discount value is shown,
                                    // otherwise the percentage; both use two decimals, for example
                                    // 5 becomes "5.00".
                                    obj.ItemPromoDiscValueBogo = (varItem.OfferType.ToLower() == "value" ? varItem.PromoDiscvalue : varItem.PromoDiscPer).ToString("0.00");
                                }
                                if (varItem.PromoType.ToLower() == "bogo")
                                {
                                    // Only "bogo" promos carry a free quantity, truncated to an
                                    // integer by Convert.ToInt32 rounding.
                                    obj.FreeQty = Convert.ToInt32(varItem.FreeQty);
                                }
                                obj.ItemType = "Promo";
                                // PromoPrice adds the promo discount back onto the stored line
                                // price, so Price 90 and PromoDiscAmt 10 print as "100.00".
                                obj.PromoPrice = (Convert.ToDecimal(varItem.Price) + Convert.ToDecimal(varItem.PromoDiscAmt)).ToString("0.00");
                            }
                            // The combo rows are matched to this line by the SKU code as stored,
                            // case-sensitively.
                            obj.SubItemList = ReturnSubItems(varBillTranSubMenu, varItem.SkuCode);
                            obCol.Add(obj);
                        }
                        catch (Exception wb)
                        {
                            // A failing row is logged and left out of the cart lines, but it still
                            // reaches InvoicePrinter through varBillTran.
                            AuditController.AuditLog("Lordalia Sales", "Exception at BillPrintContentRead Method for SKU : " + varItem?.SkuCode + " and error Msg : " + wb.Message);
                        }
                    }
                    // Tax values are worked out over the rebuilt cart lines before the format
                    // printers receive them.
                    pMMODEL.CalculateCGSTVal(obCol);

                    // Reached with an empty printer type only on UWP. The settings object is
                    // changed in memory to type "u" with 30 columns.
                    if (string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
                    {
                        columntype = "30";
                        varPrinterSettings.PrinterType = "u";
                    }
                    else
                    {
                        columntype = varPrinterSettings.PrinterColumn;
                    }
                    if (!Convert.IsDBNull(varPosData.BillTemplate))
                    {
                        var templateid = varPosData.BillTemplate;
                    }
                    varPrintBillMaster = new PrintBillContentMast();

                    // Payment names come from the in-memory list of payment modes held by
                    // FlexiLocalDBController.
                    var Paymentmodes = FlexiLocalDBController.PaymentModesList;
                    ObservableCollection<BillTransaction> BillTransactionmodes = new ObservableCollection<BillTransaction>();
                    foreach (var varTran in varBillPay)
                    {
                        BillTransaction obj = new BillTransaction();
                        // The printed amount is net of change returned. Amount 500 with
                        // TenderedChange 120 prints 380, and a null TenderedChange counts as 0.
                        obj.Amount = (Convert.ToDecimal(varTran.Amount) - Convert.ToDecimal(varTran.TenderedChange == null ? "0" : varTran.TenderedChange)).ToString();
                        obj.TenderChange = "0";
                        // The payment code is matched case-insensitively. A code missing from the
                        // list makes FirstOrDefault null, and the outer catch returns the content
                        // built so far.
                        obj.BillName = Paymentmodes.Where(a => a.Code.ToLower() == varTran.PaymentCode.ToLower()).FirstOrDefault().Name;
                        obj.BillType = varTran.PaymentCode;
                        obj.CardNo = varTran.CardNo;
                        obj.CurrencyCode = varTran.CurrencyCode;
                        try
                        {
                            BillTransactionmodes.Add(obj);
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    // The bound BillTransactionList is replaced, so a view bound to it shows this
                    // bill's payments.
                    BillTransactionList = BillTransactionmodes;
                    // Every non-voided row is passed here, including combo rows, unlike the
                    // filtered cart list above.
                    decimal MRPPrice = SavedItemsMRPPrice(varBillTran.Where(a => a.VoidFlag.ToLower() == "n").ToList());
                    // The customer is looked up from the bill header's customer code and set on
                    // the payment model before the invoice text is built.
                    pMMODEL.SelectedCustomer = FlexiLocalDBController.Instance.CustomerMasterLocalCustCode(varBillMaster.CustomerCode);
                    // InvoicePrinter receives the full item list, including voided and combo rows,
                    // together with the raw payment rows and the net payment lines. It returns the
                    // base text that the format printers then rework.
                    strBillContent = pMMODEL.InvoicePrinter(varPosData, varPrintBillMaster, varStoreFranchiseeData.FirstOrDefault(), varBillMaster, varBillTran, varBillPay.ToList(), BillTransactionList.ToList(), Decimal.Zero, MRPPrice, Convert.ToInt32(columntype));

                    // FormatId is compared case-insensitively. A value outside format1 to format6
                    // leaves the base invoice text unchanged, and column type "30" picks the
                    // 30-column printer while any other value picks the 40-column one.
                    if (varPrintBillMaster.FormatId.ToLower() == "format1")
                    {
                        strBillContent = columntype == "30" ? pMMODEL.Format1Column30Printer(strBillContent, obCol) : pMMODEL.Format1Column40Printer(strBillContent, obCol);
                    }
                    if (varPrintBillMaster.FormatId.ToLower() == "format2")
                    {
                        strBillContent = columntype == "30" ? pMMODEL.Format2Column30Printer(strBillContent, obCol) : pMMODEL.Format2Column40Printer(strBillContent, obCol);
                    }
                    if (varPrintBillMaster.FormatId.ToLower() == "format3")
                    {
                        strBillContent = columntype == "30" ? pMMODEL.Format3Column30Printer(strBillContent, obCol) : pMMODEL.Format3Column40Printer(strBillContent, obCol);
                    }
                    if (varPrintBillMaster.FormatId.ToLower() == "format4")
                    {
                        strBillContent = columntype == "30" ? pMMODEL.Format4Column30Printer(strBillContent, obCol) : pMMODEL.Format4Column40Printer(strBillContent, obCol);
                    }
                    if (varPrintBillMaster.FormatId.ToLower() == "format5")
                    {
                        strBillContent = columntype == "30" ? pMMODEL.Format5Column30Printer(strBillContent, obCol) : pMMODEL.Format5Column40Printer(strBillContent, obCol);
                    }
                    if (varPrintBillMaster.FormatId.ToLower() == "format6")
                    {
                        strBillContent = columntype == "30" ? pMMODEL.Format6Column30Printer(strBillContent, obCol) : pMMODEL.Format6Column40Printer(strBillContent, obCol);
                    }
                    // Carriage returns are removed before splitting, so Windows and Unix line
                    // endings give the same lines.
                    var checkschemestring = strBillContent.Replace("\r", "").Split('\n').ToList();
                    foreach (var varSChemeQR in checkschemestring)
                    {
                        if (varSChemeQR.Contains("scheme :1"))
                        {
                            var getSchemeApplied = new List<PromoData>();
                            // The scheme section is added at most once, on the first line
                            // containing "scheme :1", and always from an empty promo list.
                            strBillContent = columntype == "30" ? pMMODEL.SchemeFormat1Column30Printer(strBillContent, getSchemeApplied) : pMMODEL.SchemeFormat1Column40Printer(strBillContent, getSchemeApplied);
                            break;
                        }
                    }
                }
                // Holds an empty string when printing is disabled, since strBillContent starts
                // empty.
                return strBillContent;
            }
            catch (Exception ex)
            {
                // Any exception after the counter read returns whatever content had been built,
                // without logging.
                return strBillContent;
            }
        }
        #endregion
        /// <summary>
        /// Builds display entries for the combo rows whose MenuType, split on '-', has
        /// strMainSKUCOde as its second segment; "ccmb-SKU100" belongs to main SKU "SKU100".
        /// </summary>
        public ObservableCollection<CMYSUBItemDisplay> ReturnSubItems(List<Lordalia.Portable.SqliteModel.BillTran> varBillTranSubMenu, string strMainSKUCOde)
        {
            ObservableCollection<CMYSUBItemDisplay> getSKUSubList = new ObservableCollection<CMYSUBItemDisplay>();
            try
            {
                // A MenuType without a '-' throws here while the rows are being enumerated. The
                // catch then returns the entries gathered before that row.
                foreach (var varSubItems in varBillTranSubMenu.Where(a => a.MenuType.Split('-')[1].ToString() == strMainSKUCOde))
                {
                    string skuCode = varSubItems.MenuType.Split('-')[1].ToString();
                    var skuDetails = FlexiLocalDBController.Instance.GetSingleSKUFull(varSubItems.SkuCode);
                    CMYSUBItemDisplay objSubCMY = new CMYSUBItemDisplay();
                    // A row whose SKU is not found in the local SKU table is skipped without
                    // notice.
                    if (skuDetails != null)
                    {
                        objSubCMY.MainSKUCode = skuCode;
                        objSubCMY.SubSKUCode = skuDetails.SkuCode;
                        objSubCMY.Title = skuDetails.SkuShortName.ToUpper();
                        objSubCMY.ImagePath = skuDetails.ImagePath;
                        objSubCMY.Selected = false;
                        objSubCMY.CMYSelectFont = '\uF10C'.ToString();
                        // Quantity and price come from the saved bill row, not from the SKU
                        // master.
                        objSubCMY.Qty = Convert.ToDecimal(varSubItems.Qty);
                        objSubCMY.Price = Convert.ToDecimal(varSubItems.Price);
                        objSubCMY.CmyType = "###";
                        getSKUSubList.Add(objSubCMY);
                    }
                }
                return getSKUSubList;
            }
            catch (Exception ex)
            {
                // The log text holds only the collection's type name, not its items.
                AuditController.AuditLog("Lordalia Sales", "Exception at ReturnSubItems Method with return Value : " + getSKUSubList?.ToString() + " and error Msg : " + ex.Message);
                return getSKUSubList;
            }
        }
        /// <summary>
        /// Sums the savings against MRP for rows sold below MRP: MRP times quantity minus the
        /// stored line price. With MRP 50, SalePrice 40, Qty 2 and Price 80, the row adds 20.
        /// </summary>
        public decimal SavedItemsMRPPrice(List<Lordalia.Portable.SqliteModel.BillTran> lstItems)
        {
            decimal amtmrp = new decimal();
            try
            {

                foreach (var varbilllst in lstItems.ToList())
                {
                    // Rows with MRP equal to or below SalePrice add nothing, so a line cannot
                    // lower the total by itself.
                    if (Convert.ToDecimal(varbilllst.MRP) > Convert.ToDecimal(varbilllst.SalePrice))
                    {
                        amtmrp += (Convert.ToDecimal(varbilllst.MRP) * Convert.ToDecimal(varbilllst.Qty)) - Convert.ToDecimal(varbilllst.Price);
                    }
                }
                return amtmrp;
            }
            catch (Exception ex)
            {
                // On a conversion failure the total gathered so far is logged and returned.
                AuditController.AuditLog("Lordalia Sales", "Exception at SavedItemsMRPPrice Method with return Value : " + amtmrp.ToString() + " and error Msg : " + ex.Message);
                return amtmrp;
            }
        }

        /// <summary>
        /// Clears the item name, price and quantity shown at the bottom of the screen and hides the
        /// currency symbol beside the price.
        /// </summary>
        public void EraseItemprice_name()
        {
            try
            {
                DisplayItemPriceAtBottom = "";
                DisplayItemNameAtBottom = "";
                BottomItemPriceCurrencyTypeVisisbility = false;
                DisplayItemIndividualQty = "";
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Sales", "Exception at EraseItemprice_name Method with   error Msg : " + ex.Message);
            }
        }

        #region Bindeng Implement
        /// <summary>
        /// Show Hide the item section and total controls
        /// </summary>
        public bool ItemCountAndDetailbtnVisibility
        {
            get
            {
                return itemCountAndDetailbtnVisibility;
            }
            set
            {
                // Like most properties here, it raises a change notice only when the value
                // actually changes.
                if (itemCountAndDetailbtnVisibility != value)
                {
                    itemCountAndDetailbtnVisibility = value;
                    OnPropertyChanged("ItemCountAndDetailbtnVisibility");
                }
            }
        }
        /// <summary>
        /// Show scanner entry and number buttons
        /// </summary>
        public bool ScannerEntryVisibility
        {
            get
            {
                return scannerEntryVisibility;
            }
            set
            {
                if (scannerEntryVisibility != value)
                {
                    scannerEntryVisibility = value;
                    OnPropertyChanged("ScannerEntryVisibility");
                }
            }
        }
        /// <summary>
        /// Show Hide got to edit section in scanner
        /// </summary>
        public bool EditScanEntryVisibility
        {
            get
            {
                return editScanEntryVisibility;
            }
            set
            {
                if (editScanEntryVisibility != value)
                {
                    editScanEntryVisibility = value;
                    OnPropertyChanged("EditScanEntryVisibility");
                }
            }
        }
        /// <summary>
        /// Show Hide the parent and child item list if parent clicked, show child & if child clicked, show parent only
        /// </summary>
        public string SelectedMenu
        {
            get
            {
                return selectedMenu;
            }
            set
            {
                if (selectedMenu != value)
                {
                    selectedMenu = value;
                    OnPropertyChanged("SelectedMenu");
                }
            }
        }
        /// <summary>
        /// OkKeyCommand saves the old count on the cart item itself; this bindable value is a
        /// separate copy.
        /// </summary>
        public decimal OldItemCount
        {
            get
            {
                return oldItemCount;
            }
            set
            {
                if (oldItemCount != value)
                {
                    oldItemCount = value;
                    OnPropertyChanged("OldItemCount");
                }
            }
        }
        #endregion
        /// <summary>
        /// Quantity value entry from number selection
        /// </summary>
        public decimal QtyEntry
        {
            get { return qtyentry; }
            // Unlike most properties here, the setter raises a change notice even when the value
            // is the same.
            set { qtyentry = value; OnPropertyChanged("QtyEntry"); }
        }
        /// <summary>
        /// Quantity value entry as string type from number selection
        /// </summary>
        public string QtyentryStr
        {
            get { return qtyentryStr; }
            set
            {
                // The comparison reads the property, which returns the same field.
                if (QtyentryStr != value)
                { qtyentryStr = value; OnPropertyChanged("QtyentryStr"); }
            }
        }

        #region Number IsBoxView Add or Remove
        /// <summary>
        /// Accepts digits with an optional dot and up to three decimals: "12", "12." and "12.345"
        /// pass, while ".5" and "12.3456" fail. A null input throws ArgumentNullException.
        /// </summary>
        public bool IsNumber(string input)
        {
            return Regex.IsMatch(input, @"^\d+(?:\.\d{0,3})?$");
        }
        #endregion
        /// <summary>
        /// Variables used in alternative layout application method
        /// </summary>
        public bool IsDotEnable
        {
            // BTNDotCommand and ClearCharKeyCommand set this flag; the view can bind to it.
            get { return isdotenable; }
            set { isdotenable = value; OnPropertyChanged("IsDotEnable"); }
        }
        /// <summary>
        /// For appying quantity to item using keybroad
        /// </summary>
        public Command AddItemQty
        {
            get
            {
                // Applies the typed quantity without recording the previous count in OldItemCount,
                // unlike OkKeyCommand. Empty, whitespace or non-numeric entry such as "." is
                // stopped here with an alert.
                return new Command(() =>
                {
                    decimal parsedQty;
                    if (string.IsNullOrWhiteSpace(QtyentryStr) || !decimal.TryParse(QtyentryStr, out parsedQty))
                    {
                        pv.PopupAlertMethod("Alert", "Enter Amount Greaterthan 0", "Exit");
                        return;
                    }
                    // Resetting Count makes the next digit key start a fresh entry.
                    Count = 0;
                    // The entry is parsed with the invariant culture, so "." is always the decimal
                    // separator.
                    staticCartItem.ItemCount = Convert.ToDecimal(QtyentryStr, System.Globalization.CultureInfo.InvariantCulture);
                    OnPropertyChanged("AddItemQty");
                    AuditController.AuditLog("Lordalia Sale", "Item Count " + selectedNumber.Number + " Selected for " + staticCartItem.SkuCode + " ");
                    // Listeners for "UpdateCartItemFromPopupNew" get the edited item; here the
                    // message goes out before the main list is shown again.
                    MessagingCenter.Send("LORDALIA", "UpdateCartItemFromPopupNew", staticCartItem);
                    CheckQuantity = true;
                    HideOrShowMainList(true);
                });
            }
        }
        /// <summary>
        /// Keypad state without change notices: 0 means the next key replaces QtyentryStr, and 1
        /// means keys append to it.
        /// </summary>
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        /// <summary>
        /// For appying 1 quantity to item using keybroad
        /// </summary>
        public Command BTN1Command
        {

            get
            {
                return new Command(() =>
                {
                    // The first key after a reset replaces the shown value: after Clear the entry
                    // is "1", pressing 5 gives "5", and pressing 2 next gives "52". A null entry
                    // with Count 0 falls to the append branch, and appending to null gives just
                    // the digit.
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = 1;
                        QtyentryStr = QtyentryStr + (1).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (1).ToString();
                    }

                });
            }
        }
        /// <summary>
        /// For appying 2 quantity to item using keybroad
        /// </summary>
        public Command BTN2Command
        {
            get
            {
                return new Command(() =>
                {
                    // Same replace-then-append rule as BTN1Command, with the digit 2.
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (2).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (2).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying 3 quantity to item using keybroad
        /// </summary>
        public Command BTN3Command
        {

            get
            {
                return new Command(() =>
                {

                    // Same replace-then-append rule as BTN1Command, with the digit 3.
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (3).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (3).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying 4 quantity to item using keybroad
        /// </summary>
        public Command BTN4Command
        {
            get
            {
                return new Command(() =>
                {

                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (4).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (4).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying 5 quantity to item using keybroad
        /// </summary>
        public Command BTN5Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (5).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (5).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying 6 quantity to item using keybroad
        /// </summary>
        public Command BTN6Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (6).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (6).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying 7 quantity to item using keybroad
        /// </summary>
        public Command BTN7Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (7).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (7).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying 8 quantity to item using keybroad
        /// </summary>
        public Command BTN8Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (8).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (8).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying 9 quantity to item using keybroad
        /// </summary>
        public Command BTN9Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (9).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (9).ToString();
                    }
                });
            }
        }
        /// <summary>
        /// For appying Decimal qty to item using keybroad
        /// </summary>
        public Command BTNDotCommand
        {
            // The first press replaces the entry with ".". Later presses append a dot only if none
            // is present, so a second dot is never added. IsDotEnable ends true in that branch
            // either way, because its last assignment follows both cases.
            get { return new Command(() => { if (QtyentryStr != null && Count == 0) { QtyentryStr = ""; Count++; QtyentryStr = QtyentryStr + "."; } else { if (QtyentryStr.Contains('.') == true) { IsDotEnable = false; } else { QtyentryStr = QtyentryStr + "."; } IsDotEnable = true; } }); }
        }
        /// <summary>
        /// For appying 0 quantity to item using keybroad
        /// </summary>
        public Command BTN0Command
        {
            get
            {
                return new Command(() =>
                {


                    // Zero follows the same rule, so a leading zero can start an entry, as in "0"
                    // then "05".
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count++;
                        QtyentryStr += (0).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (0).ToString();
                    }
                });
            }
        }

        /// <summary>
        /// Enter button Code
        /// </summary>
        public Command OkKeyCommand
        {
            get
            {
                return new Command(() =>
                {
                    try
                    {
                        // Count is reset first, so the keypad starts fresh even when the
                        // conversion below fails.
                        Count = 0;
                        // The previous count is saved before parsing. If QtyentryStr is not a
                        // number, OldItemCount has already been overwritten while ItemCount keeps
                        // its old value, and the exception is swallowed silently.
                        staticCartItem.OldItemCount = staticCartItem.ItemCount;
                        staticCartItem.ItemCount = Convert.ToDecimal(QtyentryStr, System.Globalization.CultureInfo.InvariantCulture);
                        CheckQuantity = true;
                        HideOrShowMainList(true);
                        // Here the main list is shown before the update message is sent, the
                        // reverse of the order in AddItemQty.
                        MessagingCenter.Send("LORDALIA", "UpdateCartItemFromPopupNew", staticCartItem);
                        IsDotEnable = false;
                    }
                    catch (Exception ex)
                    {

                    }
                });
            }
        }
        /// <summary>
        /// Clear button Code
        /// </summary>
        public Command ClearKeyCommand
        {
            get
            {
                return new Command(() =>
                {
                    // The entry goes back to "1" with Count 0, so the next digit replaces that "1"
                    // instead of appending to it.
                    Count = 0;
                    QtyentryStr = "1";
                });
            }
        }
        /// <summary>
        /// ClearChar Command
        /// </summary>
        public Command ClearCharKeyCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (!string.IsNullOrWhiteSpace(QtyentryStr))
                    {

                        // When keys are in append mode, the dot is enabled again, since the
                        // removed character may have been the dot.
                        if (Count == 1)
                        {
                            IsDotEnable = true;
                        }
                        // Deletes only the last character; an entry of "1" becomes empty, and a
                        // further press shows the empty-entry alert.
                        QtyentryStr = QtyentryStr.Substring(0, QtyentryStr.Length - 1);

                    }
                    else
                    {
                        pv.PopupAlertMethod("Alert", "Entry is Empty", "Ok");
                    }
                });
            }
        }
        /// <summary>
        /// BackspaceKeyCommand Command
        /// </summary>
        public Command BackKeyCommand
        {
            get
            {
                return new Command(() =>
                {
                    Count = 0;
                    // In refund mode only the number buttons are hidden; otherwise the main item
                    // list is shown again. The entry text is left as it is either way.
                    if (BillRefundEnable)
                    {
                        BoolNumberButtonVisible = false;
                    }
                    else
                    {
                        HideOrShowMainList(true);
                    }

                });
            }
        }

        /// <summary>
        /// Property For keyboard Visiblity in Search Entry USing scanner
        /// </summary>
        public bool UWPVisibleScanEntry
        {
            get
            {
                return uWPVisibleScanEntry;
            }
            set
            {
                // Each of the three scan-entry visibility flags raises its change notice only on a
                // real change.
                if (uWPVisibleScanEntry != value)
                {
                    uWPVisibleScanEntry = value;
                    OnPropertyChanged("UWPVisibleScanEntry");
                }
            }
        }
        /// <summary>
        /// Property For keyboard Visiblity in Search Entry USing scanner
        /// </summary>
        public bool KeyboardVisibleScanEntry
        {
            get
            {
                return keyboardVisibleScanEntry;
            }
            set
            {
                if (keyboardVisibleScanEntry != value)
                {
                    keyboardVisibleScanEntry = value;
                    OnPropertyChanged("KeyboardVisibleScanEntry");
                }
            }
        }
        /// <summary>
        /// Property For keyboard Visiblity in Search Entry USing scanner
        /// </summary>
        public bool AndroidVisibleScanEntry
        {
            get
            {
                return androidVisibleScanEntry;
            }
            set
            {
                if (androidVisibleScanEntry != value)
                {
                    androidVisibleScanEntry = value;
                    OnPropertyChanged("AndroidVisibleScanEntry");
                }
            }
        }
    }


}
