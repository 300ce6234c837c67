/*
 * Drives a popup where the sub-items of one cart item are picked, grouped first by main group and
 * then by group code. The constructor reads the local menu tables for the cart's SKU, builds one
 * display object per group row into a master list, marks items already in the cart and picks the
 * starting group. A group change runs through SelectedIndex, SelectedCategory, OnGroupChanged,
 * SelectedCategoryGroupCode and OnCategoryChanged, which refill the code list and the on-screen
 * item list from the master list. Picks build up in a separate list that SaveCommand copies into
 * the cart item before sending it through MessagingCenter and closing the popup. InsertUpdateMode
 * decides whether a group change must first ask to clear those picks.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public class CYOViewModel : ViewModelBase
    {
        #region Global Declaration

        /// <summary>
        /// Builds the alert and confirm popups shown by this view model; the same instance serves
        /// every popup.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();

        /// <summary>
        /// One row per menu group table entry, linking a main group name to one of its group codes;
        /// OnGroupChanged filters these rows to find the codes of the chosen group. Each setter
        /// raises a change only when the value differs.
        /// </summary>
        public class GroupsAndCodes : ViewModelBase
        {
            private string mainSKU;
            public string MainSKU
            { get => mainSKU;
                set { if (mainSKU != value)
                    { mainSKU = value;
                        OnPropertyChanged(nameof(MainSKU)); } }
            }

            private string groupName;
            public string GroupName
            {
                get => groupName;
                set
                {
                    if (groupName != value)
                    {
                        groupName = value;
                        OnPropertyChanged(nameof(GroupName));
                    }
                }
            }

            private string groupCode;
            public string GroupCode
            {
                get => groupCode;
                set
                {
                    if (groupCode != value)
                    {
                        groupCode = value;
                        OnPropertyChanged(nameof(GroupCode));
                    }
                }
            }

        }

        #endregion

        #region Selected Index Change

        /// <summary>
        /// Index held before a prompted group change, restored by CheckItemsSelected when the user
        /// cancels. It is reset to 0 on the first change in update mode, where no prompt is shown.
        /// </summary>
        public int previousValue = 0;

        private int selectedIndex;
        /// <summary>
        /// Index of the chosen main group in GroupNames; equal values are ignored. In mode 0 the
        /// first change switches to mode 1 and applies at once, without raising its own change
        /// notice. Any later change is handed to CheckItemsSelected, which may prompt and then
        /// apply or roll back.
        /// </summary>
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex != value)
                {
                    if (InsertUpdateMode == 0)
                    {
                        previousValue = 0;
                        InsertUpdateMode = 1;
                        selectedIndex = value;
                        OnSelectionChanged();
                    }
                    else
                    {
                        // Saved before the async prompt so that a cancel can put it back.
                        previousValue = selectedIndex;

                        // The backing field is not written here; CheckItemsSelected sets it once
                        // the prompt returns, so until then the getter still gives the old index.
                        CheckItemsSelected(Convert.ToInt32(value));
                    }
                }
            }
        }

        private String selectedCategory;
        /// <summary>
        /// Name of the chosen main group. A different name rebuilds the group code list through
        /// OnGroupChanged.
        /// </summary>
        public String SelectedCategory
        {
            get => selectedCategory;
            set
            {
                if (selectedCategory != value)
                {
                    selectedCategory = value;
                    OnPropertyChanged(nameof(SelectedCategory));
                    OnGroupChanged();
                }
            }
        }

        private String selectedCategoryGroupCode;
        /// <summary>
        /// Group code within the chosen group. A different value refills the on-screen list through
        /// OnCategoryChanged.
        /// </summary>
        public String SelectedCategoryGroupCode
        {
            get => selectedCategoryGroupCode;
            set
            {
                if (selectedCategoryGroupCode != value)
                {
                    selectedCategoryGroupCode = value;
                    OnPropertyChanged(nameof(SelectedCategoryGroupCode));
                    OnCategoryChanged();
                }
            }
        }

        /// <summary>
        /// Narrows GroupCodes to the codes of the chosen group, compared in lower case, then
        /// selects the first one. It has no await, so it finishes before the setter that called it
        /// returns. Example: rows (Pizza, BASE), (Pizza, BASE), (Pizza, TOP), (Drinks, CAN) with
        /// SelectedCategory PIZZA give GroupCodes [BASE, TOP].
        /// </summary>
        private async void OnGroupChanged()
        {
            IEnumerable<GroupsAndCodes> gc = groupAndCodesData.Where(a => a.GroupName.ToLower() == selectedCategory.ToLower());
            ObservableCollection<string> lstAllData = new ObservableCollection<string>();
            lstAllData = gc.Select(a => a.GroupCode).Distinct().ToObservableCollection();
            GroupCodes = lstAllData;
            // The setter ignores an equal code, so a group whose first code is the one already
            // selected rebuilds its sub-item list here.
            if (SelectedCategoryGroupCode == GroupCodes.FirstOrDefault())
                OnCategoryChanged();
            // Setting the first code runs OnCategoryChanged when it differs. The index assignment
            // then sets the same code again, which that setter ignores, but its change notice
            // moves the code picker back to the first entry.
            SelectedCategoryGroupCode = GroupCodes.FirstOrDefault();
            SelectedIndexCode = 0;
        }

        /// <summary>
        /// Refills CMYSUBItemDisplayItems in place with the master-list items whose group name and
        /// code both match the current choice. Both sides are lower-cased because display items
        /// carry upper-cased group names while GroupNames keeps the table's case. SelectedCategory
        /// and SelectedCategoryGroupCode must both be set.
        /// </summary>
        private void OnCategoryChanged()
        {
            IEnumerable<CMYSUBItemDisplay> gc = CMYSUBItemDisplayItemsAll.Where(menuItem => menuItem.GroupName.ToLower() == SelectedCategory.ToLower() && menuItem.GroupCode.ToLower() == SelectedCategoryGroupCode.ToLower());
            CMYSUBItemDisplayItems.Clear();
            foreach (CMYSUBItemDisplay csi in gc)
            {
                // Forced sub-items are marked selected and added to the selected list once, the
                // first time their group and code are shown, so they always stay selected.
                if (csi.CyoSUBItemGroupMode.ToLower() == "forced".ToLower())
                {
                    csi.Selected = true;
                    csi.CMYSelectFont = "\uF046";
                    if (!CMYSUBItemDisplaySelectedItems.Contains(csi))
                        CMYSUBItemDisplaySelectedItems.Add(csi);
                }
                // Every matching item is shown, picked or not. The objects are the same ones
                // across group switches, so an optional item keeps its state when its group is
                // shown again.
                CMYSUBItemDisplayItems.Add(csi);
            }
        }

        #endregion

        #region Selected Index Change for group code

        private int selectedIndexCode;
        /// <summary>
        /// Index of the chosen code in GroupCodes. Unlike the other setters it raises a change and
        /// reselects even for an equal value, so assigning 0 always pushes the first code again.
        /// </summary>
        public int SelectedIndexCode
        {
            get => selectedIndexCode;
            set
            {
                selectedIndexCode = value;
                OnPropertyChanged(nameof(SelectedIndexCode));
                OnGroupCodeSelectionChanged();
            }
        }

        #endregion

        #region On-Change methods

        /// <summary>
        /// Applies a group index change coming from SelectedIndex. If any sub-items are picked, a
        /// confirm popup asks to clear them; with none, the change goes ahead without asking. It is
        /// async void, so SelectedIndex returns before the user answers.
        /// </summary>
        public async void CheckItemsSelected(int intValue)
        {
            bool uu_var = true;
            if (CMYSUBItemDisplaySelectedItems.Count > 0)
            {
                Popup_View p = new Popup_View(pv.ClearMethod("Note", "This will clear your current section selected items", "Ok", "Cancel"));
                uu_var = await p.Show();
            }
            else
            {
                uu_var = true;
            }

            if (uu_var)
            {
                // On confirm, the picked list and the on-screen list are both emptied. Every
                // non-forced item in the master list is reset to unpicked, with price editing back
                // to its OpenRate value and quantity locked. Forced items keep their state.
                CMYSUBItemDisplaySelectedItems.Clear();
                CMYSUBItemDisplayItems.Clear();
                ObservableCollection<CMYSUBItemDisplay> tempOC = new ObservableCollection<CMYSUBItemDisplay>();

                foreach (CMYSUBItemDisplay tmpCMYDp in CMYSUBItemDisplayItemsAll)
                {
                    if (tmpCMYDp.CyoSUBItemGroupMode.ToLower() != "forced")
                    {
                        tmpCMYDp.Selected = false;
                        tmpCMYDp.CMYSelectFont = "\uF096";
                        tmpCMYDp.PriceEnableDisable = tmpCMYDp.OpenRate;
                        tmpCMYDp.QtyEnableDisable = false;
                    }
                    tempOC.Add(tmpCMYDp);
                }

                // The master list is swapped for a new collection holding the same objects, which
                // raises its change notice.
                CMYSUBItemDisplayItemsAll = tempOC;
                // The backing field is written directly so that the SelectedIndex setter, and with
                // it this method, is not entered again. The explicit notice then updates the bound
                // picker.
                selectedIndex = intValue;
                OnPropertyChanged(nameof(SelectedIndex));
                // Cascades into SelectedCategory, which rebuilds codes and items for the new group
                // and adds its forced items back to the picked list.
                OnSelectionChanged();
            }
            else
            {
                // On cancel the old index is restored and announced, so the picker snaps back.
                // OnSelectionChanged then assigns the unchanged group name, which the setter
                // ignores, so the picks stay as they were.
                selectedIndex = previousValue;
                OnPropertyChanged(nameof(SelectedIndex));
                OnSelectionChanged();
            }
        }

        private void OnSelectionChanged()
        {
            // SelectedIndex must be a valid position in GroupNames, so GroupNames has to be set
            // before any index change.
            SelectedCategory = GroupNames[SelectedIndex];
        }

        private void OnGroupCodeSelectionChanged()
        {
            // SelectedIndexCode must be a valid position in GroupCodes.
            SelectedCategoryGroupCode = GroupCodes[SelectedIndexCode];
        }

        #endregion

        #region Models

        /// <summary>
        /// Items of the current group and code, bound to the screen. This list and the two below
        /// ignore null assignments.
        /// </summary>
        public ObservableCollection<CMYSUBItemDisplay> CMYSUBItemDisplayItems
        {
            get => ccMYSUBItemDisplayItems;
            set
            {
                if (value != null)
                {
                    ccMYSUBItemDisplayItems = value;
                    OnPropertyChanged(nameof(CMYSUBItemDisplayItems));
                }
            }
        }

        /// <summary>
        /// Items the user has picked across all groups; SaveCommand sends this list to the cart.
        /// </summary>
        public ObservableCollection<CMYSUBItemDisplay> CMYSUBItemDisplaySelectedItems
        {
            get => cMYSUBItemDisplaySelectedItems;
            set
            {
                if (value != null)
                {
                    cMYSUBItemDisplaySelectedItems = value;
                    OnPropertyChanged(nameof(CMYSUBItemDisplaySelectedItems));
                }
            }
        }

        /// <summary>
        /// Every sub-item the constructor built for the cart's SKU. The other two lists hold
        /// references to these objects or to the cart's own entries.
        /// </summary>
        public ObservableCollection<CMYSUBItemDisplay> CMYSUBItemDisplayItemsAll
        {
            get => cMYSUBItemDisplayItemsAll;
            set
            {
                if (value != null)
                {
                    cMYSUBItemDisplayItemsAll = value;
                    OnPropertyChanged(nameof(CMYSUBItemDisplayItemsAll));
                }
            }
        }

        /// <summary>
        /// Distinct main group names in the order the master table gives them. It is an
        /// auto-property, so reassigning it raises no change notice.
        /// </summary>
        public ObservableCollection<String> GroupNames { get; set; }

        ObservableCollection<String> groupCodes { get; set; }
        /// <summary>
        /// Codes offered for the current group. It starts as every code of every group and is
        /// narrowed by OnGroupChanged.
        /// </summary>
        public ObservableCollection<String> GroupCodes
        {
            get => groupCodes;
            set
            {
                if (value != null)
                {
                    groupCodes = value;
                    OnPropertyChanged(nameof(GroupCodes));
                }
            }

        }

        #endregion

        #region Variables

        ObservableCollection<CMYSUBItemDisplay> ccMYSUBItemDisplayItems;
        ObservableCollection<GroupsAndCodes> groupAndCodesData;
        ObservableCollection<CMYSUBItemDisplay> cMYSUBItemDisplaySelectedItems;
        ObservableCollection<CMYSUBItemDisplay> cMYSUBItemDisplayItemsAll;

        #endregion

        #region Mode indicator

        /// <summary>
        /// 0 while editing an existing cart item (update), 1 when adding one (insert), as set by
        /// the constructor. In mode 0 the first group change switches it to 1, so later changes can
        /// prompt.
        /// </summary>
        int insertUpdateMode { get; set; }
        public int InsertUpdateMode
        {
            get => insertUpdateMode;
            set
            {
                insertUpdateMode = value;
                OnPropertyChanged(nameof(InsertUpdateMode));
            }
        }

        #endregion

        #region Command to handle Xaml made events

        /// <summary>
        /// Bound save action built in the constructor; it captures the constructor's cart and mode
        /// arguments.
        /// </summary>
        public Command SaveCommand { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds all lists for the cart's SKU. intInsertOrUpdate is 1 to add a new cart item and 0
        /// to edit one whose SubItemList holds earlier picks. Any exception while building shows an
        /// error popup, logs the message and closes the popup.
        /// </summary>
        public CYOViewModel(CartItem cart, int intInsertOrUpdate)
        {
            try
            {
                string strMode = intInsertOrUpdate == 0 ? "Update" : "Insert";
                InsertUpdateMode = intInsertOrUpdate;
                AuditController.AuditLog("CYO", string.Concat("Opened CYO page for  SKU ", cart.SkuCode, " ", strMode, "  "));
                // Created first because the build loop below adds existing cart picks to it.
                cMYSUBItemDisplaySelectedItems = new ObservableCollection<CMYSUBItemDisplay>();

                #region Try for group

                SKUDetailsLocal sku = FlexiLocalDBController.Instance.GetSingleSKUFull(cart.SkuCode);
                IEnumerable<MenuRawTakeAwayLocal> tmpTakeAway = FlexiLocalDBController.CMYMenuRawTakeAway.Where(a => a.ItemCode.ToLower() == cart.SkuCode.ToLower());
                // If no link row matches the SKU, FirstOrDefault gives null and reading
                // MenuRawType throws, which ends in the constructor's catch.
                string strCYOType = FlexiLocalDBController.CMYMenuRawLinkMaster.Where(a => a.ItemCode.ToLower() == cart.SkuCode.ToLower()).FirstOrDefault().MenuRawType;
                AuditController.AuditLog("CYO", string.Concat("Reding group names at CYO page for  SKU ", cart.SkuCode, " ", strMode, "  "));
                // Deferred query of distinct main group names. It is enumerated later, when
                // GroupNames is filled.
                IEnumerable<string> groupNames = FlexiLocalDBController.CMYMenuRawCyoMaster.Where(a => a.CyoCode.ToLower() == cart.SkuCode.ToLower()).Select(a => a.CyoMainGroup).Distinct();
                ObservableCollection<String> lstAllData1 = new ObservableCollection<string>();
                groupAndCodesData = new ObservableCollection<GroupsAndCodes>();
                ObservableCollection<CMYSUBItemDisplay> varCMYSubTempData = new ObservableCollection<CMYSUBItemDisplay>();
                // Each master row for the SKU names one main group. Every group table row under
                // that group becomes one display item.
                foreach (MenuRawCyoMasterLocal varCyoMaster in FlexiLocalDBController.CMYMenuRawCyoMaster.Where(a => a.CyoCode.ToLower() == cart.SkuCode.ToLower()))
                {
                    string varGroupName = varCyoMaster.CyoMainGroup;
                    var varGrps = from a in FlexiLocalDBController.CMYMenuRawCyoGroups where a.CyoMainGroup.ToLower() == varGroupName.ToLower() select a;
                    AuditController.AuditLog("CYO", string.Concat("Reding sub items at CYO page for  SKU ", cart.SkuCode, " ", strMode, "  "));
                    foreach (MenuRawCyoGroupsLocal MnuCyoGrps in varGrps)
                    {
                        // Group rows whose ItemCode has no SKU details are skipped, so they never
                        // appear on screen.
                        SKUDetailsLocal varSKuData = FlexiLocalDBController.Instance.GetSingleSKUFull(MnuCyoGrps.ItemCode);
                        if (varSKuData != null)
                        {
                            AuditController.AuditLog("CYO", string.Concat(
                                "Reding sub items info at CYO page for  SKU "
                                , cart.SkuCode
                                , " "
                                , strMode
                                , " and sub item sku code  "
                                , varSKuData.SkuCode
                                , " ")
                                );
                            CMYSUBItemDisplay cmysub = new CMYSUBItemDisplay();
                            cmysub.MainSKUCode = cart.SkuCode;
                            cmysub.SubSKUCode = varSKuData.SkuCode;
                            cmysub.Title = varSKuData.SkuShortName.ToUpper();
                            cmysub.ImagePath = varSKuData.ImagePath;
                            cmysub.Selected = false;
                            cmysub.CMYSelectFont = "\uF096";
                            // Quantity and price start from the group row and are replaced below
                            // if the cart already holds this sub-item.
                            cmysub.Qty = Convert.ToDecimal(MnuCyoGrps.Qty);
                            cmysub.ConvFactor = MnuCyoGrps.ConvFactor;
                            cmysub.CyoGroupInactive = MnuCyoGrps.CyoGroupInactive;
                            cmysub.OpenRate = MnuCyoGrps.OpenRate;
                            cmysub.UOC = MnuCyoGrps.UOC;
                            cmysub.Price = MnuCyoGrps.Price;
                            cmysub.ActPrice = MnuCyoGrps.Price;
                            cmysub.CmyType = CMYType(strCYOType.ToLower());
                            // For the cyo type, forced rows get colours of their own, price and
                            // quantity are locked, and the group mode is the table's mode in lower
                            // case. Forced rows are preselected only in insert mode; in update
                            // mode picks come from the cart list.
                            if (strCYOType.ToLower() == "cyo")
                            {
                                cmysub.ForcedOrOptionalItemColor = MnuCyoGrps.CyoGroupMode.ToLower() == "forced" ? "#8abb2b" : "#000000";
                                cmysub.ForcedOrOptionalTextColor = MnuCyoGrps.CyoGroupMode.ToLower() == "forced" ? "#FFFFFF" : "#000000";
                                cmysub.PriceEnableDisable = false;
                                cmysub.QtyEnableDisable = false;
                                cmysub.CyoSUBItemGroupMode = MnuCyoGrps.CyoGroupMode.ToLower();
                                if (intInsertOrUpdate == 1)
                                {
                                    cmysub.Selected = MnuCyoGrps.CyoGroupMode.ToLower() == "forced" ? true : false;
                                    cmysub.CMYSelectFont = MnuCyoGrps.CyoGroupMode.ToLower() == "forced" ? "\uF046" : "\uF096";
                                }
                            }
                            else
                            {
                                // For other types, price and quantity are editable and both
                                // colours are black. The group mode field holds the lower-cased
                                // group code instead, so the forced checks elsewhere match these
                                // items only if their code is literally forced.
                                cmysub.ForcedOrOptionalItemColor = "#000000";
                                cmysub.ForcedOrOptionalTextColor = "#000000";
                                cmysub.PriceEnableDisable = true;
                                cmysub.QtyEnableDisable = true;
                                cmysub.CyoSUBItemGroupMode = MnuCyoGrps.CyoGroupCode.ToLower();
                            }

                            cmysub.GroupCode = MnuCyoGrps.CyoGroupCode;
                            // Upper-cased here, which is why later name comparisons lower-case
                            // both sides.
                            cmysub.GroupName = varGroupName.ToUpper();
                            // A cart entry with the same sub-SKU marks the item picked and carries
                            // over its quantity and price. The cart's own entry, not the new
                            // display object, goes into the picked list, and only when its mode is
                            // not forced; forced items are added when their group is shown.
                            if (cart.SubItemList != null)
                            {
                                var varItem = cart.SubItemList.Where(a => a.SubSKUCode.ToLower() == varSKuData.SkuCode.ToLower()).FirstOrDefault();
                                if (varItem != null)
                                {
                                    cmysub.Selected = true;
                                    cmysub.Qty = varItem.Qty;
                                    cmysub.Price = varItem.Price;
                                    cmysub.CMYSelectFont = "\uF046";
                                    if (varItem.CyoSUBItemGroupMode.ToLower() != "forced")
                                    {
                                        CMYSUBItemDisplaySelectedItems.Add(varItem);
                                    }
                                }
                            }
                            varCMYSubTempData.Add(cmysub);
                        }
                    }
                }
                // If no items were built, an error popup is shown and the popup is closed instead.
                if (varCMYSubTempData.Count > 0)
                {
                    CMYSUBItemDisplayItemsAll = varCMYSubTempData;
                    // Starts empty; OnCategoryChanged fills it once a group is chosen.
                    CMYSUBItemDisplayItems = new ObservableCollection<CMYSUBItemDisplay>();
                    ObservableCollection<String> aasd;
                    // Fills GroupNames and adds one GroupsAndCodes row per group table row,
                    // duplicates included; OnGroupChanged drops repeated codes.
                    foreach (var varGroup in groupNames)
                    {
                        lstAllData1.Add(varGroup);
                        IEnumerable<MenuRawCyoGroupsLocal> varGrps = FlexiLocalDBController.CMYMenuRawCyoGroups.Where(a => a.CyoMainGroup.ToLower() == varGroup.ToLower());
                        if (varGrps != null)
                        {
                            foreach (MenuRawCyoGroupsLocal mrcglocal in varGrps)
                            {
                                GroupsAndCodes gac = new GroupsAndCodes();
                                gac.MainSKU = mrcglocal.ItemCode;
                                gac.GroupName = mrcglocal.CyoMainGroup;
                                gac.GroupCode = mrcglocal.CyoGroupCode;
                                groupAndCodesData.Add(gac);
                            }
                        }
                    }
                    // Must be set before SelectedCategory or SelectedIndex below, since
                    // OnSelectionChanged indexes it.
                    GroupNames = lstAllData1;
                    {
                        aasd = new ObservableCollection<String>();
                        aasd = groupAndCodesData.Select(a => a.GroupCode).Distinct().ToObservableCollection();
                        GroupCodes = aasd;
                        if (intInsertOrUpdate == 1)
                        {
                            // Insert mode starts on the first group, which matches SelectedIndex
                            // 0. The mode stays 1, so any later change prompts when items are
                            // picked.
                            SelectedCategory = GroupNames.FirstOrDefault();
                        }
                        else
                        {
                            // Update mode opens on the group of the first sub-item already in the
                            // cart, found by a lower-case search of GroupNames. Example: cart
                            // group PIZZA with GroupNames [Drinks, Pizza] gives index 1, applied
                            // through SelectedIndex. If no name matches, no group is chosen and
                            // the mode stays 0.
                            string varGroupValue = (cart.SubItemList.FirstOrDefault()).GroupName;
                            int varIntIndex = 0;
                            foreach (string varGroup in GroupNames)
                            {
                                if(varGroup.ToLower() == varGroupValue.ToLower())
                                {
                                    // At index 0 the SelectedIndex setter would see an unchanged
                                    // value and do nothing, so the category is set directly and
                                    // the mode switched as the setter would. Any other index goes
                                    // through SelectedIndex, which in mode 0 switches to insert
                                    // mode without a prompt.
                                    if(varIntIndex == 0)
                                    {
                                        SelectedCategory = (cart.SubItemList.FirstOrDefault()).GroupName;
                                        InsertUpdateMode = 1;
                                    }
                                    else
                                    {
                                        SelectedIndex = varIntIndex;
                                    }
                                    break;
                                }
                                else
                                {
                                    varIntIndex++;
                                }
                            }
                        }
                        
                    }
                }
                else
                {
                    // Same handling as the constructor's catch: an alert, an audit entry, then the
                    // popup is closed without waiting.
                    pv.PopupAlertMethod("Oops", "Something went wrong with data,Please verify data", "Return");
                    AuditController.AuditLog("CYO", string.Concat("Exception at reading CYO data for ", cart.SkuCode, " due to CYO data unavailability "));
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }

                #endregion

                // Save: makes sure forced items count as picked, copies the picked list into the
                // cart item, sends it and closes the popup.
                SaveCommand = new Command(async () =>
                {
                    try
                    {
                        AuditController.AuditLog("CYO", string.Concat("Clicked on CYO save item for ", cart.SkuCode, " "));

                        // ci is the same object as the constructor's cart, so the list assigned
                        // below changes the caller's cart item.
                        CartItem ci = cart;
                        // When nothing on screen is picked, the forced items on screen are
                        // checked. This changes only their display state, not the picked list.
                        if (!CMYSUBItemDisplayItems.Where(a => a.Selected == true).Any())
                        {
                            foreach (CMYSUBItemDisplay varCmySub in CMYSUBItemDisplayItems)
                            {
                                if (varCmySub.CyoSUBItemGroupMode.ToLower() == "forced" && !varCmySub.Selected)
                                {
                                    varCmySub.Selected = true;
                                    varCmySub.CMYSelectFont = "\uF046";
                                }
                            }
                        }

                        // If nothing has been picked, the forced items of the current group are
                        // taken from the master list. With the list empty the inner filter finds
                        // nothing, so this runs every time the outer check passes.
                        if (CMYSUBItemDisplaySelectedItems.Count == 0)
                        {
                            if (CMYSUBItemDisplaySelectedItems
                                        .Where(a => a.GroupName.ToLower() == SelectedCategory.ToLower()
                                        ).Count() == 0)
                            {
                                foreach (CMYSUBItemDisplay cmsI in CMYSUBItemDisplayItemsAll
                                            .Where(a => a.GroupName.ToLower() == SelectedCategory.ToLower()
                                            && a.CyoSUBItemGroupMode.ToLower() == "forced"))
                                    {
                                    if (cmsI != null)
                                    {
                                        CMYSUBItemDisplaySelectedItems.Add(cmsI);
                                    }
                                }
                            }

                        }
                        // Items sent to the cart have price and quantity editable. The cart's
                        // SubItemList is replaced, not merged, and only when something is picked.
                        ObservableCollection<CMYSUBItemDisplay> cMYSUBItemLssLcl = new ObservableCollection<CMYSUBItemDisplay>();

                        // Sub-items sent to the cart have price and quantity editable. The cart's
                        // SubItemList is replaced, not merged, and only when something is selected.
                        foreach (CMYSUBItemDisplay cMYSUBItemDisplay in CMYSUBItemDisplaySelectedItems)
                        {
                            cMYSUBItemDisplay.PriceEnableDisable = true;
                            cMYSUBItemDisplay.QtyEnableDisable = true;
                            cMYSUBItemLssLcl.Add(cMYSUBItemDisplay);
                        }
                        if (CMYSUBItemDisplaySelectedItems.Count() > 0)
                        {
                            ci.SubItemList = cMYSUBItemLssLcl;
                            // The message name follows the constructor's mode argument, not
                            // InsertUpdateMode, which may have switched to 1 since.
                            if (intInsertOrUpdate == 1)
                            {
                                MessagingCenter.Send<string, CartItem>("LORDALIA", "SendListCMY", ci);
                            }
                            else
                            {
                                MessagingCenter.Send<string, CartItem>("LORDALIA", "CMCYOSendListNew", ci);
                            }
                            // The popup closes only after a send. With nothing picked it stays
                            // open behind the alert.
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        else
                        {
                            pv.PopupAlertMethod("Required", "Please select atleast one item", "Return");
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                });
            }
            catch (Exception ex)
            {
                pv.PopupAlertMethod("Oops", "Something went wrong with data,Please verify data", "Return");
                AuditController.AuditLog("CYO", string.Concat("Exception at reading CYO data for ", cart.SkuCode, " due to ", ex.Message, " "));
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
        }

        #endregion

        /// <summary>
        /// Maps a raw menu type, compared in lower case, to a short marker stored on each display
        /// item. Combi, modifier and cyo each get their own marker, and any other value gets an
        /// empty string.
        /// </summary>
        public string CMYType(string strCMYType)
        {
            if (strCMYType.ToLower() == "combi")
            {
                return "###";
            }
            else if (strCMYType.ToLower() == "modifier")
            {
                return "@";
            }
            else if (strCMYType.ToLower() == "cyo")
            {
                return "$";
            }
            else
            { return ""; }
        }

    }
}
