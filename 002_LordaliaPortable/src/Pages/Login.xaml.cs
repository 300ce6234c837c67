/*
 * The login page binds its controls to the LoginViewModel passed to the constructor, shows the app
 * version and moves focus to the username entry once the page appears. Finishing the username
 * entry runs the view model's login command. The back button asks for confirmation in a popup and
 * closes the app on Android. A single Popup_ViewModel builds every popup the page shows.
 */
using Lordalia.Portable.Interface;
using Lordalia.Portable.ViewModels;
using System;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System.ComponentModel;
using Xamarin.Essentials;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class Login : ContentPage
    {
        /// <summary>
        /// Holds the view model given to the constructor; the same object becomes BindingContext,
        /// so XAML bindings resolve against it.
        /// </summary>
        public INotifyPropertyChanged Model { get; set; }
        public Login(LoginViewModel model)
        {
            try
            {
                this.Model = model;
                // Must run before lblVersion is used, because it creates the named XAML elements.
                InitializeComponent();
                this.BindingContext = this.Model;
                lblVersion.Text = "(Version " + AppInfo.VersionString + ")";
            }
            catch (Exception ex)
            {
            }
        }
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<EventArgs> eventFire;
        /// <summary>
        /// Forwards a key event to KeyPressed subscribers; when none are attached, nothing happens.
        /// </summary>
        public void SendKeyPressed(object sender, KeyEventArgs e)
        {
            KeyPressed?.Invoke(sender, e);

        }

        async void CustomPage_KeyPressed(object sender, KeyEventArgs e)
        {
            
        }
        void OnSizeChanged(object sender, EventArgs e)
        {
           

           
        }
        protected override async void OnDisappearing()
        {
            try
            {
                await Task.Run(() => Task.Delay(1));
                base.OnDisappearing();
            }
            catch (Exception ex)
            {
            }
        }

        Popup_ViewModel pv = new Popup_ViewModel();
        protected override async void OnAppearing()
        {
            try
            {
                // Focus is set on the main thread after a short delay so it lands once the page is
                // on screen; base.OnAppearing runs inside this deferred block, after the focus
                // call.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Run(() => Task.Delay(1));
                    await Task.Delay(100);
                    TxtUsername.Focus();
                    base.OnAppearing();
                });
            }
            catch (Exception ex)
            {
                pv.PopupAlertMethod("alert", "Exception at appearing", "Return");
            }

        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {

                    // Show yields true when the user picks YES, and only then, and only on
                    // Android, is the app closed through the platform service.
                    Popup_View popup = new Popup_View(pv.ClearMethod("Alert!", "This Will Exit Your App", "YES", "NO"));
                    if (await popup.Show())
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IAndroidMethods>().CloseApp();
                        }
                    }

                });
                // Returns true at once, before the user answers, so the default back navigation is
                // suppressed and the popup alone decides.
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        private async void TxtUsername_Completed(object sender, EventArgs e)
        {
            try
            {
                await Task.Run(() => Task.Delay(1));
                // Both entries lose focus, which hides the keyboard, before the login command runs
                // with no parameter.
                TxtUsername.Unfocus();
                TxtPassword.Unfocus();
                (this.BindingContext as LoginViewModel).LoginCommand.Execute(null);
            }
            catch (Exception ex)
            {
            }
        }

        private void TxtUsername_Focused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Composes a test e-mail to a fixed recipient; any failure is reported in an alert popup.
        /// </summary>
        private async void btnEmail_Clicked(object sender, EventArgs e)
        {
            try
            {
                var dbPath = App.LocalDBPath;
                var subject = "Test Email";
                var body = "Hi Test Email";
                var to = new [] { "tester@mail.example" };
                // Opens the platform mail composer; any exception it throws is reported in the
                // alert below.
                await Email.ComposeAsync(subject, body, to);
            }
            catch (Exception ex)
            {
                pv.PopupAlertMethod("alert", "Unable to compose email", "Return");
            }

        }
    }
}
