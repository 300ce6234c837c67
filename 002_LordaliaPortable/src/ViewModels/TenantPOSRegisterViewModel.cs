/*
 * Verifies a supervisor's user name and password for one store against the tenant's login API,
 * then replaces this popup with the POS list for that store and user. The login button is disabled
 * while the request runs and enabled again on every path. A failed status, an empty result or a
 * user without an id all end in the same invalid-credentials alert.
 */
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// The supervisor's credentials for the chosen store, checked with the server before its POS
    /// list opens.
    /// </summary>
    public class TenantPOSRegisterViewModel : ViewModelBase
    {
        Popup_ViewModel pv = new Popup_ViewModel();
        string userName, password;
        bool loginEnabled;

        public string UserName { get { return userName; } set { userName = value; OnPropertyChanged("UserName"); } }
        public string Password { get { return password; } set { password = value; OnPropertyChanged("Password"); } }
        public bool LoginEnabled { get { return loginEnabled; } set { loginEnabled = value; OnPropertyChanged("LoginEnabled"); } }
        public ICommand LoginCommand { get; set; }

        /// <summary>
        /// strLocCode goes into the login query and, with strLocName, on to POSListViewModel.
        /// </summary>
        public TenantPOSRegisterViewModel(string strLocCode, string strLocName)
        {
            LoginEnabled = true;
            LoginCommand = new Command(async () =>
            {
                if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
                {
                    pv.PopupAlertMethod("Required", "Please Enter User Name and Password", "Return");
                    return;
                }
                // Disabled before the request so a second tap cannot start another login.
                LoginEnabled = false;
                try
                {
                    var tenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    // User name and password are escaped so characters such as & or = cannot break
                    // the query.
                    var resApi = Constants.ApplicationURL + "/api/Login/Get?zumo-api-version=2.0.0&Tenantid=" + tenantInfo.TenantId + "&LocCode=" + strLocCode + "&UserName=" + Uri.EscapeDataString(UserName) +
                                 "&Password=" + Uri.EscapeDataString(Password) + "&UniqueCode=&PosNo=";
                    var response = await new HttpClient().GetAsync(new Uri(resApi));
                    LoginResponseLocal loginRes = null;
                    if (response.IsSuccessStatusCode)
                    {
                        // The body is a JSON string whose text is itself JSON, so it is decoded
                        // twice; LoginRes is then a third JSON text holding the user.
                        var result = JsonConvert.DeserializeObject<LoginRoleResult>(JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync()));
                        if (result.LoginRes != null)
                        {
                            loginRes = JsonConvert.DeserializeObject<LoginResponseLocal>(result.LoginRes);
                        }
                    }
                    // A response without a UserId is treated as a failed login.
                    if (loginRes != null && loginRes.UserId != null)
                    {
                        // Pops the login popup first, so the POS list takes its place on the popup
                        // stack.
                        await PopupNavigation.Instance.PopAsync(true);
                        await PopupNavigation.Instance.PushAsync(new PosList(new POSListViewModel(strLocCode, strLocName, loginRes.UserId)));
                    }
                    else
                    {
                        pv.PopupAlertMethod("Invalid", "Invalid Credentials", "Return");
                    }
                }
                catch (Exception ex)
                {
                    // Only thrown errors reach here, such as a failed connection, and the
                    // exception's message is shown.
                    pv.PopupAlertMethod("Network Error", "Unable to verify credentials due to " + ex.Message, "Return");
                }
                LoginEnabled = true;
            });
        }
    }
}
