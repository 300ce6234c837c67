/*
 * A popup page that lets the user switch sub-items of a ModifierViewModel on and off. The
 * constructor stores the view model, builds the XAML view and binds to it. Each tap on a list row
 * flips that item's selected flag, its icon glyph and whether its price and quantity can be
 * edited. The tap also keeps the view model's selected-items collection in step, matching entries
 * by SubSKUCode with case ignored. The popup closes through ClosePopUp, since back presses and
 * background taps are both held off.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Telerik.XamarinForms.DataControls.ListView;
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using System.Linq;


namespace Lordalia.Portable.Pages
{



    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Modifier : PopupPage
    {
        public Modifier(ModifierViewModel model)
        {
            try
            {
                Model = model;
                InitializeComponent();
                // listView_ItemTapped casts this binding context back to ModifierViewModel to
                // reach the selected-items list.
                BindingContext = Model;
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception ex)
            {

            }
        }
        public INotifyPropertyChanged Model { get; set; }

        protected override bool OnBackButtonPressed()
        {

            // Returning true marks the back press as handled, so the hardware back button leaves
            // the popup open.
            return true;
        }
        private void ClosePopUp(object sender, EventArgs e)
        {

            AuditController.AuditLog("Modifier", "Closing customer page popup  ");
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTapEventArgs e)
        {
            try
            {
                var viewModel = BindingContext as ModifierViewModel;
                var item = e.Item as CMYSUBItemDisplay;
                // Deselecting locks both price and quantity editing.
                if (item.Selected == true)
                {
                    AuditController.AuditLog("Modifier", "Unselected an item " + item.SubSKUCode + " with device " + FlexiLocalDBController.UserInfo.DeviceInfo);

                    item.Selected = false;
                    item.CMYSelectFont = "\uF096";
                    item.PriceEnableDisable = false;
                    item.QtyEnableDisable = false;
                    if (viewModel.CMYSUBItemDisplaySelectedItems.Count > 0)
                    {
                        // Single needs exactly one entry whose code matches with case ignored;
                        // zero or several matches throw, and the rest of the handler is skipped.
                        viewModel.CMYSUBItemDisplaySelectedItems.Remove((from a in viewModel.CMYSUBItemDisplaySelectedItems where a.SubSKUCode.ToLower() == item.SubSKUCode.ToLower() select a).Single());

                    }
                }
                else
                {
                  
                    item.Selected = true;
                    item.CMYSelectFont = "\uF046";
                    // Price becomes editable only for open-rate items, while quantity is always
                    // editable once selected.
                    item.PriceEnableDisable = item.OpenRate;
                    item.QtyEnableDisable = true;
                    if (viewModel.CMYSUBItemDisplaySelectedItems.Count > 0)
                    {
                        // The item is added only when no entry has the same code with case
                        // ignored, so selecting it again adds no duplicate.
                        if (!(from a in viewModel.CMYSUBItemDisplaySelectedItems where a.SubSKUCode.ToLower() == item.SubSKUCode.ToLower() select a).Any())
                            viewModel.CMYSUBItemDisplaySelectedItems.Add(item);
                    }
                    else
                    {
                        viewModel.CMYSUBItemDisplaySelectedItems.Add(item);
                    }
                    AuditController.AuditLog("Modifier", "Selected an item " + item.SubSKUCode + " ");


                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
