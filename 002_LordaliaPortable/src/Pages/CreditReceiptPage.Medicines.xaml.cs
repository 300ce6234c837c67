/*
 * Drives a popup where the user picks medicines from a grid, a customer from a list and a payment
 * type, then creates a credit receipt. The constructor starts loading customers and trims the
 * payment picker to what the logged-in branch allows. The create handler validates the inputs,
 * takes a snapshot of the grid selection and may record stock adjustments. It then posts any card
 * or wallet payment, creates the receipt and its items, renders a PDF, opens a share popup and
 * closes the page. A flag field blocks a second creation while one is running, and shared Utils
 * state carries branch settings, chosen images and report data between these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Settings;
using Lordalia.Portable.APIClient;
using Lordalia.Portable.DataTypes;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Popups;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditReceiptPage : PopupPage
    {
        public CreditReceiptPage()
        {
            InitializeComponent();
            // Each customer row is built in code by CreateCustomerCell, and fillCustomerDetails
            // supplies the rows.
            list.ItemTemplate = new DataTemplate(CreateCustomerCell);

            // Not awaited, so the constructor returns before customers arrive; ItemsSource is set
            // whenever the call completes.
            fillCustomerDetails();

            // The picker starts with all three options, and the next two blocks may remove Card
            // and Wallet. The create handler compares the selected text against these exact
            // strings.
            PaymentTypes.Items.Add("Cash");
            PaymentTypes.Items.Add("Card");
            PaymentTypes.Items.Add("Wallet");

            if (Utils.SelectedLoginBranch.MobileWallets == false)
            {
                // The removal is queued on the main thread, so the option goes away shortly after
                // construction rather than at once.
                Device.BeginInvokeOnMainThread(() =>
                {
                    PaymentTypes.Items.Remove(PaymentTypes.Items.FirstOrDefault(x => x == "Wallet"));
                });
            }

            if (Utils.SelectedLoginBranch.CardPayment == false)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PaymentTypes.Items.Remove(PaymentTypes.Items.FirstOrDefault(x => x == "Card"));
                });
            }
        }

        /// <summary>
        /// Builds one customer row: a two-by-two grid holding only the mobile number, bound to
        /// MobileNo and placed in column 0, row 1, inside a gray-bordered frame.
        /// </summary>
        ViewCell CreateCustomerCell()
        {
            var mobileNoLabel = new Label
            {
                TextColor = Color.Gray,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                LineBreakMode = LineBreakMode.WordWrap
            };
            mobileNoLabel.SetBinding(Label.TextProperty, "MobileNo");

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.Children.Add(mobileNoLabel, 0, 1);

            return new ViewCell
            {
                View = new Frame
                {
                    BorderColor = Color.Gray,
                    Content = grid
                }
            };
        }

        async Task fillCustomerDetails()
        {
            try
            {
                // On failure the error is only written to the log file; no message is shown and
                // ItemsSource is left as it was.
                List<UserCustomers> Customers = await MobileMastersClient.CurrentClient.GetCustomerDetails();
                list.ItemsSource = Customers;
            }
            catch (Exception e)
            {
                await MobileMastersClient.CurrentClient.WriteLogFile("Error will fetching customer details"
                    + "\n Exception Message : " + e.Message
                    + "\n Stack Trace : " + e.StackTrace);
            }   
        }

        private async void CancelClicked(object sender, EventArgs e)
        {
            try
            {
                // A non-null pending payment set marks a sync in progress. The user must confirm
                // before it is dropped, and declining leaves the page open.
                if (Utils.SelectedPaymentsSQLite != null)
                {
                    bool s = await Application.Current.MainPage.DisplayAlert("Confirm", "Are you sure to leave this page, Sync will be cancled?", "Confirm", "cancel");
                    if (s == true)
                    {
                        Utils.SelectedPaymentsSQLite = null;
                    }
                    else return;
                }

                syncIndicator.IsVisible = false;
                Utils.SelectedChallan = null;
                // The grid selection is cleared only after the pop completes.
                await PopupNavigation.Instance.PopAsync();
                gvMedicines.ClearSelections();
            }
            catch (Exception ex)
            {
                await Utils.ExceptionMessage(ex, GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Path of the last generated PDF, handed to the share popup.
        /// </summary>
        string tempFilePath;
        /// <summary>
        /// Guard against re-entry for CreateCreditReceiptClicked. Each validation return, the
        /// success path and the catch block reset it so a later tap can try again.
        /// </summary>
        bool IsCreateing = false;
        private async void CreateCreditReceiptClicked(object sender, EventArgs e)
        {
            try
            {
                if (IsCreateing)
                    return;
                IsCreateing = true;

                // Checks run in this order and stop at the first failure: medicines, then
                // customer, then payment type, then the fields the chosen type needs.
                if (gvMedicines.SelectedItems.Count <= 0)
                {
                    IsCreateing = false;
                    await DisplayAlert("Required",
                               "Select atleast one medicine",
                               "OK");
                    return;
                }
                else if (list.SelectedItem == null)
                {
                    IsCreateing = false;
                    await Application.Current.MainPage.DisplayAlert("Required", "Select Customer to create credit receipt", "Ok");
                    return;
                }
                else if (PaymentTypes.SelectedIndex == -1)
                {
                    IsCreateing = false;
                    await Application.Current.MainPage.DisplayAlert("Required", "Select atleast one Payment Type", "Ok");
                    return;
                }
                else if (string.IsNullOrEmpty(TxtCashAmt.Text) && PaymentTypes.SelectedItem.ToString() == "Cash")
                {
                    IsCreateing = false;
                    await Application.Current.MainPage.DisplayAlert("Required", "Enter Cash Amount of Credit Receipt", "Ok");
                    return;
                }
                else if ((string.IsNullOrEmpty(txtCardNo.Text) || string.IsNullOrEmpty(txtCardAmount.Text)) && PaymentTypes.SelectedItem.ToString() == "Card")
                {
                    IsCreateing = false;
                    await Application.Current.MainPage.DisplayAlert("Required", "Enter Card Number and Card Amount for Credit Receipt", "Ok");
                    return;
                }
                else if ((string.IsNullOrEmpty(txtWalletPhno.Text) || string.IsNullOrEmpty(txtWalletOTP.Text)
                    || string.IsNullOrEmpty(txtWalletAmount.Text)) && PaymentTypes.SelectedItem.ToString() == "Wallet")
                {
                    IsCreateing = false;
                    await Application.Current.MainPage.DisplayAlert("Required", "Enter Wallet Phone Number, OTP and Wallet Amount for Credit Receipt", "Ok");
                    return;
                }

                // These defaults stay in place for Cash: empty images, zero amounts and numbers,
                // and IsElectronicPayment false, so no card or wallet payment is posted.
                string Cardimg = string.Empty, walletimg = string.Empty, electronicPayment = string.Empty;
                decimal? CardAmount = 0, walletAmount = 0;
                long? cardno = 0, walletno = 0, walletOTP = 0;
                bool? IsElectronicPayment = false;

                if (PaymentTypes.SelectedItem.ToString() == "Card")
                {
                    // Utils.SelectedCardImageFile must be set before this point; its photo is
                    // resized to fit 1024 by 1024. Non-numeric amount or card text makes Convert
                    // throw, which ends in the catch block.
                    Cardimg = ImageResizer.ResizeImageAndSaveToBytes(Utils.SelectedCardImageFile.Path, 1024, 1024);
                    CardAmount = Convert.ToDecimal(txtCardAmount.Text);
                    cardno = Convert.ToInt64(txtCardNo.Text);
                    IsElectronicPayment = true;
                    electronicPayment = "Card";
                }
                else if (PaymentTypes.SelectedItem.ToString() == "Wallet")
                {
                    // Same as the card branch, but it uses the wallet image, and the phone number
                    // and OTP are both parsed as 64-bit integers.
                    walletimg = ImageResizer.ResizeImageAndSaveToBytes(Utils.SelectedWalletImageFile.Path, 1024, 1024);
                    walletAmount = Convert.ToDecimal(txtWalletAmount.Text);
                    walletno = Convert.ToInt64(txtWalletPhno.Text);
                    walletOTP = Convert.ToInt64(txtWalletOTP.Text);
                    IsElectronicPayment = true;
                    electronicPayment = "Wallet";
                }

                bool Is;
                // The set is built from the grid selection before the indicator is shown; the
                // receipt items and stock adjustment both use this set.
                HashSet<object> SelectedMedicines = await ShowLoadingIndicator();

                // Stock is adjusted only when the branch enables auto adjustment and its bill
                // format is not VAT. A false result only resets the guard, and creation still goes
                // on.
                if (Utils.SelectedLoginBranch.AutoStockAdjustment == true && Utils.SelectedLoginBranch.BillFormat != "VAT")
                {
                    Is = await ChallanItems(SelectedMedicines);
                    if (Is == false)
                    {
                        IsCreateing = false;
                    }
                }

                // Only Card or Wallet reaches this call; the values for the type not chosen stay
                // at their defaults.
                if (IsElectronicPayment == true)
                {
                    await MobileMastersClient.CurrentClient.AddCardPayment(Cardimg, CardAmount, cardno, Utils.SelectedCardImageFile?.AlbumPath, walletimg, walletAmount, walletno, IsElectronicPayment, Utils.SelectedWalletImageFile?.AlbumPath);
                }

                // The selected customer is cast to AutoCompleteBoxItem, and its Tag and Text are
                // passed as strings together with the raw cash text.
                int? ReceiptNo = await MobileMastersClient.CurrentClient.AddCreditReceipt(TxtCashAmt.Text, ((Telerik.XamarinForms.Input.AutoCompleteBoxItem)list.SelectedItem).Tag.ToString(), PaymentTypes.SelectedItem.ToString(), IsElectronicPayment, ((Telerik.XamarinForms.Input.AutoCompleteBoxItem)list.SelectedItem).Text.ToString());
                // Items come from the snapshot taken before the indicator appeared, not from the
                // live grid.
                await MobileMastersClient.CurrentClient.ReceiptItems(ReceiptNo, SelectedMedicines);

                // These Utils values feed the report built next. For example, receipt 57 gives the
                // header "CREDIT RECEIPT No : 57", and the cash text becomes the footer.
                Utils.SelectedProductDetails = gvMedicines.SelectedItems.OfType<dynamic>().ToList();
                Utils.Header = string.Format("CREDIT RECEIPT No : {0}", ReceiptNo);
                Utils.HeaderValue = "0";
                Utils.FooterValue = TxtCashAmt.Text;

                // Create Bill image
                CreditReceiptImage salebillImage = new CreditReceiptImage();
                await salebillImage.LoadReportRowDataTest();

                // Create and save to pdf
                Utils.Rows = salebillImage.Rows;
                tempFilePath = await PdfFileSaver.SavePdfToFile(salebillImage.stream, "CreditReceipt.pdf");
                // Rows are cleared right after the PDF is saved, so the next report starts empty.
                Utils.Rows.Clear();

                // Starts the stock adjustment sync once the receipt and its PDF exist.
                StockAdjustmentSyncService.SyncStockAdjs();

                await PopupNavigation.Instance.PushAsync(new ShareBillPopUp(TxtCashAmt.Text, "Credit Receipt", tempFilePath));

                // Clears the grid and closes this page; the share popup was pushed just before.
                SalesReceipt();
                IsCreateing = false;
            }
            catch (Exception ex)
            {
                await Utils.ExceptionMessage(ex, GetType().Name, MethodBase.GetCurrentMethod().Name);
                IsCreateing = false;
                // After logging, the indicator fades out and a connectivity alert is shown,
                // whatever kind of exception occurred.
                await syncIndicator.FadeTo(0, 500);
                syncIndicator.IsVisible = false;
                await Application.Current.MainPage.DisplayAlert("No Internet",
                       "Check your internet connection",
                       "OK");
            }
        }

        void SalesReceipt()
        {
            try
            {
                gvMedicines.SelectedItems.Clear();
                // The fade and pop are queued on the main thread, so the two lines below may run
                // before them.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await syncIndicator.FadeTo(0, 180);
                    syncIndicator.IsVisible = false;

                    await PopupNavigation.Instance.PopAsync();
                });

                syncIndicator.IsVisible = false;
                Utils.SelectedChallan = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        async Task<HashSet<object>> ShowLoadingIndicator()
        {
            try
            {
                // Takes a snapshot of the grid selection into a set, then shows the indicator on
                // the main thread. Nothing is awaited, so the task completes synchronously.
                HashSet<object> SelectedMedicines = new HashSet<object>(gvMedicines.SelectedItems.OfType<dynamic>());
                Device.BeginInvokeOnMainThread(() =>
                {
                    LabelLoading.Text = "Please wait, Generating credit receipt...";
                    syncIndicator.IsVisible = true;
                });
                return SelectedMedicines;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        async Task<bool> ChallanItems(HashSet<object> SelectedMedicines)
        {
            try
            {
                // One slot per selected item, filled in loop order and later joined for the server
                // update.
                string[] stockMaster = new string[SelectedMedicines.Count];
                long count = 0;
                foreach (var rowItem in SelectedMedicines)
                {
                    dynamic GValue = rowItem;
                    StockAdjustmentSQLite challan = new StockAdjustmentSQLite();

                    challan.StockAdjustSyncToServer = true;
                    challan.StockAdjustmentBatch = Convert.ToString(GValue.BatchCode);
                    challan.StockAdjustmentProductName = Convert.ToString(GValue.Prod_Name);
                    challan.StockAdjustmentQty = Convert.ToInt32(GValue.Qty);
                    // Every line gets category ID 2 and the logged-in branch ID.
                    challan.StockAdjustmentCategoryID = 2;
                    challan.StockAdjustmentBranchID = Utils.SelectedLoginBranch.BranchID;

                    // A failed local save is ignored, so the remaining items and the server update
                    // still go ahead.
                    try
                    {
                        await StockAdjustmentSQLite.SaveSalesReceiptToStockAdjustment(challan);
                    }
                    catch (Exception) { }
                    stockMaster[count] = Convert.ToString(GValue.BatchCode);
                    count++;
                }
                // For example, batches A1 and B2 are sent as "A1,B2", together with false.
                await MobileMastersClient.CurrentClient.UpdateStockQty(String.Join(",", stockMaster), false);
                return true;
            }
            catch (Exception ex)
            {
                // Any error from reading item values or from the server update is shown to the
                // user, logged together with the selected challan product name, and returned as
                // false.
                await Application.Current.MainPage.DisplayAlert("Offline",
                          "Error occured in sending Challan to Google Cloud.",
                          "Ok");

                await StockAdjustmentSyncService.SendLogsToServer("Credit Receipt/Medicine Name: "
                    + Utils.SelectedChallanProductName + ex.Message + ex.StackTrace);
                return false;
            }
        }
    }
}
