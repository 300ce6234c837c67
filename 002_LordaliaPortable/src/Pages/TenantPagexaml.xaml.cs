/*
 * Runs the tenant-entry page, bound to a TenantRegisterViewModel, which shows the app version and
 * focuses the tenant entry shortly after appearing. Key presses arrive from outside through
 * SendKeyPressed, which raises KeyPressed; the constructor subscribes the page's own handler to
 * it. Escape closes any open popups, or else drops focus from the entry. Enter, and completing the
 * entry, run the view model's TenantRegisterCommand, though Enter does so only while no popup is
 * open.
 */
using Lordalia.Portable.Behaviours;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Lordalia.Portable.ViewModels;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using System.Linq;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TenantPagexaml : ContentPage
    {
        #region Properties

        public System.ComponentModel.INotifyPropertyChanged Model { get; set; }

        #endregion Properties

        #region Constructors

        public TenantPagexaml(TenantRegisterViewModel model)
        {
            try
            {
                Model = model;
              

                InitializeComponent();

                // The binding context is set after InitializeComponent, so the XAML-built controls
                // bind to the model.
                BindingContext = Model;                 

                this.KeyPressed += CustomPage_KeyPressed;

                // AppInfo.VersionString supplies the app's version text, which is wrapped as
                // "(Version ...)".
                lblVersion.Text = "(Version " + AppInfo.VersionString + ")";
            }
            catch(Exception ex)
            {
            }
        }

        #endregion Constructors

        protected override async void OnAppearing()
        {
            try
            {
                // Focus is queued on the main thread and delayed 100 ms rather than called
                // directly from OnAppearing.
                Device.BeginInvokeOnMainThread(async() => {
                   await Task.Delay(100);
                   TenantEntry.Focus();
                });
            }
            catch (Exception ex)
            {
            }
        }

        #region Fire Events from Master To Sub Class

        public event EventHandler<KeyEventArgs> KeyPressed;

        public event EventHandler<EventArgs> eventFire;

        public void SendKeyPressed(object sender, KeyEventArgs e)
        {
            // The null-conditional call means nothing happens if no handler is subscribed.
            this.KeyPressed?.Invoke(sender, e);
        }

        async void CustomPage_KeyPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == "Escape")
            {
                try
                {
                    var stack = PopupNavigation.Instance.PopupStack;

                    // With any popup open, Escape closes all of them and leaves the entry's focus
                    // unchanged.
                    if (stack.Count > 0)
                    {
                        PopupNavigation.PopAllAsync();
                    }
                    else
                    {
                        if (stack.Count() == 0)
                        {                          

                            // Focus is called first, and Unfocus runs only if Focus reports
                            // success.
                            if(TenantEntry.Focus())
                                TenantEntry.Unfocus();

                        }
                    }
                }
                catch (Exception ex)
                {
                }                
            }

            if (e.Key == "Enter")
            {
                var stack = PopupNavigation.Instance.PopupStack;
                // With a popup open, Enter is ignored here.
                if(stack.Count() == 0)
                {
                    try
                    {
                        // If the binding context is not a TenantRegisterViewModel, the cast yields
                        // null and the Execute call throws into the empty catch.
                        var viewModel = this.BindingContext as TenantRegisterViewModel;
                        viewModel.TenantRegisterCommand.Execute(null);
                    }
                    catch (Exception ex)
                    {
                    }
                }                   
            }
        }
        #endregion Fire Events from Master To Sub Class

        #region Event Handlers

        private void TenantEntry_Completed(object sender, EventArgs e)
        {                        
            (this.BindingContext as TenantRegisterViewModel).TenantRegisterCommand.Execute(null);
        }

        #endregion Event Handlers

        #region Event Args

        public class KeyEventArgs : EventArgs
        {
            public string Key { get; set; }
        }

        #endregion
    }
}
