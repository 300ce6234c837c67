/*
 * Shows held bills that can be resumed and rebuilds a chosen bill as cart lines. The view binds to
 * BillItems and SelectedBillItem. ResumeBillCommand reads the selected bill's main rows from the
 * local hold store and turns each into a CartItem through GenerateCartItem. It attaches each
 * line's sub rows, mapped by GenerateCMYSUBItem, broadcasts the finished list over
 * MessagingCenter, and then deletes the bill's sub rows. ButtonEnDB and RunSpinnerED are flipped
 * together around that work, and SelectNext and SelectPrevious move the selection through
 * BillItems with wrap-around.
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
    public class ResumeBillViewModel : ViewModelBase
    {
        /// <summary>
        /// Database manager passed to AuditController.AuditLog when the resume action is logged; it
        /// is set once, in the constructor.
        /// </summary>
        FlexiDBController Manager;
        BillResumeModel selectedBillItem;
        public BillResumeModel SelectedBillItem
        {
            get { return selectedBillItem; }
            set
            {
                this.selectedBillItem = value;
                OnPropertyChanged("SelectedBillItem");
            }
        }

        bool runSpinnerED;
        bool buttonEnDB;
        bool resumeButtonVisibility;

        /// <summary>
        /// Bound busy indicator; the resume command sets it to the inverse of ButtonEnDB each time
        /// it changes the button.
        /// </summary>
        public bool RunSpinnerED
        {
            get { return runSpinnerED; }
            set
            {
                runSpinnerED = value;
                OnPropertyChanged("RunSpinnerED");
            }
        }

        /// <summary>
        /// Enables the resume button; the command sets it false only while it is loading a bill.
        /// </summary>
        public bool ButtonEnDB
        {
            get { return buttonEnDB; }
            set
            {
                buttonEnDB = value;
                OnPropertyChanged("ButtonEnDB");
            }
        }

        public bool ResumeButtonVisibility
        {
            get { return resumeButtonVisibility; }
            set
            {
                resumeButtonVisibility = value;
                OnPropertyChanged("ResumeButtonVisibility");
            }
        }


        public Command LoadBillsCommand { get; set; }
        public Command ResumeBillCommand { get; set; }

        public ObservableCollection<BillResumeModel> billItems;
        public ObservableCollection<BillResumeModel> BillItems
        {
            get
            {
                return billItems;
            }
            set
            {
                billItems = value;
                OnPropertyChanged("BillItems");
            }
        }

        /// <summary>
        /// One row of the held-bill list, with every value held as a string. BillNo and Guid
        /// together pick the hold rows that ResumeBillCommand loads. Guid alone locates the row in
        /// SelectNext and SelectPrevious and selects the sub rows to delete.
        /// </summary>
        public class BillResumeModel
        {
			public string Id { get; set; }
            public string BillDate { get; set; }
            public string itemCount { get; set; }
            public string HoldType { get; set; }
            public string Guid { get; set; }
            public string BillNo { get; set; }
            public string LocCode { get; set; }
            public string FontAsm { get; set; }
        }

        bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Used only to show the alert when resume is pressed with nothing selected.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();

        /// <summary>
        /// Starts with the button enabled, so the spinner starts hidden, creates an empty BillItems
        /// and wires ResumeBillCommand. A failure here is logged rather than thrown, which leaves
        /// the view model partly set up.
        /// </summary>
        public ResumeBillViewModel()
        {
            try
            {
                ButtonEnDB = true;
                BillItems = new ObservableCollection<BillResumeModel>();
                Manager = FlexiDBController.DefaultManager;

                ResumeBillCommand = new Command(async () =>
                {
                    try
                    {
                        // With no selection nothing is loaded, and the user gets a popup instead.
                        if (selectedBillItem != null)
                        {
                            try
                            {
                                AuditController.AuditLog("Resume Bill", "Selected  Resume bill for " + SelectedBillItem.BillNo + " ", Manager);
                                // Disable the bound button while the database work runs; the
                                // spinner is kept as its inverse.
                                ButtonEnDB = false;
                                RunSpinnerED = !ButtonEnDB;

                                // Main rows of the held bill, matched on both BillNo and Guid,
                                // with one CartItem built per row. If none are found, nothing is
                                // sent or deleted and the button is simply re-enabled.
                                List<HoldResumeMainLocal> objMainLoc = FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocal(SelectedBillItem.BillNo, SelectedBillItem.Guid);
                                if (objMainLoc.Count > 0)
                                {
                                    ObservableCollection<CartItem> finalListData = new ObservableCollection<CartItem>();
                                    foreach (var r in objMainLoc)
                                    {
                                        CartItem obj1 = new CartItem();
                                        obj1 = GenerateCartItem(r);

                                        ObservableCollection<CMYSUBItemDisplay> CyoSUbList = new ObservableCollection<CMYSUBItemDisplay>();
                                        // Sub rows are fetched per main row and narrowed further
                                        // by that row's skuCode, so each cart line gets only its
                                        // own sub items.
                                        List<HoldResumeSubLocal> objSubLoc = FlexiLocalDBController.Instance.GetSingleHoldResumeSubLocal(SelectedBillItem.BillNo, SelectedBillItem.Guid, r.skuCode);
                                        // When the lookup returns null, the cart line keeps its
                                        // default SubItemList; an empty list gives it an empty
                                        // collection.
                                        if (objSubLoc != null)
                                        {
                                            foreach (var r1 in objSubLoc)
                                            {
                                                CMYSUBItemDisplay obj2 = GenerateCMYSUBItem(r1);
                                                CyoSUbList.Add(obj2);
                                            }
                                            obj1.SubItemList = CyoSUbList;
                                        }
                                        finalListData.Add(obj1);
                                    }
                                    // Broadcast the rebuilt cart with sender "LORDALIA" and
                                    // message "BillResume", so a subscriber to that pair receives
                                    // the lines in the same order as objMainLoc.
                                    MessagingCenter.Send<string, ObservableCollection<CartItem>>("LORDALIA", "BillResume", finalListData);

                                    // The bill's sub rows are removed by Guid only after the cart
                                    // has been built from them and sent.
                                    FlexiLocalDBController.Instance.DeleteSingleHoldResumeSubLocal(SelectedBillItem.Guid);
                                }
                                ButtonEnDB = true;
                                RunSpinnerED = !ButtonEnDB;
                            }
                            catch (Exception)
                            {
                                // Whatever fails during the load, the button is re-enabled and the
                                // spinner hidden so the screen is not left in the busy state.
                                ButtonEnDB = true;
                                RunSpinnerED = !ButtonEnDB;
                            }
                        }
                        else
                        {
                            pv.PopupAlertMethod("Required", "Please select one item from the list", "Return");
                        }
                    }
                    catch (Exception ex)
                    {
                        AuditController.AuditLog("Lordalia Sales", "Exception at ResumeBillCommand   with error Msg : " + ex.Message, null);
                    }
                });
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Sales", "Exception at ResumeBillViewModel  Constructor Method  with error Msg : " + ex.Message, null);
            }
        }

        /// <summary>
        /// Copies each field of a stored sub row onto a new display object, one to one. If a copy
        /// throws, the error is logged and the partly filled object is returned, so the caller
        /// still adds an entry.
        /// </summary>
        public CMYSUBItemDisplay GenerateCMYSUBItem(HoldResumeSubLocal objSubItem)
        {
            CMYSUBItemDisplay varSubItem = new CMYSUBItemDisplay();
            try
            {
                varSubItem.MainSKUCode = objSubItem.mainSKUCode;
                varSubItem.SubSKUCode = objSubItem.subSKUCode;
                varSubItem.Title = objSubItem.title;
                varSubItem.GroupName = objSubItem.groupName;
                varSubItem.ImagePath = objSubItem.imagePath;
                varSubItem.Selected = objSubItem.selected;
                varSubItem.CyoSUBItemGroupMode = objSubItem.cyoSUBItemGroupMode;
                varSubItem.ForcedOrOptionalItemColor = objSubItem.forcedOrOptionalItemColor;
                varSubItem.ForcedOrOptionalTextColor = objSubItem.forcedOrOptionalTextColor;
                varSubItem.Price = objSubItem.price;
                varSubItem.ActPrice = objSubItem.actPrice;
                varSubItem.PriceEnableDisable = objSubItem.priceEnableDisable;
                varSubItem.QtyEnableDisable = objSubItem.qtyEnableDisable;
                varSubItem.Qty = objSubItem.qty;
                varSubItem.CyoGroupInactive = objSubItem.cyoGroupInactive;
                varSubItem.UOC = objSubItem.uOC;
                varSubItem.ConvFactor = objSubItem.convFactor;
                varSubItem.OpenRate = objSubItem.openRate;
                varSubItem.CMYSelectFont = objSubItem.cMYSelectFont;
                varSubItem.GroupCode = objSubItem.groupCode;
                varSubItem.EanCode = objSubItem.EanCode;
                return varSubItem;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Sales", "Exception at ResumeBill GenerateCMYSUBItem Method with return value : " + varSubItem?.ToString() + "  with error Msg : " + ex.Message, null);
                return varSubItem;
            }
        }

        /// <summary>
        /// Copies a stored main row onto a new CartItem field by field; the row's isCombi value
        /// feeds IsCombiModifierCYO. On an exception the partly filled item is returned without
        /// logging.
        /// </summary>
        public CartItem GenerateCartItem(HoldResumeMainLocal varCartItem)
        {
            CartItem cartitem_obj = new CartItem();
            try
            {
                cartitem_obj.Header = varCartItem.header;
                cartitem_obj.IsDone = varCartItem.isDone;
                cartitem_obj.ExpanderVisible = varCartItem.expanderVisible;
                cartitem_obj.PromoPriceVisible = varCartItem.promoPriceVisible;
                cartitem_obj.IsCombiModifierCYO = varCartItem.isCombi;
                cartitem_obj.SelectedItemPrice = varCartItem.selectedItemPrice;
                cartitem_obj.PromoPrice = varCartItem.promoPrice;
                cartitem_obj.ItemPrice = varCartItem.itemPrice;
                cartitem_obj.ItemCount = varCartItem.itemCount;
                cartitem_obj.MRP = varCartItem.MRP;
                cartitem_obj.QOH = varCartItem.qOH;
                cartitem_obj.ImageName = varCartItem.imageName;
                cartitem_obj.ShortTitle = varCartItem.shortTitle;
                cartitem_obj.ShortDesc = varCartItem.shortDesc;
                cartitem_obj.LongTitle = varCartItem.longTitle;
                cartitem_obj.LongDesc = varCartItem.longDesc;
                cartitem_obj.ItemSelectColor = varCartItem.itemSelectColor;
                cartitem_obj.SkuCode = varCartItem.skuCode;
                cartitem_obj.PromoItemColor = varCartItem.promoItemColor;
                cartitem_obj.ItemFontColor = varCartItem.itemFontColor;
                cartitem_obj.PromoItemColorTest = varCartItem.promoItemColorTest;
                cartitem_obj.ItemType = varCartItem.itemType;
                cartitem_obj.ItemPromoType = varCartItem.itemPromoType;
                cartitem_obj.ItemPromoDiscValueBogo = varCartItem.itemPromoDiscValueBogo;
                cartitem_obj.ArrowFontIcon = varCartItem.arrowFontIcon;
                cartitem_obj.DeleteFontIcon = varCartItem.deleteFontIcon;
                cartitem_obj.RemoveEnableDisable = varCartItem.removeEnableDisable;
                cartitem_obj.CmyType = varCartItem.cmyType;
                cartitem_obj.LineNo = varCartItem.lineNo;
                cartitem_obj.SubLineNo = varCartItem.subLineNo;
                cartitem_obj.PromoCode = varCartItem.promoCode;
                cartitem_obj.PromoCondition = varCartItem.promoCondition;
                cartitem_obj.MultiPriceId = varCartItem.MultiPriceId;
                cartitem_obj.BatchFlag = varCartItem.BatchFlag;
                cartitem_obj.BatchNo = varCartItem.BatchNo;
                cartitem_obj.EanCode = varCartItem.EanCode;

                return cartitem_obj;
            }
            catch (Exception)
            {
                return cartitem_obj;
            }
        }

        /// <summary>
        /// Moves the selection one step forward, wrapping from the last bill to the first. Nothing
        /// happens with fewer than two bills, and with no selection the first bill is chosen.
        /// </summary>
        public void SelectNext()
        {
            try
            {
                if (BillItems != null && BillItems.Count > 1)
                {
                    if (SelectedBillItem == null)
                    {
                        SelectedBillItem = BillItems.First();
                    }
                    else if (SelectedBillItem != null)
                    {

                        // Find the selected bill's position by Guid, ignoring case; if several
                        // rows share that Guid, the last match is used.
                        int CurrentItemIndex = -10;
                        for (int i = 0; i < BillItems.Count; i++)
                        {
                            if (SelectedBillItem.Guid.Equals(BillItems[i].Guid, StringComparison.InvariantCultureIgnoreCase))
                            {
                                CurrentItemIndex = i;
                            }
                        }
                        // Example: with 3 bills and index 2 selected, (2 + 1) % 3 = 0 selects the
                        // first bill.
                        SelectedBillItem = BillItems[(CurrentItemIndex + 1) % BillItems.Count];
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves the selection one step back, wrapping from the first bill to the last, under the
        /// same two-bill minimum and no-selection rule as SelectNext.
        /// </summary>
        public void SelectPrevious()
        {
            try
            {
                if (BillItems != null && BillItems.Count > 1)
                {
                    if (SelectedBillItem == null)
                    {
                        SelectedBillItem = BillItems.First();
                    }
                    else if (SelectedBillItem != null)
                    {

                        int CurrentItemIndex = -10;
                        for (int i = 0; i < BillItems.Count; i++)
                        {
                            if (SelectedBillItem.Guid.Equals(BillItems[i].Guid, StringComparison.InvariantCultureIgnoreCase))
                            {
                                CurrentItemIndex = i;
                            }
                        }
                        // Adding Count before the modulo keeps the index from going negative at
                        // the start. For example, with 3 bills and index 0, (0 - 1 + 3) % 3 = 2
                        // selects the last bill.
                        SelectedBillItem = BillItems[(CurrentItemIndex == -1) ? 0 : (CurrentItemIndex - 1 + BillItems.Count) % BillItems.Count];
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
