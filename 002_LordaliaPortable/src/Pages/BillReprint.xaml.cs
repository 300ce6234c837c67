/*
 * Shows a popup that lists locally stored bills for the current location and device so one can be
 * chosen for reprinting. On appearing, LoadItems reads the bills into BIllReprintList and binds
 * them to the list. A bill is chosen either by tapping a row or by typing or scanning a bill
 * barcode into the search box. Both paths hand the bill to the BillReprintViewModel that is the
 * BindingContext and then close the popup. In barcode-only mode, typing speed is measured with the
 * shared startTime and endTime fields to reject keyed-in input.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using System.Linq;
using System.ComponentModel;
using Lordalia.Portable.ViewModels;

namespace Lordalia.Portable.Pages
{
    public partial class BillReprint : PopupPage
    {
        FlexiDBController manager;
        /// <summary>
        /// Full, unfiltered bill list built by LoadItems; search filters and barcode lookups are
        /// always run against this list, never against the list's current ItemsSource.
        /// </summary>
        public List<BillReprintModel> BIllReprintList;
        /// <summary>
        /// startTime and endTime are written only in barcode-only mode, to time how long the search
        /// text took to be entered.
        /// </summary>
        public DateTime startTime;
        public DateTime endTime;
        public INotifyPropertyChanged Model { get; set; }
        /// <summary>
        /// The model is stored and set as BindingContext only after InitializeComponent, and every
        /// handler below casts BindingContext back to BillReprintViewModel.
        /// </summary>
        public BillReprint(BillReprintViewModel model)
        {
            try
            {
                AuditController.AuditLog("Bill Reprint", "Opened bill reprint popup  ", manager);
                manager = FlexiDBController.DefaultManager;
                this.Model = model;
                InitializeComponent();
                this.BindingContext = Model;
                // Tapping outside the popup does not dismiss it; it closes through ClosePopUp, a
                // tapped row or a matched barcode.
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Reprint", "Exception at BillReprint Consrtuctor method with error Msg : " + ex.Message, null);
            }

        }
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Waits 100 ms before focusing the search box and loading. The list's ItemsSource
                // is assigned only after LoadItems has filled BIllReprintList.
                await Task.Delay(100);

                txtSearchBill.Focus();
                AuditController.AuditLog("Bill Reprint", "Loading bill reprint list  ", manager);
                await LoadItems(true);
                list.ItemsSource = BIllReprintList;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Reprint", "Exception at BillReprint OnAppearing method with error Msg : " + ex.Message, null);
            }
        }

        /// <summary>
        /// The showActivityIndicator argument is not read. Nothing inside is awaited, so the
        /// database query and the mapping run synchronously on the caller's thread.
        /// </summary>
        private async Task LoadItems(bool showActivityIndicator)
        {
            try
            {
                BillReprintViewModel model = this.BindingContext as BillReprintViewModel;
                model.ButtonEnDB = false;
                model.RunSpinnerED = !model.ButtonEnDB;
                // Bills are fetched for the logged-in user's location code and device info.
                var bills = FlexiLocalDBController.Instance.GetBillMastForReprint(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.DeviceInfo);
                // The reprint button is hidden when no bills are found.
                model.ReprintButtonVisibility = bills.Count == 0 ? false : true;
                List<BillReprintModel> bIllReprintList = new List<BillReprintModel>();
                // Each bill becomes a display row. BillNo and BillDate are converted with
                // ToString, so searches match on the text form. UserName is the logged-in user's
                // name, not a value from the bill, and every row gets the same FontAsm glyph.
                bIllReprintList = bills.Select(varBill => new BillReprintModel()
                {
                    BillNo = varBill.BillNo.ToString(),
                    BillDate = varBill.BillDate.ToString(),
                    NettTotal = varBill.NettTotal,
                    UserName = FlexiLocalDBController.UserInfo.UserName,
                    FontAsm = "\uF02F",
                }).ToList();
                model.ButtonEnDB = true;
                model.RunSpinnerED = !model.ButtonEnDB;
                this.BIllReprintList = bIllReprintList;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Reprint", "Exception at BillReprint LoadItems method with error Msg : " + ex.Message, null);
            }
        }

        /// <summary>
        /// Shows an ActivityIndicator for at least 2 seconds. The constructor starts a 2000 ms
        /// delay and shows the indicator. Dispose hides it only after that delay completes, so a
        /// 300 ms operation still shows it for about 2 seconds.
        /// </summary>
        private class ActivityIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private ActivityIndicator indicator;
            private Task indicatorDelay;

            public ActivityIndicatorScope(ActivityIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;

                    if (showIndicator)
                    {
                        // The delay starts before the indicator is shown, so the 2-second minimum
                        // is measured from construction.
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {

                }
            }

            private void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    this.indicator.IsVisible = isActive;
                    this.indicator.IsRunning = isActive;
                }
                catch (Exception ex)
                {

                }
            }

            /// <summary>
            /// TaskScheduler.FromCurrentSynchronizationContext throws when the calling thread has
            /// no synchronization context, so Dispose must be called on the UI thread for the hide
            /// to run. Any exception here is swallowed.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {

                }
            }

        }
        /// <summary>
        /// Same minimum-display pattern as ActivityIndicatorScope, but it drives a Telerik
        /// RadBusyIndicator through IsBusy instead of IsRunning.
        /// </summary>
        private class BusyIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private RadBusyIndicator indicator;
            private Task indicatorDelay;

            public BusyIndicatorScope(RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;

                    if (showIndicator)
                    {
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {

                }
            }

            private void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    this.indicator.IsVisible = isActive;
                    this.indicator.IsBusy = isActive;
                }
                catch (Exception ex)
                {

                }
            }

            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {

                }
            }

        }

        /// <summary>
        /// Handles each change of the search text. Users with the "onlybarcode" access right may
        /// only scan. Everyone else gets a live filter plus a barcode lookup once the text is long
        /// enough.
        /// </summary>
        private async void SearchReprintBill_TextChanged(object sender, TextChangedEventArgs e)
        {

            BillReprintViewModel model = this.BindingContext as BillReprintViewModel;
            // Counts access entries whose sub-module name matches "onlybarcode" case-insensitively
            // and that grant access. One such entry is enough to switch to barcode-only mode.
            var cnt = FlexiLocalDBController.UserAccessList.Where(a => a.SubModuleName.ToLower() == "onlybarcode" && a.IsAccess).Count();
            if (cnt > 0)
            {
                // The clock restarts whenever the text grows from empty or is one character long.
                // Every other change, including clearing the box, updates endTime.
                if (String.IsNullOrWhiteSpace(e.OldTextValue))
                {
                    startTime = DateTime.Now;
                }
                if ((e.NewTextValue).Length == 1 && e.NewTextValue.Length != 0)
                {
                    startTime = DateTime.Now;
                }
                else
                {
                    endTime = DateTime.Now;
                }
                // In this mode the lookup needs more than 12 characters, for example 13; the other
                // mode starts at 12.
                if ((e.NewTextValue).Length > 12)
                {
                    var totalMilliseconds = (int)(endTime - startTime).TotalMilliseconds;
                    // Input counts as a scan only when no time has passed between the first and
                    // latest characters as DateTime.Now reports it. Any positive gap is treated as
                    // typing, so the box is cleared and the user is asked to scan.
                    if (totalMilliseconds > 0)
                    {
                        Application.Current.MainPage.DisplayAlert("Info", "Scan the Barcode", "Return");
                        txtSearchBill.Text = "";
                        txtSearchBill.Focus();
                    }
                    else
                    {
                        try
                        {
                            AuditController.AuditLog("BillReprint", "Scanned Bill With Barcode : " + txtSearchBill.Text, null);
                            var p = txtSearchBill.Text;
                            // The first character is read as a digit n, and the bill number is the
                            // last n characters. Example: "5000000012345" gives n = 5 and
                            // Substring(13 - 5, 5) = "12345". A first character that is not a
                            // digit, or n greater than the text length, throws, and the catch
                            // returns silently.
                            string firstPlaceNo = p.Substring(0, 1);
                            string BillNumber = p.Substring(p.Length - Convert.ToInt32(firstPlaceNo), Convert.ToInt32(firstPlaceNo));
                            AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber, null);
                            // Exact match on the BillNo text. Duplicate bill numbers count more
                            // than once, but any count above zero selects the bill.
                            var bill = BIllReprintList.Where(a => a.BillNo == BillNumber).Count();
                            if (bill > 0)
                            {
                                // The view model loads the bill by number before the box is
                                // cleared and the popup is closed. Clearing the box raises this
                                // handler again with empty text, which does nothing here.
                                await model.GetBillDataWithBillNo(BillNumber);
                                txtSearchBill.Text = "";
                                PopupNavigation.Instance.PopAsync();
                            }
                            else
                            {
                                AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber + ".Not Found in the List", null);
                                Application.Current.MainPage.DisplayAlert("Info", "Bill Not Found", "Return");
                                txtSearchBill.Text = "";
                                txtSearchBill.Focus();
                            }
                        }
                        catch (Exception ex)
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                // Filter mode: an empty box restores the full list. Any other text shows only
                // bills whose number contains it. Text of 12 or more characters is also tried as a
                // barcode.
                try
                {
                    if (string.IsNullOrEmpty(e.NewTextValue))
                        list.ItemsSource = BIllReprintList;
                    else
                    {
                        // The filter uses a case-sensitive substring match, and ItemsSource
                        // receives a lazy LINQ query over BIllReprintList.
                        list.ItemsSource = BIllReprintList.Where(x => x.BillNo.Contains(e.NewTextValue));
                        // From 12 characters on, the text is decoded and looked up the same way as
                        // in barcode-only mode, without any timing check.
                        if ((e.NewTextValue).Length >= 12)
                        {
                            try
                            {
                                AuditController.AuditLog("BillReprint", "Scanned Bill With Barcode : " + txtSearchBill.Text, null);
                                var p = txtSearchBill.Text;
                                string firstPlaceNo = p.Substring(0, 1);
                                string BillNumber = p.Substring(p.Length - Convert.ToInt32(firstPlaceNo), Convert.ToInt32(firstPlaceNo));
                                AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber, null);
                                var bill = BIllReprintList.Where(a => a.BillNo == BillNumber).Count();
                                if (bill > 0)
                                {
                                    await model.GetBillDataWithBillNo(BillNumber);
                                    txtSearchBill.Text = "";
                                    PopupNavigation.Instance.PopAsync();
                                }
                                else
                                {
                                    AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber + ".Not Found in the List", null);
                                    Application.Current.MainPage.DisplayAlert("Info", "Bill Not Found", "Return");
                                    txtSearchBill.Text = "";
                                    txtSearchBill.Focus();
                                }
                                return;
                            }
                            catch (Exception ex)
                            {
                                return;
                            }
                        }
                    }
                }
                catch (Exception)
                { }
            }
        }
        /// <summary>
        /// Runs the same filter-then-barcode logic as the non-barcode branch of
        /// SearchReprintBill_TextChanged, without the access-right check or the timing check.
        /// </summary>
        private async void SearchReprintBill_TextChanged_Original(object sender, TextChangedEventArgs e)
        {

            BillReprintViewModel model = this.BindingContext as BillReprintViewModel;
            try
            {
                if (string.IsNullOrEmpty(e.NewTextValue))
                    list.ItemsSource = BIllReprintList;
                else
                {
                    list.ItemsSource = BIllReprintList.Where(x => x.BillNo.Contains(e.NewTextValue));
                    if ((e.NewTextValue).Length >= 12)
                    {
                        try
                        {
                            AuditController.AuditLog("BillReprint", "Scanned Bill With Barcode : " + txtSearchBill.Text, null);
                            var p = txtSearchBill.Text;
                            string firstPlaceNo = p.Substring(0, 1);
                            string BillNumber = p.Substring(p.Length - Convert.ToInt32(firstPlaceNo), Convert.ToInt32(firstPlaceNo));
                            AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber, null);
                            var bill = BIllReprintList.Where(a => a.BillNo == BillNumber).Count();
                            if (bill > 0)
                            {
                                await model.GetBillDataWithBillNo(BillNumber);
                                txtSearchBill.Text = "";
                                PopupNavigation.Instance.PopAsync();
                            }
                            else
                            {
                                AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber + ".Not Found in the List", null);
                                Application.Current.MainPage.DisplayAlert("Info", "Bill Not Found", "Return");
                                txtSearchBill.Text = "";
                                txtSearchBill.Focus();
                            }
                            return;
                        }
                        catch (Exception ex)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Writes the close action to the audit log, then removes the top popup from
        /// Rg.Plugins.Popup's navigation stack.
        /// </summary>
        private async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("Bill Reprint", "Closed bill reprint popup  ", manager);
                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Reprint", "Exception at BillReprint ClosePopUp event with error Msg : " + ex.Message, null);
            }
        }
        /// <summary>
        /// Handles a tapped row. SelectedBillItem is set before BillReprintCommand runs with a null
        /// parameter, so the command must take the bill from the view model's selection. Any
        /// exception is ignored.
        /// </summary>
        private async void SelectBillPrint(object sender, ItemTappedEventArgs e)
        {
            try
            {
                BillReprintModel item = (BillReprintModel)e.Item;
                BillReprintViewModel model = this.BindingContext as BillReprintViewModel;
                (this.BindingContext as BillReprintViewModel).SelectedBillItem = item;
                (this.BindingContext as BillReprintViewModel).BillReprintCommand.Execute(null);
                // The popup is closed right after the command is started, without waiting for the
                // close to finish.
                AuditController.AuditLog("BillReprint Select", "Selected an " + item.BillNo + " item from auto complete", null);
                PopupNavigation.Instance.PopAsync();
            }
            catch (System.Exception ex)
            {

            }
        }
    }
}
