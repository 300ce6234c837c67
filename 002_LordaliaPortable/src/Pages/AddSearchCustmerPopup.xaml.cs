/*
 * Shows a popup that loads all locally stored customers, filters them by mobile number as the user
 * types, and passes a tapped customer to other pages through MessagingCenter before closing
 * itself. OnAppearing fills both the list view and the CustomerList field, and the search handler
 * reads that field. Each handler catches and discards every exception, so a failure leaves the
 * popup as it was.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;

namespace Lordalia.Portable.Pages
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AddSearchCustmerPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        DB.FlexiDBController manager;
        public ObservableCollection<CustomerMasterLocal> CustomerList;
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }
        private ViewModels.Popup_ViewModel pv = new ViewModels.Popup_ViewModel();
        public AddSearchCustmerPopup(AddCustomerViewModel model)
        {
            try
            {
                // manager has not been assigned yet, so this audit call receives null for it.
                Controller.AuditController.AuditLog("Add or Customer Search", "Add or Customer Search popup  ", manager);
                manager = DB.FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                await System.Threading.Tasks.Task.Delay(100);
                ObservableCollection<CustomerMasterLocal> customerList = DB.FlexiLocalDBController.Instance.CustomerMasterLocalAllDetails().ToObservableCollection();
                list.ItemsSource = customerList;
                // Keeps the full, unfiltered collection so that clearing the search box can
                // restore every customer.
                CustomerList = customerList;
                AddCustmerSearchTxt.Focus();
            }
            catch (Exception)
            {
            }
        }
        private async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {
            }
        }
        private void SearchBar_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // Null or empty text restores the full list. Any other text keeps the customers
                // whose MobileNo contains it anywhere, case-sensitively; for example, "98" matches
                // both "9812" and "7098". A null MobileNo, or text typed before CustomerList is
                // loaded, throws, and the catch leaves the list unchanged.
                if (string.IsNullOrEmpty(e.NewTextValue))
                    list.ItemsSource = CustomerList;
                else
                    list.ItemsSource = CustomerList.Where(x => x.MobileNo.Contains(e.NewTextValue));
            }
            catch (Exception)
            {
            }
        }
        private async void AddCustomer_Tapped(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog("Lordalia Sale", "Opening customer page popup", null);
                // Opens the customer page on top of this popup, passing the typed search text and
                // "sales" to its view model.
                await PopupNavigation.Instance.PushAsync(new CustomerPage(new CustomerViewModel(AddCustmerSearchTxt.Text, "sales")), true);
            }
            catch (Exception)
            {
            }
        }
        private void CustomerSelect(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                var item = e.Item as CustomerMasterLocal;
                // If the tapped item is not a CustomerMasterLocal, item is null and this line
                // throws, so no message is sent and the popup stays open.
                AuditController.AuditLog("Customer Select", "Selected an " + item.MobileNo + " item from auto complete", null);
                // Listeners subscribed as sender "LORDALIA" with message "SendCustomerData"
                // receive the tapped customer.
                Xamarin.Forms.MessagingCenter.Send<string, CustomerMasterLocal>("LORDALIA", "SendCustomerData", item);
                // This call is not awaited, so the handler returns before the popup has finished
                // closing.
                PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {
            }
        }
    }
}
