/*
 * Backs a batch picker for one SKU. The constructor takes the SKU's batch rows, exposes them as an
 * observable collection and as a plain list, and looks up the item's short name using the first
 * row's SKuCode. SelectBatchCommand checks that a batch is selected and then publishes it through
 * MessagingCenter with the sender "LORDALIA". The two constructors differ only in the message
 * name: "SendBatchData" for the one-argument constructor and "SendBatchDataRefund" for the refund
 * one. All errors in construction and in the command are caught and discarded.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public class SkuBatchViewModel : ViewModelBase
    {
        /// <summary>
        /// The view sets this field through SelectedBatch. That setter ignores null, so once a
        /// batch is chosen the selection cannot be cleared through the property.
        /// </summary>
        private SKU_batchLocal selectedBatch;
        private ObservableCollection<SKU_batchLocal> skuBatchModel;
        private bool buttonEnDB;
        #region Properties

        public SKU_batchLocal SelectedBatch
        {
            get { return selectedBatch; }
            set
            {
                if (value != null)
                {
                    selectedBatch = value;
                    this.OnPropertyChanged("SelectedBatch");
                }
            }
        }

        /// <summary>
        /// After construction this refers to the same collection instance as SkuBatchModelList, so
        /// a change made through one shows in the other.
        /// </summary>
        public ObservableCollection<SKU_batchLocal> SkuBatchModel
        {
            get { return skuBatchModel; }
            set
            {
                if (value != null)
                {
                    skuBatchModel = value; this.OnPropertyChanged("SkuBatchModel");
                }
            }

        }

        public bool ButtonEnDB
        {
            get { return buttonEnDB; }
            set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); }
        }
        public Command SelectBatchCommand { get; set; }
        #endregion

        #region Variables

        Popup_ViewModel pv = new Popup_ViewModel();

        #endregion

        public ObservableCollection<SKU_batchLocal> skuBatchModelList;

        public ObservableCollection<SKU_batchLocal> SkuBatchModelList
        {
            get { return skuBatchModelList; }
            set { skuBatchModelList = value; OnPropertyChanged("SkuBatchModelList"); }
        }

        private List<SKU_batchLocal> batchData;

        /// <summary>
        /// Holds the list passed to the constructor, assigned by reference. A null value is
        /// ignored.
        /// </summary>
        public List<SKU_batchLocal> BatchData
        {
            get { return batchData; }
            set { if (value != null) { batchData = value; OnPropertyChanged("BatchData"); } }
        }

        private string itemName;
        public string ItemName
        {
            get { return itemName; }
            set { if (value != null) { itemName = value; OnPropertyChanged("ItemName"); } }
        }

        /// <summary>
        /// An empty list makes FirstOrDefault return null, and the next member access throws. The
        /// silent catch then leaves SkuBatchModel, ItemName, BatchData and SelectBatchCommand
        /// unset.
        /// </summary>
        public SkuBatchViewModel(List<SKU_batchLocal> lst)
        {
			
			try
            {
                ButtonEnDB = true;

                SkuBatchModelList = new ObservableCollection<SKU_batchLocal>();

                SkuBatchModelList = lst.ToObservableCollection();

                SkuBatchModel = SkuBatchModelList;
                // Both sides refer to the same first row, so this writes its BatchNo back onto
                // itself.
                SkuBatchModel.FirstOrDefault().BatchNo = SkuBatchModelList.FirstOrDefault().BatchNo;

                // Trims the first row's Expirydate to midnight, so a 14:30 expiry becomes 00:00 on
                // the same day. Other rows keep their time part.
                SkuBatchModel.FirstOrDefault().Expirydate = SkuBatchModelList.FirstOrDefault().Expirydate.Date;

				// If the lookup yields null, this line throws and the constructor again ends
				// silently.
				ItemName = FlexiLocalDBController.Instance.GetSingleSKUFull(lst.FirstOrDefault().SKuCode).SkuShortName;

                BatchData = new List<SKU_batchLocal>();

                BatchData = lst;

                SelectBatchCommand = new Command(async () =>
                 {
                     try
                     {


                         // Can be true only before any batch has been picked, because the setter
                         // ignores null.
                         if (SelectedBatch == null)
                         {
                             pv.PopupAlertMethod("Required", "Please Select Batch", "Return");
                             AuditController.AuditLog("Sku Batch", "User didn't Select any Batch", null);
                         }
                         else
                         {
                             // The button is disabled and re-enabled around a synchronous Send
                             // with no await in between, so bound views see two quick changes.
                             ButtonEnDB = false;
                             // Subscribers must match the sender type string, the sender
                             // "LORDALIA" and the message name "SendBatchData".
                             MessagingCenter.Send<string, SKU_batchLocal>("LORDALIA", "SendBatchData", SelectedBatch);

                             AuditController.AuditLog("Sku Batch", "Selected Batch" + SelectedBatch.BatchNo + " ", null);
                             ButtonEnDB = true;
                         }

                     }
                     catch (Exception ex)
                     {

                     }
                 });
            }
            catch (Exception)
            {
            }
		}

        /// <summary>
        /// Same steps as the first constructor. Subscribers to "SendBatchData" do not receive
        /// batches picked through this one.
        /// </summary>
        public SkuBatchViewModel(List<SKU_batchLocal> lst, string strRefund)
        {
            try
            {
                ButtonEnDB = true;

                SkuBatchModelList = new ObservableCollection<SKU_batchLocal>();

                SkuBatchModelList = lst.ToObservableCollection();

                SkuBatchModel = SkuBatchModelList;
                SkuBatchModel.FirstOrDefault().BatchNo = SkuBatchModelList.FirstOrDefault().BatchNo;

                SkuBatchModel.FirstOrDefault().Expirydate = SkuBatchModelList.FirstOrDefault().Expirydate.Date;

                ItemName = FlexiLocalDBController.Instance.GetSingleSKUFull(lst.FirstOrDefault().SKuCode).SkuShortName;

                BatchData = new List<SKU_batchLocal>();

                BatchData = lst;

                SelectBatchCommand = new Command(async () =>
                {
                    try
                    {


                        // Same guard as the first constructor: true only before the first pick.
                        if (SelectedBatch == null)
                        {
                            pv.PopupAlertMethod("Required", "Please Select Batch", "Return");
                            AuditController.AuditLog("Sku Batch", "User didn't Select any Batch", null);
                        }
                        else
                        {
                            ButtonEnDB = false;
                            MessagingCenter.Send<string, SKU_batchLocal>("LORDALIA", "SendBatchDataRefund", SelectedBatch);

                            AuditController.AuditLog("Sku Batch", "Selected Batch" + SelectedBatch.BatchNo + " ", null);
                            ButtonEnDB = true;
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
