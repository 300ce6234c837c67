/*
 * Presents the locally stored SKU items in a searchable popup list. The constructor copies the
 * local SKU collection into FullItems, and OnAppearing focuses the search box and binds that list.
 * Each text change re-filters FullItems, matching by long name or code without regard to case.
 * Tapping a row closes the popup and broadcasts the chosen SKU through MessagingCenter. Every
 * handler except ClosePopUp swallows its exceptions.
 */
using Microsoft.CognitiveServices.Speech;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Interface;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Input.AutoComplete;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemSearchPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        SpeechRecognizer recognizer;
        IMicrophoneService micService;
        bool isTranscribing = false;
        FlexiDBController manager;
        /// <summary>
        /// The unfiltered snapshot of SKU items; every search filters from this list, never from
        /// the list's current source.
        /// </summary>
        public List<SKUDetailsLocal> FullItems;
        public INotifyPropertyChanged Model
        {
            get;
            set;
        }
        Popup_ViewModel pv = new Popup_ViewModel();
        public ItemSearchPopup(ItemSearchViewModel model)
        {
            try
            { 
                AuditController.AuditLog("Product Search", "Product Search popup  ", manager);
                // ToList builds a new list, so items later added to or removed from the shared
                // collection do not change FullItems.
                List<SKUDetailsLocal> obSKUDetailsLocalListItems = FlexiLocalDBController.SKUDetailsLocalListItems.ToList();
                FullItems = obSKUDetailsLocalListItems;

                manager = FlexiDBController.DefaultManager;
                Model = model;
                micService = DependencyService.Resolve<IMicrophoneService>();
                InitializeComponent();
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
                // The search box is focused and the list bound only after a 100 ms delay.
                await Task.Delay(100);
                ItemSearchTxt.Focus();
                list.ItemsSource = FullItems;
            }
            catch (Exception ex)
            {
            }

        }
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Clearing the box restores every item rather than an empty filter result.
                if (string.IsNullOrEmpty(e.NewTextValue)) //check if search string is empty
                {
                    list.ItemsSource = FullItems; //if empty, set listview source back to full items
                }
                else
                {
                    // Example: typing "ab" matches a SKU named "Cable" or one coded "AB-1". The
                    // Where query is lazy, so the list evaluates it. If an item's name or code is
                    // null, the exception is caught and the list keeps its previous source.
                    list.ItemsSource = FullItems.Where(x => x.SkuLongName.ToLower().Contains(e.NewTextValue.ToLower())
                    || x.SkuCode.ToLower().Contains(e.NewTextValue.ToLower()));//filter items from full items list containing the search string
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void AutoComplete_SuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
        {
            try
            {
                // If the binding context is not this model type or the item is not a customer, the
                // null dereference is caught and nothing is selected.
                FlexiSalesMainNewModel getInstance = this.BindingContext as FlexiSalesMainNewModel;
                CustomerMasterLocal customerMasterLocal = e.DataItem as CustomerMasterLocal;
                getInstance.SelectedCustomer = customerMasterLocal;
                AuditController.AuditLog("Prodct Search", "Selected " + customerMasterLocal.FirstName + " customer from auto complete", null);
            }
            catch (Exception ex)
            {
            }
        }

        private async void ClosePopUp(object sender, System.EventArgs e)
        {
            AuditController.AuditLog("Close PopUp", "Closed Product  popup  ", manager);

            await PopupNavigation.Instance.PopAsync();
        }



        void ProductSelect(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var item = e.Item as SKUDetailsLocal;
                AuditController.AuditLog("Prodct Search", "Selected an " + item.SkuCode + " item from auto complete", null);
                // PopAsync is not awaited, so the message goes out while the popup is still
                // closing.
                PopupNavigation.Instance.PopAsync();
                // Subscribers must listen on the string sender with "SendPopSearchProduct" to
                // receive the SKU.
                MessagingCenter.Send<string, SKUDetailsLocal>("LORDALIA", "SendPopSearchProduct", item);
            }
            catch (Exception ex)
            {

            }
        }

        
    }
    
}
