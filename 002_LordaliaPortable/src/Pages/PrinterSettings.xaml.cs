/*
 * Shows a popup bound to the given settings view model. When the stored tenant API info has
 * printer type "b", the popup preselects that record's BultoothAddress in the btPrinter control.
 * Both handlers close every open popup.
 */
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.Models;
using Lordalia.Portable.Interface;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;


namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrinterSettings : PopupPage
    {
        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }

        public PrinterSettings(SettingViewModel model)
        {
            try
            {
                this.Model = model;
                InitializeComponent();
                // The binding context is set after InitializeComponent, so the XAML-created
                // controls bind to the model.
                this.BindingContext = Model;

                var apiURL = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                // ToLower lets both "b" and "B" match. Any earlier exception inside this try skips
                // the rest, including the background-click setting below.
                if (apiURL.PrinterType.ToLower() == "b")
                {
                    btPrinter.SelectedItem = apiURL.BultoothAddress;
                }

                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception)
            {
            }
        }


        void ClosePopUp(object sender, EventArgs e)
        {
            // PopAllAsync(true) removes every popup on the stack with animation, not only this
            // one.
            PopupNavigation.Instance.PopAllAsync(true);
        }

        void SaveItemPopUp(object sender, EventArgs e)
        {
            var vm = BindingContext;
            PopupNavigation.Instance.PopAllAsync(true);
        }
    }
}
