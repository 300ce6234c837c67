/*
 * Shows a popup for choosing the app language. The constructor logs the opening, binds the page to
 * the given view model and keeps background taps from closing it. On appearing, the picker is
 * preset to App.CurrentLanguage. Save copies the model's alert-sound flag into bee and closes the
 * popup, while back just closes it.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSettings : Rg.Plugins.Popup.Pages.PopupPage
    {
        public INotifyPropertyChanged Model { get; set; }

        public LanguageSettings(LanguageSettingViewModel model)
        {
            try
            {
                AuditController.AuditLog("Language settings", "Language Page Opened");
                Model = model;
                InitializeComponent();
                BindingContext = this.Model;
                this.CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception)
            {

            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the popup can only be left
            // through its buttons.
            return true;
        }
        protected async override void OnAppearing()
        {
            try
            {

                base.OnAppearing();
                var list = new List<LangugeName>
            {
                new LangugeName{Name="English",Value="en" },
                new LangugeName{Name="Regional Language",Value="te" }
            };
                var currentlanguage = list.Where(a => a.Value == App.CurrentLanguage).FirstOrDefault();
                // For "te" this selects index 1; an unmatched language makes currentlanguage null,
                // so IndexOf gives -1 and nothing is selected.
                lngPicker.SelectedIndex = list.IndexOf(currentlanguage);
            }
            catch (Exception)
            {

            }
        }
       
        public bool bee = false;
        private async void btnSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                // If BindingContext is another type, the cast gives null, the next line throws,
                // the catch swallows it and PopAsync is skipped.
                var model = BindingContext as LanguageSettingViewModel;

                bee = model.AlertSoundEnableDesable;
                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {

            }
        }

        private async void btnback_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }

        private void ImageSwitch_Toggled(object sender, ToggledEventArgs e)
        {

        }
    }
}
