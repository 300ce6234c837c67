/*
 * Shows a popup bound to a ShortCutsInfoModel: the constructor logs the opening and binds the
 * model, a close handler pops the popup, and an unfocus handler copies the app's local database
 * path onto the model.
 */
using System;
using System.ComponentModel;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

using Lordalia.Portable.CustomCells;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShortCutsInfoPopup : PopupPage
    {
        private FlexiDBController manager;

        public ShortCutsInfoPopup(ShortCutsInfoModel model)
        {
            try
            {
                AuditController.AuditLog("Shortcut Info", "Opened Shortcut Info popup  ", manager);

                manager = FlexiDBController.DefaultManager;

                Model = model;

                // Loading the XAML before setting BindingContext lets its bindings resolve against
                // the model at once.
                InitializeComponent();

                BindingContext = Model;

                // Tapping outside does not close the popup; only ClosePopUp does.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception)
            {

            }
        }

        public INotifyPropertyChanged Model { get; set; }

        private void ClosePopUp(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync(true);
        }

        private void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            // A non-ShortCutsInfoModel context casts to null; the exception is caught and nothing
            // is written.
            try
            {
                (BindingContext as ShortCutsInfoModel).LocaldbPath = App.LocalDBPath;
            }
            catch (Exception)
            {
            }
        }
    }
}
