/*
 * Shows a popup bound to a COMBIViewModel whose sub-items are grouped by GroupCode, and lets the
 * user keep at most one chosen item per group. The constructor sets the model as binding context
 * and turns off closing on background clicks. Back presses are also swallowed, which leaves
 * ClosePopUp to close the page. Each tap changes Selected and CMYSelectFont on the display items,
 * keeps CMYSUBItemDisplaySelectedItems in step with them, and writes an audit entry.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CMY : Rg.Plugins.Popup.Pages.PopupPage
    {
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }
        public CMY(COMBIViewModel model)
        {
            try
            {
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Returning true marks the hardware back press as handled, so the popup stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        private void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog("COMBI", "Closing customer page popup ", (FlexiDBController)null);
            // The popup is popped with animation, and the returned task is not awaited.
            PopupNavigation.Instance.PopAsync(true);
        }
        private void listView_ItemTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                var varData = e.Item as CMYSUBItemDisplay;
                COMBIViewModel model = BindingContext as COMBIViewModel;
                if (varData.Selected == true)
                {
                    AuditController.AuditLog("COMBI", "Unselected an item " + varData.SubSKUCode + " ", (FlexiDBController)null);
                    // Groups are matched case-insensitively on GroupCode, here and in the selected
                    // list below.
                    var Items = model.CMYSUBItemDisplayItems.Where(A => A.GroupCode.ToLower() == varData.GroupCode.ToLower());
                    // In a group with only one item, tapping that item while it is selected leaves
                    // it selected; only the audit entry is written.
                    if(Items.Count() > 1)
                    {
                        foreach (var item in Items)
                        {
                            item.Selected = false;
                            item.CMYSelectFont = "\uF10C";
                        }
                        if (model.CMYSUBItemDisplaySelectedItems.Count > 0)
                        {
                            // The matches are copied first, so that removing entries does not
                            // change the sequence the loop is walking over.
                            var selecteditems = model.CMYSUBItemDisplaySelectedItems.Where(a => a.GroupCode.ToLower() == varData.GroupCode.ToLower()).ToObservableCollection();
                            foreach (var item in selecteditems)
                            {
                                var varNew = item;
                                if (model.CMYSUBItemDisplaySelectedItems.Where(a => a.SubSKUCode == varNew.SubSKUCode).Any())
                                {
                                    model.CMYSUBItemDisplaySelectedItems.Remove(varNew);
                                }
                            }
                        }
                        // The tapped item was already cleared by the loop above; these lines set
                        // it again directly.
                        varData.Selected = false;
                        varData.CMYSelectFont = "\uF10C";
                    }
                }
                else
                {
                    AuditController.AuditLog("COMBI", "Selected an item " + varData.SubSKUCode + " ", (FlexiDBController)null);
                    // Selecting an item first clears every item in its group. For example, if X
                    // and Y share a group and X is selected, tapping Y clears X and drops it from
                    // the selected list, then selects Y.
                    foreach (var item in model.CMYSUBItemDisplayItems.Where(A => A.GroupCode.ToLower() == varData.GroupCode.ToLower()))
                    {
                        item.Selected = false;
                        item.CMYSelectFont = "\uF10C";
                    }
                    if (model.CMYSUBItemDisplaySelectedItems.Count > 0)
                    {
                        // This is the same copy-then-remove step as in the unselect branch,
                        // applied before the new item is added.
                        var selecteditems = model.CMYSUBItemDisplaySelectedItems.Where(a => a.GroupCode.ToLower() == varData.GroupCode.ToLower()).ToObservableCollection();
                        foreach (var item in selecteditems)
                        {
                            var varNew = item;
                            if (model.CMYSUBItemDisplaySelectedItems.Where(a => a.SubSKUCode == varNew.SubSKUCode).Any())
                            {
                                model.CMYSUBItemDisplaySelectedItems.Remove(varNew);
                            }
                        }
                    }
                    varData.Selected = true;
                    varData.CMYSelectFont = "\uF05D";
                    // Since the group's earlier entries were removed above, the selected list
                    // holds at most one item for this GroupCode.
                    model.CMYSUBItemDisplaySelectedItems.Add(varData);
                }

            }
            catch (Exception ex)
            {

            }
        }
    }
}
