/*
 * Shows a popup listing the point-of-sale terminals of one location, fetched from a web API, lets
 * the user filter them by name, and passes the tapped one to the view model. When the page
 * appears, it focuses the search box and awaits LoadItems. LoadItems checks connectivity, builds
 * the request URL from the tenant id and the view model's LocCode, and maps each returned POSLocal
 * into a StoreListModel. It stores the result both in the view model's PosItems and in the
 * PosItemsList field, which the search handler filters. Most methods catch every exception and do
 * nothing further.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Lordalia.Portable.Controller;
using Lordalia.Portable.CustomCells;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PosList
    {
        /// <summary>
        /// Unfiltered copy of the last successful load, used by the search filter. It stays null
        /// until LoadItems gets a response, so searching before then throws inside the caught block
        /// and leaves the list unchanged.
        /// </summary>
        public List<StoreListModel> PosItemsList;

        /// <summary>
        /// Assigned in the constructor and passed to each audit log call.
        /// </summary>
        private FlexiDBController manager;

        /// <summary>
        /// Shared alert helper for the offline and failure paths; the success path in LoadItems
        /// uses its own local instance.
        /// </summary>
        private Popup_ViewModel pv = new Popup_ViewModel();

        public INotifyPropertyChanged Model { get; set; }

        /// <summary>
        /// Shows an ActivityIndicator on construction and hides it on Dispose, but no sooner than 2
        /// seconds after construction. For example, work that ends after 300 ms leaves the spinner
        /// visible about 1700 ms longer.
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
                        // The minimum-display clock starts here, at construction, not at Dispose.
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        // A completed task keeps indicatorDelay non-null when no indicator is
                        // shown.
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
                        // The continuation is posted to the caller's synchronization context so
                        // the view properties change on that thread. Without such a context,
                        // FromCurrentSynchronizationContext throws, which the catch swallows, so
                        // the indicator is not hidden.
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Same minimum-display pattern as ActivityIndicatorScope, for a Telerik RadBusyIndicator,
        /// toggling IsBusy instead of IsRunning.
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
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        public PosList(POSListViewModel model)
        {
            try
            {
                // Runs before manager is assigned, so this log call receives null.
                AuditController.AuditLog("PosList", "Opened  PosList with", manager);
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                // Later handlers cast BindingContext back to POSListViewModel; any other model
                // type makes those casts null.
                BindingContext = Model;
                // Together with OnBackButtonPressed, the popup can only be closed through
                // ClosePopUp.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so it does nothing.
            return true;
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                await Task.Delay(100);
                txtSearchPos.Focus();
                await LoadItems(true);
                // After an offline or failed load, PosItemsList keeps its earlier value, which is
                // null on first display.
                List.ItemsSource = PosItemsList;
            }
            catch (Exception ex)
            {
            }
        }

        private async Task LoadItems(bool showActivityIndicator)
        {
            try
            {
                // When offline, it returns after the alert without touching the view model's
                // button or spinner flags.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    pv.PopupAlertMethod("Required", "Internet not available", "Return");
                    return;
                }

                var viewmodel = BindingContext as POSListViewModel;
                try
                {
                    // ButtonEnDB and RunSpinnerED are always set as opposites: the button is
                    // disabled and the spinner runs while the request is pending.
                    viewmodel.ButtonEnDB = false;
                    viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                    var varBills = new System.Collections.ObjectModel.ObservableCollection<StoreListModel>();

                    var client = new HttpClient();
                    var tenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    var url = Constants.ApplicationURL + "/api/Login/Get" + "?zumo-api-version=2.0.0" + "&strTenantid=" + tenantInfo.TenantId + "&strLocCode=" + viewmodel.LocCode;

                    var results = await client.GetAsync(new Uri(url));
                    // Blocks on the body read. The HTTP status is not checked, so any response
                    // body goes to the deserializer.
                    var data = results.Content.ReadAsStringAsync().Result;
                    // A "null" body yields a null list, and the Count check below then throws into
                    // the inner catch, which shows the connectivity alert.
                    List<POSLocal> itemList = JsonConvert.DeserializeObject<List<POSLocal>>(data);
                    var pv = new Popup_ViewModel();
                    if (itemList.Count > 0)
                    {
                        foreach (var item in itemList)
                        {
                            // PosName becomes BillNo, which is both displayed and searched. PosNo
                            // is stored as the Guid string, and FontAsm is a fixed icon glyph.
                            StoreListModel varBill = new StoreListModel
                            {
                                BillNo = item.PosName,
                                Guid = item.PosNo.ToString(),
                                LocCode = item.LocCode.ToString(),
                                FontAsm = "\uF23D",
                            };
                            varBills.Add(varBill);
                        }

                        viewmodel.PosItems = varBills;
                    AuditController.AuditLog("PosList", "Read PosList with Location: " + viewmodel.LocCode + " " + JsonConvert.SerializeObject(varBills), null);
                    }
                    else
                    {
                        AuditController.AuditLog("PosList", "Unable to Read PosList", manager);

                        // With an empty result, PosItems keeps its previous items while
                        // PosItemsList becomes empty, so the shown list and the search source can
                        // differ.
                        pv.PopupAlertMethod("No POS Available", "No POS subscription registered to this store", "Back");
                    }

                    viewmodel.ButtonEnDB = true;
                    viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;

                    // Here it shows the view model's collection, while OnAppearing then replaces
                    // it with PosItemsList.
                    List.ItemsSource = viewmodel.PosItems;
                    PosItemsList = varBills.ToList();
                }
                catch (Exception ex)
                {
                    // Restores the button and spinner so the page does not stay in its busy state
                    // after an error.
                    viewmodel.ButtonEnDB = true;
                    viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                    AuditController.AuditLog("Exception PosList", "Unable to Read PosList due to " + ex.Message, manager);
                    pv.PopupAlertMethod("Bad Connectivity", "Internet error,Please check internet connectivity", "Return");
                }
            }
            catch (Exception ex)
            {
            }
        }

        private async void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog("PosList", "Closed  PosList ", manager);
            // Removes the top popup with animation.
            await PopupNavigation.Instance.PopAsync(true);
        }

        private async void BillCancel_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var viewmodel = BindingContext as POSListViewModel;
        }

        private void SearchPos_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    List.ItemsSource = PosItemsList;
                }
                else
                {
                    // Case-insensitive substring match on BillNo; for example, "till" matches
                    // "Front Till 2". A null BillNo throws, and the catch leaves the previous
                    // source in place.
                    List.ItemsSource = PosItemsList.Where(x => x.BillNo.ToLower().Contains(e.NewTextValue.ToLower()));
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void SelectedPos(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A tapped item of another type is stored as null.
                var UserDetails = e.Item as StoreListModel;
                POSListViewModel viewmodel = BindingContext as POSListViewModel;
                viewmodel.SelectedBillItem = UserDetails;
                // The command runs with no parameter, so it must read the selection from
                // SelectedBillItem, which is set just before.
                viewmodel.LoadPOSCommand.Execute(null);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
