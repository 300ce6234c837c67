/*
 * Backs a store picker. StoreItems starts empty and is filled from outside this class. The user
 * picks an entry into SelectedBillItem, or steps through the list with SelectNext and
 * SelectPrevious. LoadPOSCommand then opens the POS-register access popup for that store, handing
 * its view model the selected item's Guid and BillNo. ButtonEnDB and RunSpinnerED are set as an
 * inverse pair around the push.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public class StoreListViewModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// Public backing field. Writing to it skips both the null guard and the notification in
        /// StoreItems.
        /// </summary>
        public ObservableCollection<StoreListModel> storeItems;

        bool buttonEnDB;
        bool runSpinnerED;
        StoreListModel selectedBillItem;
        #endregion 

        #region Variables

        Popup_ViewModel pv = new Popup_ViewModel();

        #endregion Variables

        #region Constructor
        public StoreListViewModel()
        {
            // RunSpinnerED keeps its default false, which matches an enabled button.
            ButtonEnDB = true;
            StoreItems = new ObservableCollection<StoreListModel>();


            LoadPOSCommand = new Command(async () =>
            {

                AuditController.AuditLog("StoreList", "User Clicked LoadPOSCommand ", null);

                try
                {
                    // With no store selected, the command shows an alert and stops without
                    // changing the button state.
                    if (SelectedBillItem == null)
                    {
                        pv.PopupAlertMethod("Required", "Please Select Store", "Return");
                        AuditController.AuditLog("StoreList", "User didn't Select Store ", null);
                        return;
                    }

                    try
                    {
                        ButtonEnDB = false;
                        RunSpinnerED = !ButtonEnDB;

                        HttpClient client = new HttpClient();
                        var tenantAPIURLInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();

                        AuditController.AuditLog("StoreList", "Selected Store " + SelectedBillItem.BillNo + " and Location Code " + SelectedBillItem.Guid, null);

                        // Passes Guid first, then BillNo, to TenantPOSRegisterViewModel. The
                        // button comes back only after the push completes.
                        await PopupNavigation.Instance.PushAsync(new TenantPOSRegisterAccessPopup(new TenantPOSRegisterViewModel(SelectedBillItem.Guid, SelectedBillItem.BillNo)), true);
                        ButtonEnDB = true;
                        RunSpinnerED = !ButtonEnDB;
                    }
                    catch (Exception ex)
                    {
                        // Logs the same store details under an exception tag and re-enables the
                        // button. The exception itself is not shown to the user.
                        AuditController.AuditLog("Excelption StoreList", "Selected Store " + SelectedBillItem.BillNo + " and Location Code " + SelectedBillItem.Guid, null);
                        ButtonEnDB = true;
                        RunSpinnerED = !ButtonEnDB;
                    }
                }
                catch (Exception mex)
                {

                }
            });
        }


        #endregion Constructor

        public ObservableCollection<StoreListModel> StoreItems
        {
            get { return storeItems; }
            // A null value is ignored, so the collection reference stays set once assigned.
            set { if (value != null) { storeItems = value; this.OnPropertyChanged("StoreItems"); } }
        }

        public StoreListModel SelectedBillItem
        {
            get { return selectedBillItem; }
            // Accepts null. After that, SelectNext and SelectPrevious start again from the first
            // store.
            set { selectedBillItem = value; this.OnPropertyChanged("SelectedBillItem"); }
        }

        public bool RunSpinnerED
        {
            get { return runSpinnerED; }
            set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); }
        }

        public bool ButtonEnDB
        {
            get { return buttonEnDB; }
            set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); }
        }
        public Command LoadPOSCommand { get; set; }

        /// <summary>
        /// Does nothing unless there are at least two stores. With no selection it picks the first
        /// store. Otherwise it finds the selected Guid case-insensitively and moves one forward
        /// with wrap-around; with 3 stores, index 2 becomes (2+1)%3 = 0. Any exception leaves the
        /// selection unchanged.
        /// </summary>
        public void SelectNext()
        {
            try
            {
                if (StoreItems != null)
                {
                    if (StoreItems.Count > 1)
                    {
                        if (SelectedBillItem == null)
                        {
                            SelectedBillItem = StoreItems.First();
                        }
                        else
                        {
                            if (SelectedBillItem != null)
                            {
                                int index = -10;
                                // The loop does not stop at a match, so if two stores share a
                                // Guid, the later one counts.
                                for (int i = 0; i < StoreItems.Count; i++)
                                {
                                    if (SelectedBillItem.Guid.Equals(StoreItems[i].Guid, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        index = i;
                                    }
                                }
                                SelectedBillItem = StoreItems[(index + 1) % StoreItems.Count];
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uses the same selection and search rules as SelectNext, then steps back one: with 3
        /// stores, index 2 gives 1 and index 1 gives 0.
        /// </summary>
        public void SelectPrevious()
        {
            try
            {
                if (StoreItems != null)
                {
                    if (StoreItems.Count > 1)
                    {
                        if (SelectedBillItem == null)
                        {
                            SelectedBillItem = StoreItems.First();
                        }
                        else
                        {
                            if (SelectedBillItem != null)
                            {
                                int index = -10;
                                for (int i = 0; i < StoreItems.Count; i++)
                                {
                                    if (SelectedBillItem.Guid.Equals(StoreItems[i].Guid, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        index = i;
                                    }
                                }
                                SelectedBillItem = StoreItems[(index == -1 ? 0 : (index - 1)) % StoreItems.Count];
                            }
                        }


                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
