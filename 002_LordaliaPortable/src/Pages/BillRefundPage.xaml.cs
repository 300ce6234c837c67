/*
 * Shows a popup listing the bills for this location and device so one can be chosen for refund,
 * either by tapping a row or by typing or scanning a barcode into the search box. OnAppearing
 * loads the bills through LoadItems into the view model's BillItems and into the BillCancelList
 * snapshot, which the search handler filters and matches against. A tap needs a reachable network
 * before it hands the bill to the view model's BillRefundCommand, while a barcode match calls
 * GetBillRefundDataWithBillNo instead. Both paths close the popup. Users with the "onlybarcode"
 * access right must scan, which is judged by how fast the characters arrive.
 */
using Lordalia.Portable.DB;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Lordalia.Portable;
using Lordalia.Portable.Controller;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillRefundPage : PopupPage
    {
        /// <summary>
        /// Passed to the audit log calls in the constructor, LoadItems, OnAppearing and ClosePopUp.
        /// </summary>
        FlexiDBController manager;
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }
        /// <summary>
        /// Shows the network error alerts when a tapped bill cannot be sent on.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// A separate List copy of the loaded bills. It stays null until LoadItems finishes, so a
        /// search typed before then throws inside the handler's try blocks.
        /// </summary>
        public List<BillCancelModel> BillCancelList;
        /// <summary>
        /// startTime and endTime bracket the typing of one entry. In barcode-only mode their gap
        /// decides whether the text counts as a scan.
        /// </summary>
        public DateTime startTime;
        public DateTime endTime; 

        /// <summary>
        /// Any exception here is swallowed, so a failure can leave the popup partly set up without
        /// a binding context.
        /// </summary>
        public BillRefundPage(BillRefundViewModel model)
        {
            try
            {
                manager = FlexiDBController.DefaultManager;
                AuditController.AuditLog("Bill Refund", "Opened bill refund popup  ", manager);
                this.Model = model;
                InitializeComponent();
                this.BindingContext = Model;
                // A background tap does not close the popup. Together with OnBackButtonPressed,
                // this class closes it only through ClosePopUp, a tapped bill or a matched
                // barcode.
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the hardware back press as handled, so the popup stays open.
            return true;
        }


        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The focus request waits 100 ms after base.OnAppearing.
                await Task.Delay(100);
                txtSearchBillRefund.Focus();
                var vm = BindingContext as BillRefundViewModel;
                AuditController.AuditLog("Bill Refund", "Loading bill refund list ", manager);
                await LoadItems(true);
                // The list is filled only after LoadItems has finished, so BillCancelList is set
                // by this point. If loading threw, it is an empty list.
                list.ItemsSource = this.BillCancelList;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills the view model's BillItems and BillCancelList from the local database. If anything
        /// throws, including a binding context that is not a BillRefundViewModel, the catch leaves
        /// an empty list and turns the buttons back on.
        /// </summary>
        private async Task LoadItems(bool showActivityIndicator)
        {
            try
            {
                BillRefundViewModel vm = this.BindingContext as BillRefundViewModel;
                // RunSpinnerED is always set to the opposite of ButtonEnDB, so the spinner runs
                // while the buttons are disabled.
                vm.ButtonEnDB = false;
                vm.RunSpinnerED = !vm.ButtonEnDB;

                // Bills are read for the logged-in user's location code and device.
                var items = FlexiLocalDBController.Instance.GetBillMastAsyncForCancel(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.DeviceInfo);
                ObservableCollection<BillCancelModel> itemBillNo = new ObservableCollection<BillCancelModel>();
                foreach (BillMast BillItems in items)
                {
                    BillCancelModel model = new BillCancelModel();
                    model.BillNo = BillItems.BillNo.ToString();
                    model.BillDate = BillItems.BillDate.ToString();
                    model.Total = BillItems.NettTotal.ToString();
                    // The User column shows the current user's name, not a value taken from the
                    // bill.
                    model.User = FlexiLocalDBController.UserInfo.UserName;
                    model.FontAsm = "\uf02c"; 
                    itemBillNo.Add(model);
                }
                vm.BillItems = itemBillNo;
                vm.ButtonEnDB = true;
                vm.RunSpinnerED = !vm.ButtonEnDB;
                // ToList makes a copy, so filtering later never changes the bound
                // ObservableCollection.
                this.BillCancelList = itemBillNo.ToList();
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Refund", "Exception while loading bill refund list : " + ex.Message, manager);
                this.BillCancelList = new List<BillCancelModel>();
                BillRefundViewModel vm = this.BindingContext as BillRefundViewModel;
                if (vm != null)
                {
                    vm.ButtonEnDB = true;
                    vm.RunSpinnerED = !vm.ButtonEnDB;
                }
            }


        }

        /// <summary>
        /// Shows a busy indicator for the life of a using scope. When shown, it stays visible for
        /// at least 2 seconds even if the scope ends sooner.
        /// </summary>
        private class BusyIndicatorScope : IDisposable
        {
            bool showIndicator;
            RadBusyIndicator indicator;
            Task indicatorDelay;

            public BusyIndicatorScope(RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;

                    if (showIndicator)
                    {
                        // The 2000 ms delay starts with the indicator, so Dispose can only hide it
                        // after this task completes.
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        // With no indicator, an already completed task stands in, and Dispose
                        // ignores it because showIndicator is false.
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {
                }
            }

            void SetIndicatorActivity(bool isActive)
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
                        // The continuation runs on the synchronization context that is current
                        // when Dispose is called, so UI properties are set there.
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        private async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("Bill Refund", "Closing bill refund popup list ", manager);
                // Pops the top popup with animation.
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A tapped bill is sent on only if the device reports a connection and the reachability
        /// host answers. Otherwise an alert is shown and the popup stays open.
        /// </summary>
        private async void SelectedBillItem(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var vm = this.BindingContext as BillRefundViewModel;
                vm.ProcessText = "Checking Internet Available Or not";
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    vm.ProcessText = "Checking Mobile Data";
                    // Probes port 80 of Constants.ReachabilityURL with a 5000 ms timeout.
                    if (await Plugin.Connectivity.CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000))
                    {
                        var selectedBill = e.Item as BillCancelModel;
                        vm.SelectedBillItem = selectedBill;
                        vm.BillRefundCommand.Execute(null);
                        AuditController.AuditLog("BillRefund Select", "Selected an " + selectedBill.BillNo + " item from auto complete");
                        // The pop is not awaited, so the handler returns while the popup is still
                        // closing.
                        PopupNavigation.Instance.PopAsync();
                    }
                    else
                    {
                        pv.PopupAlertMethod("Network Error", "Bad internet connectivity", "OK");
                    }
                }
                else
                {
                    pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                    vm.ProcessText = string.Empty;
                }
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Handles every edit of the search box. In barcode-only mode it accepts only fast input;
        /// otherwise it filters the list as the user types. In both modes, text longer than 12
        /// characters is parsed as a barcode.
        /// </summary>
        private async void txtSearchBillRefund_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = this.BindingContext as BillRefundViewModel;
            try
            {
                // Barcode-only mode applies when any access entry named "onlybarcode" (compared
                // case-insensitively) has IsAccess set to true.
                if (FlexiLocalDBController.UserAccessList.Where(a => a.SubModuleName.ToLower() == "onlybarcode" && a.IsAccess == true).Count() > 0)
                {
                    // startTime is reset when the box was empty or holds one character. endTime is
                    // updated on every later change and when the box is cleared.
                    if (string.IsNullOrWhiteSpace(e.OldTextValue))
                    {
                        this.startTime = DateTime.Now;
                    }
                    if (e.NewTextValue.Length == 0)
                    {
                        this.endTime = DateTime.Now;
                    }
                    else if (e.NewTextValue.Length == 1)
                    {
                        this.startTime = DateTime.Now;
                    }
                    else
                    {
                        this.endTime = DateTime.Now;
                    }
                    if (e.NewTextValue.Length > 12)
                    {
                        // TotalMilliseconds is truncated to int, so a whole barcode pasted or
                        // scanned within less than 1 ms gives 0 and is accepted. Thirteen
                        // characters typed over 2 seconds give about 2000 and are rejected.
                        if ((int)(this.endTime - this.startTime).TotalMilliseconds > 0)
                        {
                            Application.Current.MainPage.DisplayAlert("Info", "Scan the Barcode", "Return");
                            txtSearchBillRefund.Text = "";
                            txtSearchBillRefund.Focus();


                            return;
                        }

                        try
                        {
                            AuditController.AuditLog("BillRefund", "Scanned Bill With Barcode : " + txtSearchBillRefund.Text);
                            var strBill = txtSearchBillRefund.Text;
                            string sub = strBill.Substring(0, 1);
                            // The first character is a digit n giving the length of the bill
                            // number, which is the last n characters. Example: "5ABCDEFG12345" (13
                            // chars) gives Substring(8, 5) = "12345". A non-digit first character
                            // makes Convert.ToInt32 throw, which the catch below logs.
                            string BillNumber = strBill.Substring(strBill.Length - Convert.ToInt32(sub), Convert.ToInt32(sub));
                            AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber);

                            // The match is an exact string comparison against the loaded BillNo
                            // values.
                            if (this.BillCancelList.Where(a => a.BillNo == BillNumber).Count() > 0)
                            {
                                await vm.GetBillRefundDataWithBillNo(BillNumber);
                                // Clearing the text raises this handler again with an empty value,
                                // which is shorter than 13 characters, so no second lookup
                                // happens.
                                txtSearchBillRefund.Text = "";
                                await PopupNavigation.Instance.PopAsync(true);
                            }
                            else
                            {
                                AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber + ".Not Found in the List");
                                // The alert is not awaited, so the box is cleared and refocused
                                // while it is still showing.
                                Application.Current.MainPage.DisplayAlert("Info", "Bill Not Found", "Return");
                                txtSearchBillRefund.Text = "";
                                txtSearchBillRefund.Focus();
                            }
                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("BillRefund Exception", "Exception with Scanned Bill No : " + txtSearchBillRefund.Text + " and Error Msg :" + ex.Message);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // An empty box shows the whole snapshot. Any other text keeps bills whose
                        // BillNo contains it, compared case-sensitively.
                        if (string.IsNullOrEmpty(e.NewTextValue))
                        {
                            list.ItemsSource = this.BillCancelList;
                        }
                        else
                        {
                            list.ItemsSource = this.BillCancelList.Where(x => x.BillNo.Contains(e.NewTextValue));
                        }

                        // Without the barcode-only right, long input is parsed the same way but
                        // with no timing check, so typed text is accepted too.
                        if (e.NewTextValue.Length > 12)
                        {
                            try
                            {
                                AuditController.AuditLog("BillRefund", "Scanned Bill With Barcode : " + txtSearchBillRefund.Text);
                                var strBill = txtSearchBillRefund.Text;
                                string sub = strBill.Substring(0, 1);
                                string BillNumber = strBill.Substring(strBill.Length - Convert.ToInt32(sub), Convert.ToInt32(sub));
                                AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber);

                                if (this.BillCancelList.Where(a => a.BillNo == BillNumber).Count() > 0)
                                {
                                    await vm.GetBillRefundDataWithBillNo(BillNumber);
                                    // Clearing the box runs this handler again, which resets the
                                    // list to the full snapshot before the popup closes.
                                    txtSearchBillRefund.Text = "";
                                    await PopupNavigation.Instance.PopAsync(true);
                                }
                                else
                                {
                                    AuditController.AuditLog("BillRefund", "Scanned Bill No : " + BillNumber + ".Not Found in the List");
                                    Application.Current.MainPage.DisplayAlert("Info", "Bill Not Found", "Return");
                                    txtSearchBillRefund.Text = "";
                                    txtSearchBillRefund.Focus();
                                }
                            }
                            catch (Exception ex)
                            {
                                AuditController.AuditLog("BillRefund Exception", "Exception with Scanned Bill No : " + txtSearchBillRefund.Text + " and Error Msg :" + ex.Message);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached mainly when the access list lookup throws; the mode branches catch their
                // own errors.
                AuditController.AuditLog("Lordalia Billrefund", "Exception at txtSearchBillRefund_TextChanged Method with error msg : " + ex.Message);

            }
        }
    }
}
