/*
 * A popup page lists the alternative prices of an SKU, filters them by EAN code as the user types,
 * and passes a tapped price to the view model's select command. The constructor keeps a list of
 * the model's prices, which the search handler filters and falls back to. Neither the back button
 * nor a background tap closes the popup, so it closes only by popping itself; ClosePopUp then
 * broadcasts a message asking the scan entry to take focus. Two nested disposable scopes show an
 * indicator and hide it no earlier than two seconds after it appeared.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Localization;
using Lordalia.Portable.Models;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lordalia.Portable.Pages
{
    /// <summary>
    /// Popup page for choosing one of the multiple prices of an SKU.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultipricePage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Database controller handed to the audit log calls.
        /// </summary>
        private FlexiDBController manager;

        /// <summary>
        /// Set once in the constructor and never changed by filtering, so clearing the search can
        /// always restore the full list.
        /// </summary>
        public List<SKUMultiPriceLocal> SKUMultiPriceLocalsList;

        public INotifyPropertyChanged Model { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultipricePage"/> class.
        /// </summary>
        public MultipricePage(MultiPriceViewModel model)
        {
            try
            {
                // Runs before manager is assigned, so this call receives the field's default null.
                AuditController.AuditLog("Multiprice", "Opened Multi Price Page popup  ", manager);

                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                
                // Set after InitializeComponent so the XAML bindings resolve against the view
                // model. SelectedBillItem later casts this back to MultiPriceViewModel.
                BindingContext = Model;
                // ToList builds a separate list, so adding or removing entries in MultiPriceList
                // later does not change what the search filters.
                SKUMultiPriceLocalsList = model.MultiPriceList.ToList();
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {
            }
        }

        private void RadListView_ChildAdded(object sender, ElementEventArgs e)
        {
        }

        /// <summary>
        /// Has the back been pressed.
        /// </summary>
        /// <returns>State of back navigation.</returns>
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the popup stays open.
            return true;
        }

        /// <summary>
        /// Handle on page appearing.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Because OnAppearing is async void, the caller resumes at this await, and the focus
            // request follows about 100 ms later.
            await Task.Delay(100);
            txtSearchMulti.Focus();
            AuditController.AuditLog("Bill Reprint", "Loading bill reprint list  ", manager);
        }

        private async Task LoadItems(bool showActivityIndicator)
        {
        }

        private async void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog("Multiprice", "Closed Multi Price Page popup  ", manager);
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();

            // Sent only after the pop completes. The "LORDALIA" sender and the "ScanentryFocus"
            // key must match the subscriber's.
            MessagingCenter.Send<string, bool>("LORDALIA", "ScanentryFocus", true);

        }

        private void CancelBillTransaction(object sender, EventArgs e)
        {
            var skuDetails = BindingContext as OrderPriceModel;

            // Not awaited, so the handler returns before the popup has closed.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        private async void BillCancel_ItemTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            var group = BindingContext as OrderPriceModel;

            
        }

        private async void SelectedBillItem(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var item = e.Item as SKUMultiPriceLocal;
                var modelContext = BindingContext as MultiPriceViewModel;
                // Set before the command runs because the command gets a null parameter. The
                // tapped price reaches it only through SelectedPrice.
                modelContext.SelectedPrice = item;
                modelContext.SelectMultiPriceCommand.Execute(null);
                // If the tapped item is not a SKUMultiPriceLocal, item is null. SelectedPrice is
                // cleared and the command still runs before this line throws into the empty catch.
                AuditController.AuditLog("MultiPrice Select", "Selected an " + item.SkuCode + " item from auto complete", null);
            }
            catch (Exception ex)
            {

            }
        }


        private void SearchMultiprice_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Null or empty text restores the full list.
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    list.ItemsSource = SKUMultiPriceLocalsList;
                }
                else
                {
                     // The match is a case-sensitive substring test, so "501" matches "5012345".
                     // Where is lazy, so the test runs when the list enumerates ItemsSource, not
                     // inside this try.
                     list.ItemsSource = SKUMultiPriceLocalsList.Where(x => x.EanCode.Contains(e.NewTextValue));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Shows the indicator on construction. Dispose hides it only after the two-second delay
        /// started here has ended. Work taking 0.5 s hides it at about 2 s, while work taking 3 s
        /// hides it right after Dispose.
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
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        // A completed task keeps the field non-null, though Dispose reads it only
                        // when showIndicator is true.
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
                    indicator.IsVisible = isActive;
                    indicator.IsRunning = isActive;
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
                        // The continuation is scheduled on the synchronization context of the
                        // thread calling Dispose. When called from the UI thread, the hide runs
                        // there; without a context, FromCurrentSynchronizationContext throws into
                        // the catch.
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Same timing as ActivityIndicatorScope, but for a RadBusyIndicator, toggling IsBusy
        /// instead of IsRunning.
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
                    indicator.IsVisible = isActive;
                    indicator.IsBusy = isActive;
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
                        // Hides through the caller's synchronization context once the minimum
                        // two-second display has passed.
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
