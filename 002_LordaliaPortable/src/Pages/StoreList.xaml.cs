/*
 * Shows a popup listing the current tenant's stores, fetched from a web API, and lets the user
 * filter them by name and pick one. When the page appears it focuses the search box and runs
 * LoadItems, which checks connectivity, downloads and maps the stores, and keeps a plain copy in
 * PosItemsList. The search handler filters that copy. SelectStore passes the tapped store to the
 * bound StoreListViewModel. The back button and background taps do not close the popup; ClosePopUp
 * is the handler that pops it.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.DB;
using Lordalia.Portable.Controller;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Lordalia.Portable.SqliteModel;
using Plugin.Connectivity;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StoreList : PopupPage
    {
        #region VariableSection
        public INotifyPropertyChanged Model { get; set; }
        /// <summary>
        /// Used to show alert popups for connectivity and request failures.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        private FlexiDBController manager;
        /// <summary>
        /// Unfiltered stores from the last load; the search handler reads from it. It stays null
        /// until LoadItems reaches its end.
        /// </summary>
        public List<StoreListModel> PosItemsList;
        #endregion

        #region ClassConstructor
        public StoreList(StoreListViewModel model)
        {
            try
            {
                AuditController.AuditLog("StoreList", "Opened  StoreList", manager);
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                // LoadItems and SelectStore cast BindingContext back to StoreListViewModel, so the
                // model passed in must be of that type for them to work.
                BindingContext = Model;
                // Together with OnBackButtonPressed returning true, this keeps the popup open
                // until ClosePopUp pops it.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {
 
            }

        }

        #endregion
        #region PopupBackOverwrite
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // Returning true marks the back press as handled, so the popup stays open.
                return true;
            }
            catch (Exception ex)
            {
                return true;
            }
        }

        #endregion
        #region PageAppearing
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The search box gets focus after a 100 ms pause, and only then are the stores
                // loaded.
                await Task.Delay(100);
                txtSearchStore.Focus();
                await LoadItems(true);
                // Binds the list to the copy that LoadItems built, which is also the list the
                // search filter starts from.
                List.ItemsSource = PosItemsList;
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region TelerikListView_Stack_changed
        private void RadListView_ChildAdded(object sender, ElementEventArgs e)
        {
        }
        #endregion
        #region LoadStores
        private async Task LoadItems(bool showActivityIndicator)
        {
            try
            {
                // With no connection, an alert is shown and the method returns before the spinner
                // state or the list is touched.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    pv.PopupAlertMethod("Required", "Internet not available", "Return");
                    return;
                }
                var viewmodel = BindingContext as StoreListViewModel;
                try
                {
                    viewmodel.ButtonEnDB = false; ;
                    // RunSpinnerED is always set to the negation of ButtonEnDB, so it is true
                    // while the request runs. Both are reset after success or in the catch below.
                    viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                    var varBills = new System.Collections.ObjectModel.ObservableCollection<StoreListModel>();
                    HttpClient client = new HttpClient();

                    TenantAPIURLInfo tenantAPIURLInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    // The URL is Constants.ApplicationURL plus a fixed api-version query and the
                    // tenant id read from the local database.
                    var uri = Constants.ApplicationURL + "/api/login/get?zumo-api-version=2.0.0" + "&strTenantId=" + tenantAPIURLInfo.TenantId + "";
                    var responseAPIAddress = await client.GetAsync(new Uri(uri));
                    var pop = new Popup_ViewModel();
                    // The response body is read by blocking on .Result and then parsed as a JSON
                    // list of StoreLocal.
                    var stores = JsonConvert.DeserializeObject<List<StoreLocal>>(responseAPIAddress.Content.ReadAsStringAsync().Result);
                    if (stores.Count > 0)
                    {
                        foreach (var store in stores)
                        {
                            var varBill = new StoreListModel();

                            // LocName goes into BillNo, the field that search matches on. LocCode
                            // goes into Guid.
                            varBill.BillNo = store.LocName.ToString();
                            varBill.Guid = store.LocCode.ToString();     
                            // FontAsm holds a single icon glyph, the same for every store.
                            varBill.FontAsm = '\uf23d'.ToString();
                            varBills.Add(varBill);
                        }

                        viewmodel.StoreItems = varBills;
                        List.ItemsSource = viewmodel.StoreItems;
                        AuditController.AuditLog("StoreList", "Opened  StoreList" + JsonConvert.SerializeObject(varBills), manager);
                    }
                    else
                    {
                        AuditController.AuditLog("StoreList", "No Stores Available", manager);
                        // For an empty result the list is not rebound, but PosItemsList still
                        // becomes an empty list below.
                        pop.PopupAlertMethod("No STORE Available", "No STORE subscription for this Tenantid", "Back");
                    }
                    viewmodel.ButtonEnDB = true;
                    viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                    // Taking a copy with ToList lets later filtering work on a plain list,
                    // separate from the view model's collection.
                    PosItemsList = varBills.ToList();
                }
                catch (Exception ex)
                {
                    // Any failure in the request or parsing returns the view model to its idle
                    // state and shows the connectivity alert.
                    viewmodel.ButtonEnDB = true;
                    viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                    pv.PopupAlertMethod("Bad Connectivity", "Internet error,Please check internet connectivity", "Return");
                }
            }
            catch (Exception ex)
            {

            }



        }
        #endregion
        #region ClosePopup
        private async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {

                AuditController.AuditLog("StoreList", "Closed StoreList ", manager);
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region ItemTapped
        private async void BillCancel_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var item = BindingContext;
        }
        #endregion
        #region SearchStore
        private void SearchStore_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Empty text restores the full list. Otherwise a case-insensitive substring match
                // on BillNo is used; for example, "mall" matches "City Mall".
                if (string.IsNullOrEmpty(e.NewTextValue))
                    List.ItemsSource = PosItemsList;
                else
                    List.ItemsSource = PosItemsList.Where(x => x.BillNo.ToLower().Contains(e.NewTextValue.ToLower()));
            }
            catch (Exception ex)
            {

            }

        }
        #endregion
        #region SelectStore

        private void SelectStore(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var selectedItem = e.Item as StoreListModel;
                var viewmodel = BindingContext as StoreListViewModel;
                // SelectedBillItem is set before LoadPOSCommand runs, so the command sees the
                // tapped store. If the item is not a StoreListModel, the property is set to null.
                viewmodel.SelectedBillItem = selectedItem;
                viewmodel.LoadPOSCommand.Execute(null);
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
    }
}
