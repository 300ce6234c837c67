/*
 * Popup page where the user picks sub-items for a menu item, bound to a CYOViewModel whose
 * selected-items collection it edits. Tapping a list row toggles that row's selection. Selecting
 * first goes through CheckMinAndMax, which compares how many items are already chosen in the row's
 * group with the Min and Max stored for that group in the local level table. Each selection change
 * is written to the audit log, and background taps do not close the page.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lordalia.Portable.Pages
{
    [XamlCompilation (XamlCompilationOptions.Compile )]
    public partial class CYO : Rg.Plugins.Popup.Pages.PopupPage
    {

        public System.ComponentModel.INotifyPropertyChanged Model
        {
            get; set;
        }
        /// <summary>
        /// Alert helper used for the Shortage, Exceeded and error popups below.
        /// </summary>
        Lordalia.Portable.ViewModels.Popup_ViewModel pv = new Lordalia.Portable.ViewModels.Popup_ViewModel();                 //instance for Alert class

        public CYO(Lordalia.Portable.ViewModels.CYOViewModel model)
        {
            try
            {
                // Model is assigned before InitializeComponent and then used as the binding
                // context; any exception during setup is caught and ignored.
                Model = model;
                InitializeComponent();

                BindingContext = Model;
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {
                
            }

        }


        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the popup can only be dismissed
            // through ClosePopUp.
            return true;
        }
        private void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog("CYO", "Closing CYO page popup  ");
            PopupNavigation.Instance.PopAsync();
        }
        /// <summary>
        /// Returns whether the tapped item may be selected; a false result makes the tap handler
        /// leave the item unselected.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CheckMinAndMax(CYOViewModel cyo,CMYSUBItemDisplay obj)
        {
            bool returnTrue = true;
            try
            {              
                    // With nothing selected yet, the group limits are not consulted and the tap is
                    // allowed.
                    if( cyo.CMYSUBItemDisplaySelectedItems.Count > 0) {

                    IEnumerable<MenuRawCyoLevelsLocal> min_maxValue = FlexiLocalDBController.CMYMenuRawCyoLevels.ToObservableCollection().Where(a => a.CyoMainGroup.ToLower() == obj.GroupName.ToLower() && a.CyoGroupCode.ToLower() == obj.GroupCode.ToLower());
                    // Limits come from the first level row whose main group and group code match
                    // the tapped item, ignoring case; any exception here ends in the catch, which
                    // returns true so the tap proceeds.
                    var minValue = min_maxValue.FirstOrDefault().Min;
                    var maxValue = min_maxValue.FirstOrDefault().Max;

                    IEnumerable<CMYSUBItemDisplay> avilableList = cyo.CMYSUBItemDisplaySelectedItems.Where(a => a.GroupName.ToLower() == obj.GroupName.ToLower() && a.GroupCode.ToLower() == obj.GroupCode.ToLower());

                        // Items chosen in other groups do not count, and an empty group passes
                        // without an alert.
                        if (avilableList != null && avilableList.Count() > 0)
                        {
                            // The count includes the item being added: with Min 3 and one chosen,
                            // 1 + 1 < 3 shows the Shortage alert, yet true is returned and the
                            // selection still goes ahead.
                            if (avilableList.Count() + 1 < minValue)
                            {

                                pv.PopupAlertMethod("Shortage", "Please select Items Between "+minValue+ " and " + maxValue + " for "+obj.GroupName,"Return");
                                returnTrue = true;
                                return returnTrue;
                            }
                            else if (returnTrue && avilableList.Count() >= maxValue)
                            {
                                pv.PopupAlertMethod("Exceeded", "Please select Items Between " + minValue + " and " + maxValue+ " "+obj.GroupName, "Return");
                                returnTrue = false;
                                return returnTrue;
                            }
                        }

                     }
                return returnTrue;
            }
            catch (Exception ex)
            {
                return returnTrue;
            }
        }
        private async void listView_ItemTapped(object sender, ItemTapEventArgs e)
        {
            try
            {
                CYOViewModel vm = BindingContext as CYOViewModel;
                CMYSUBItemDisplay varData = e.Item as CMYSUBItemDisplay;

                // Tapping a selected row deselects it, swaps the glyph back, disables price and
                // quantity, and removes the entry whose SubSKUCode matches, ignoring case.
                if (varData.Selected)
                {
                    AuditController.AuditLog("CYO", "Unselected an item " + varData.SubSKUCode + " with device "+ FlexiLocalDBController.UserInfo.DeviceInfo);
                    varData.Selected = false;
                    varData.CMYSelectFont = "\uF096";
                    varData.PriceEnableDisable = false;
                    varData.QtyEnableDisable = false;
                    if (vm.CMYSUBItemDisplaySelectedItems.Count > 0 &&
                        vm.CMYSUBItemDisplaySelectedItems.Where(a => a.SubSKUCode.ToLower() == varData.SubSKUCode.ToLower()).Any())
                    {
                        CMYSUBItemDisplay   removedValue = vm.CMYSUBItemDisplaySelectedItems.Where(a => a.SubSKUCode.ToLower() == varData.SubSKUCode.ToLower()).FirstOrDefault();
                        vm.CMYSUBItemDisplaySelectedItems.Remove(removedValue);
                    }

            }
                else
                {
                    if (await CheckMinAndMax(vm, varData))
                    {
                        varData.Selected = true;
                        varData.CMYSelectFont = "\uF046";
                        // Price becomes editable only for open-rate items, while quantity is
                        // always enabled once selected.
                        varData.PriceEnableDisable = varData.OpenRate;
                        varData.QtyEnableDisable = true;                        
                        if (vm.CMYSUBItemDisplaySelectedItems.Count > 0)
                        {
                            // The SubSKUCode check keeps duplicates out of the selected
                            // collection.
                            if (!vm.CMYSUBItemDisplaySelectedItems.Where(a => a.SubSKUCode.ToLower() == varData.SubSKUCode.ToLower()).Any())
                            {
                                vm.CMYSUBItemDisplaySelectedItems.Add(varData);
                            }
                        }
                        else {                            
                                vm.CMYSUBItemDisplaySelectedItems.Add(varData);
                        }                       

                        AuditController.AuditLog("CYO", "Selected an item " + varData.SubSKUCode +" ");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a tapped item that is not a CMYSUBItemDisplay, is shown in
                // an alert and does not escape the async void handler.
                pv.PopupAlertMethod("Oops", "Error occured due to " + ex.Message, "Return");
            }
        }          
    }
}
