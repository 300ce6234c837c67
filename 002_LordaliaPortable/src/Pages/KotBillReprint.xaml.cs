/*
 * Lists the distinct KOT numbers found in the local bill transactions for the current location and
 * device, lets the user filter them by typing, and runs the view model's reprint command for a
 * tapped entry. On appearing, the page focuses the search box and loads the list under a
 * busy-indicator scope. It then binds the list view to the cached BIllReprintList, which the text
 * filter narrows later. The constructor's model becomes the BindingContext, and the load and tap
 * handlers cast it back to KotBillReprintViewModel.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KotBillReprint : Rg.Plugins.Popup.Pages.PopupPage
    {
        public INotifyPropertyChanged Model { get; set; }
        private FlexiDBController manager;

        #region [BUSYINDICATOR]

        /// <summary>
        /// Shows the indicator for the span of a using block, but keeps it visible for at least
        /// 2000 ms from construction. If the block takes 100 ms, the indicator hides about 1900 ms
        /// after disposal; if it takes 3000 ms, it hides as soon as Dispose runs.
        /// </summary>
        private class BusyIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private Telerik.XamarinForms.Primitives.RadBusyIndicator indicator;
            private Task indicatorDelay;

            public BusyIndicatorScope(Telerik.XamarinForms.Primitives.RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;
                    if (showIndicator)
                    {
                        // The delay starts here, so the minimum visible time is counted from when
                        // the indicator appears, not from when the block ends.
                        this.indicatorDelay = Task.Delay(2000);
                        this.SetIndicatorActivity(true);
                    }
                    else
                    {
                        this.indicatorDelay = Task.FromResult(0);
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
                    if (this.showIndicator)
                    {
                        // The continuation runs on the synchronization context captured at
                        // disposal, so the property changes go back to the UI thread when Dispose
                        // is called from there.
                        this.indicatorDelay.ContinueWith(t => this.SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {

                }


            }
        }

        #endregion



        /// <summary>
        /// Holds the full, unfiltered result of the last load; the search handler filters this list
        /// rather than the view model's collection.
        /// </summary>
        public List<BillKotReprintModel> BIllReprintList;
        public KotBillReprint(KotBillReprintViewModel model)
        {
            try
            {
                manager = FlexiDBController.DefaultManager;
                AuditController.AuditLog(" KitchenPrint", "Opened KitchenPrint popup  with " + FlexiLocalDBController.UserInfo.DeviceInfo, manager);
                Model = model;
                InitializeComponent();
                this.BindingContext = Model;
                // Tapping outside does not dismiss the popup, so it closes only through ClosePopUp
                // or a selection.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {

            }
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                    await Task.Delay(100);
                    txtSearchBill.Focus();
                    await LoadItems(true);
                    // The list is bound only after LoadItems finishes; if loading fails,
                    // BIllReprintList stays null and the list stays empty.
                    this.list.ItemsSource = this.BIllReprintList;
                  
            }
            catch (Exception ex)
            {

            }
        }
        private async Task LoadItems(bool showActivityIndicator)
        {
            try
            {
                using (new BusyIndicatorScope(this.syncIndicator, showActivityIndicator))
                {
                    KotBillReprintViewModel _viewmodel = this.BindingContext as KotBillReprintViewModel;
                    // Disables the button and starts the spinner while loading; the matching reset
                    // comes after the collection is built.
                    _viewmodel.ButtonEnDB = false;
                    _viewmodel.RunSpinnerED = !_viewmodel.ButtonEnDB;

                    var billitems = FlexiLocalDBController.Instance.GetBillTranKOTAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.DeviceInfo);
                    ObservableCollection<BillKotReprintModel> prints = new ObservableCollection<BillKotReprintModel>();
                    // Collapses repeated KOT numbers, so rows with KOTNO "K1", "K1" and "K2" give
                    // two entries.
                    prints = billitems.Select(a => a.KOTNO).Distinct().Select(varBill => new BillKotReprintModel()
                    {
                        BillNo = varBill,
                        FontAsm = "\uF02F"
                    }).ToObservableCollection();
                    _viewmodel.BillItems = prints;

                    _viewmodel.ButtonEnDB = true;
                    _viewmodel.RunSpinnerED = !_viewmodel.ButtonEnDB;
                    BIllReprintList = prints.ToList();
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog(" KitchenPrint", "Closed KitchenPrint popup  with " + FlexiLocalDBController.UserInfo.DeviceInfo,manager);

            // Removes every popup on the stack, not only this one, and is not awaited.
            PopupNavigation.Instance.PopAllAsync(true);

        }

        private void SearchReprintBill_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Clearing the search box restores the full cached list.
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    this.list.ItemsSource = this.BIllReprintList;
                }
                else
                {
                    // Uses a case-sensitive substring match, so typing "12" keeps "K120" and
                    // "312".
                    this.list.ItemsSource = BIllReprintList.Where(x => x.BillNo.Contains(e.NewTextValue));
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void SelectBillPrint(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var items = e.Item as BillKotReprintModel;

                KotBillReprintViewModel _viewmodel = this.BindingContext as KotBillReprintViewModel;
                _viewmodel.SelectedBillItem = items;
                // The reprint command runs before the audit entry and the pop. A non-matching
                // tapped item leaves items null, so the command runs with a null selection and the
                // BillNo access then throws, leaving the popup open.
                _viewmodel.BillReprintCommand.Execute(null);

                AuditController.AuditLog("BillReprint Select", "Selected an " + items.BillNo + " item from auto complete", null);
                // Pops only this popup, unlike ClosePopUp, which clears the whole stack.
                PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {

            }

        }
    }
}
