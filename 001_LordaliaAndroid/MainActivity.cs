using System.Linq;
using Android.OS;
using Android.Views;
using Lordalia.Android.Dependencies;
using Lordalia.Platform.Droid;
using Lordalia.Portable;
using Lordalia.Portable.Interface;
using Lordalia.Portable.Pages;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Lordalia.Android
{
    /// <summary>
    /// The activity Android starts. Hardware keys reach the page on top by name ("F5", "Escape",
    /// "Enter", "L"); the back button reaches the top popup first.
    /// </summary>
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Effects.Activity = this;
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // The services are registered before LoadApplication, so App can resolve them as soon
            // as it starts.
            DependencyService.Register<ISqLiteConnection, SQLite_Android>();
            DependencyService.Register<IAndroidMethods, AndroidMethods>();
            DependencyService.Register<IBluetooth, BluetoothDroid>();
            DependencyService.Register<IPrinter, PrinterDroid>();
            DependencyService.Register<IServiceImei, ServiceImeiDroid>();
            DependencyService.Register<ToastMessage, ToastMessageDroid>();
            DependencyService.Register<IMicrophoneService, MicrophoneServiceDroid>();

            LoadApplication(new App());
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // Only key-down is passed on, so one press reaches the page once and not again on
            // key-up.
            if (e.Action == KeyEventActions.Down)
            {
                // The pages name the arrow and Ctrl keys as a desktop keyboard does.
                var key = e.KeyCode == Keycode.DpadUp ? "Up" : e.KeyCode == Keycode.CtrlLeft || e.KeyCode == Keycode.CtrlRight ? "Control" : e.KeyCode.ToString();
                var mainPage = Xamarin.Forms.Application.Current.MainPage;
                // The top modal page gets the key when there is one, otherwise the main page does.
                // Pages of any other type get nothing.
                var page = mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage;
                if (page is TenantPagexaml tenantPage)
                    tenantPage.SendKeyPressed(this, new TenantPagexaml.KeyEventArgs { Key = key });
                else if (page is Login loginPage)
                    loginPage.SendKeyPressed(this, new KeyEventArgs { Key = key });
                else if (page is FlexiSalesTab salesPage)
                    salesPage.SendKeyPressed(this, new KeyEventArgs { Key = key });
                else if (page is FlexiSalesPaymentPage paymentPage)
                    paymentPage.SendKeyPressed(this, new KeyEventArgs { Key = key });
            }
            // Android still gets every key event, whether or not a page was sent it.
            return base.DispatchKeyEvent(e);
        }

        public override void OnBackPressed()
        {
            // A popup that does not handle the back button closes.
            var popups = PopupNavigation.Instance.PopupStack;
            // With no popup open, back reaches the activity as usual.
            if (popups.Count == 0)
                base.OnBackPressed();
            else if (!popups.Last().SendBackButtonPressed())
                PopupNavigation.Instance.PopAsync();
        }
    }
}
