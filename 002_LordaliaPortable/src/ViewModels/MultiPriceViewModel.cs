/*
 * Backs a screen for choosing one of several prices for an item. The constructor turns the given
 * price list into a bindable collection, looks up the item's short name in the local database by
 * the first entry's SkuCode, and builds the command that publishes the chosen price. SelectNext
 * and SelectPrevious step SelectedPrice through MultiPriceList and wrap around at the ends.
 * SelectedPrice is the state that both the navigation methods and the command depend on. The
 * command returns nothing to the caller and hands the choice on through MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.SqliteModel;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public class MultiPriceViewModel : ViewModelBase
    {
        private FlexiDBController Manager;
        private SKUMultiPriceLocal selectedPrice;
        /// <summary>
        /// The setter drops null, so once a price is chosen a binding cannot clear it; the
        /// command's missing-selection branch is reachable only before the first selection.
        /// </summary>
        public SKUMultiPriceLocal SelectedPrice
        {
            get { return selectedPrice; }
            set
            {
                if (value != null)
                {
                    selectedPrice = value;
                    OnPropertyChanged("SelectedPrice");
                }
            }
        }
        /// <summary>
        /// Popup helper used to show the alert when the command runs with no selection.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();

        string sysDateCol;
        /// <summary>
        /// Like the other string and collection properties here, a null assignment is ignored and
        /// raises no notification, so the previous value stays.
        /// </summary>
        public string SysDateCol
        {
            get { return sysDateCol; }
            set
            {
                if (value != null)
                {
                    sysDateCol = value;
                    OnPropertyChanged("SysDateCol");
                }
            }
        }
        string normalDate;
        public string NormalDate
        {
            get { return normalDate; }
            set
            {
                if (value != null)
                {
                    normalDate = value;
                    OnPropertyChanged("NormalDate");
                }
            }
        }
        string offsetDate;

        public string OffsetDate
        {
            get { return offsetDate; }
            set
            {
                if (value != null)
                {
                    offsetDate = value;
                    OnPropertyChanged("OffsetDate");
                }
            }
        }
        bool runSpinnerED = false;
        public bool RunSpinnerED
        {
            get { return runSpinnerED; }
            set
            {
                runSpinnerED = value;
                OnPropertyChanged("RunSpinnerED");
            }
        }
        List<SKUMultiPriceLocal> multiPriceData;
        public List<SKUMultiPriceLocal> MultiPriceData
        {
            get { return multiPriceData; }
            set
            {
                if (value != null)
                {
                    multiPriceData = value;
                    OnPropertyChanged("MultiPriceData");
                }
            }
        }

        string itemName;
        public string ItemName
        {
            get { return itemName; }
            set
            {
                if (value != null)
                {
                    itemName = value;
                    OnPropertyChanged("ItemName");
                }
            }
        }
        /// <summary>
        /// After construction this holds the same collection instance as MultiPriceList, so a
        /// change made through either one is seen by both.
        /// </summary>
        ObservableCollection<SKUMultiPriceLocal> multiPriceModel;
        public ObservableCollection<SKUMultiPriceLocal> MultiPriceModel
        {
            get { return multiPriceModel; }
            set
            {
                if (value != null)
                {
                    multiPriceModel = value;
                    OnPropertyChanged("MultiPriceModel");
                }
            }
        }
        /// <summary>
        /// Cleared and restored around the publish step in SelectMultiPriceCommand. Unlike the
        /// null-guarded properties, this raises a notification on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        bool buttonEnDB = false;
        public bool ButtonEnDB
        {
            get { return buttonEnDB; }
            set
            {
                buttonEnDB = value;
                OnPropertyChanged("ButtonEnDB");
            }
        }
        public Command LoadBillsCommand { get; set; }
       
        public Command SelectMultiPriceCommand { get; set; }
        /// <summary>
        /// A public backing field; writing it directly skips the OnPropertyChanged call that the
        /// MultiPriceList setter raises.
        /// </summary>
        public ObservableCollection<SKUMultiPriceLocal> multiPriceList;
        public ObservableCollection<SKUMultiPriceLocal> MultiPriceList
        {
            get
            {
                return multiPriceList;
            }
            set
            {
                multiPriceList = value;
                OnPropertyChanged("MultiPriceList");
            }
        }
        bool isSelected;

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        /// <summary>
        /// The whole body sits in one try whose catch swallows every exception. If the collection
        /// has no first entry, the first FirstOrDefault dereference throws, which leaves ItemName
        /// unset and SelectMultiPriceCommand null.
        /// </summary>
        public MultiPriceViewModel(List<SKUMultiPriceLocal> lstPrices)
        {
            try
            {
                ButtonEnDB = true;
                MultiPriceList = new ObservableCollection<SKUMultiPriceLocal>();
                Manager = FlexiDBController.DefaultManager;
                MultiPriceList = lstPrices.ToObservableCollection();
                MultiPriceModel = MultiPriceList;
                MultiPriceModel.FirstOrDefault().SalePrice = MultiPriceList.FirstOrDefault().SalePrice;
                MultiPriceModel.FirstOrDefault().EanCode = MultiPriceList.FirstOrDefault().EanCode;
                // Only the first entry's SkuCode is used to find the display name.
                var item = FlexiLocalDBController.Instance.GetSingleSKUFull(multiPriceList.FirstOrDefault().SkuCode).SkuShortName;
                ItemName = item;
                // The lambda contains no await, so its body runs synchronously when the command
                // executes, and any exception inside it is swallowed.
                SelectMultiPriceCommand = new Command(async () =>
                {
                    try
                    {
                        if (SelectedPrice == null)
                        {
                            pv.PopupAlertMethod("Required", "Please Select Price", "Return");
                            // Records the missing selection in the audit log as well as showing
                            // the alert.
                            AuditController.AuditLog("MultiPrice", "User didn't select price");
                        }
                        else
                        {
                            ButtonEnDB = false;
                            // MessagingCenter.Send calls its subscribers synchronously, so the
                            // button stays disabled while the handlers of "SendPriceData" run and
                            // is re-enabled only after they return. To receive the price, a
                            // subscriber must use the string/SKUMultiPriceLocal type pair and this
                            // message name.
                            MessagingCenter.Send<string, SKUMultiPriceLocal>("LORDALIA", "SendPriceData", SelectedPrice);
                            AuditController.AuditLog("Multi Price", "Selected Price " + SelectedPrice.SalePrice.ToString() + " ");
                            ButtonEnDB = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                });

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Does nothing when the list is null or has a single entry. With no selection it only
        /// selects the first entry. Otherwise it finds the selected entry by case-insensitive Id
        /// and moves one step forward. Any exception leaves SelectedPrice as it was.
        /// </summary>
        public void SelectNext()
        {
            try
            {
                if (MultiPriceList != null)
                {
                    if (MultiPriceList.Count > 1)
                    {
                        if (SelectedPrice == null)
                        {
                            SelectedPrice = MultiPriceList.First();
                        }
                        else
                        {
                            if (SelectedPrice != null)
                            {
                                int indexOfSelected = -10;
                                for (int i = 0; i < MultiPriceList.Count; i++)
                                {
                                    // The loop keeps going after a match, so when Ids repeat, the
                                    // last matching index wins.
                                    if (SelectedPrice.Id.Equals(MultiPriceList[i].Id, StringComparison.InvariantCultureIgnoreCase))
                                        indexOfSelected = i;
                                }

                                // The modulo wraps past the end: with 3 entries and index 2
                                // selected, (2+1)%3 = 0 selects the first entry.
                                SelectedPrice = MultiPriceList[(indexOfSelected + 1) % MultiPriceList.Count];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Mirror of SelectNext that moves backward, with the same guards and the same first-press
        /// behaviour.
        /// </summary>
        public void SelectPrevious()
        {
            try
            {
                if (MultiPriceList != null)
                {
                    if (MultiPriceList.Count > 1)
                    {
                        if (SelectedPrice == null)
                        {
                            SelectedPrice = MultiPriceList.First();
                        }
                        else
                        {
                            if (SelectedPrice != null)
                            {
                                int indexOfSelected = -10;
                                for (int i = 0; i < MultiPriceList.Count; i++)
                                {
                                    if (SelectedPrice.Id.Equals(MultiPriceList[i].Id, StringComparison.InvariantCultureIgnoreCase))
                                        indexOfSelected = i;
                                }

                                // Adding Count before the modulo keeps the index from going
                                // negative: with 3 entries and index 0 selected, (0-1+3)%3 = 2
                                // selects the last entry, and from index 2, (2-1+3)%3 = 1.
                                SelectedPrice = MultiPriceList[(indexOfSelected == -1 ? 0 : (indexOfSelected - 1 + MultiPriceList.Count)) % MultiPriceList.Count];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
