/*
 * Sets up shared app state and chooses the first page: the local database is initialised, then the
 * stored tenant record decides between tenant registration and login.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace Lordalia.Portable
{
    public partial class App : Application
    {
        /// <summary>
        /// Static fields are shared by the whole app; the language defaults to "en".
        /// </summary>
        public static string CurrentLanguage = "en";
        public static string CurrencyType = "";
        public static string CurrencyCode = "";
        public static string LocalDBPath = "";
        /// <summary>
        /// The signed-in user's store (location code).
        /// </summary>
        public static string StoreId => FlexiLocalDBController.UserInfo?.LocCode;
        public App()
        {
            InitializeComponent();

            // The local database must be initialised before the tenant record is read on the next
            // line.
            FlexiLocalDBController.Instance.InitLocalDB();
            TenantAPIURLInfo tenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
            // Registration is shown if there is no record, or if either LocCode or DeviceInfo is
            // blank.
            if (tenantInfo == null || string.IsNullOrWhiteSpace(tenantInfo.LocCode) || string.IsNullOrWhiteSpace(tenantInfo.DeviceInfo))
            {
                AuditController.AuditLog("Lordalia", "Redirecting to Tenant Registration Page");
                MainPage = new Pages.TenantPagexaml(new TenantRegisterViewModel());
            }
            else
            {
                AuditController.AuditLog("Lordalia", "Redirecting to Login Page");
                // The tenant's API URL is stored globally before the login page is created.
                Constants.ApplicationURL = tenantInfo.TenantAPIUrl;
                MainPage = new Pages.Login(new LoginViewModel());
            }
        }

        protected override async void OnStart()
        {
            
        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {

        }
    }
}
