/*
 * Lets a second user approve one action: the entered credentials are checked against the current
 * location's users, and that user must hold access to the named module in the cached access list.
 * On success it logs the approval, tells the sales screen through MessagingCenter to clear the
 * module's check flag, and closes the popup; otherwise it shows an alert.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Supervisor override: another user with access to the module logs in, and the sales screen's
    /// "Check..." flag for that module is cleared so the action goes through once.
    /// </summary>
    public class UserAccessPopupModel : ViewModelBase
    {
        Popup_ViewModel pv = new Popup_ViewModel();
        string userName, password;
        bool loginEnabled;

        public string UserName { get { return userName; } set { userName = value; OnPropertyChanged("UserName"); } }
        public string Password { get { return password; } set { password = value; OnPropertyChanged("Password"); } }
        public bool LoginEnabled { get { return loginEnabled; } set { loginEnabled = value; OnPropertyChanged("LoginEnabled"); } }
        public ICommand LoginCommand { get; set; }

        /// <summary>
        /// strModuleName is both the access entry sought and the base of the flag name sent.
        /// </summary>
        public UserAccessPopupModel(string strModuleName)
        {
            LoginEnabled = true;
            LoginCommand = new Command(async () =>
            {
                if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
                {
                    pv.PopupAlertMethod("Required", "Please Enter User Name and Password", "Return");
                    return;
                }
                LoginEnabled = false;
                try
                {
                    var user = (await FlexiDBController.DefaultManager.UsersLogin(FlexiLocalDBController.UserInfo.LocCode, UserName, Password)).FirstOrDefault();
                    // Only the first matching user is checked; the module name is compared without
                    // regard to case, and the entry must have IsAccess set.
                    if (user != null && FlexiLocalDBController.UserAccessList.Any(a => a.UserId == user.UserId && a.SubModuleName.ToLower() == strModuleName.ToLower() && a.IsAccess))
                    {
                        AuditController.AuditLog("UserAccess", strModuleName + " allowed by " + user.UserName);
                        // The sales screen's flag for "Clear Cart" is CheckBillClearCart.
                        MessagingCenter.Send<string, bool>("LORDALIA", strModuleName == "Clear Cart" ? "CheckBillClearCart" : "Check" + strModuleName.Replace(" ", ""), false);
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                    else
                    {
                        pv.PopupAlertMethod("No Access", "Invalid Credentials or no permission for " + strModuleName, "Return");
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only written to the audit log; no alert is shown and the popup
                    // stays open.
                    AuditController.AuditLog("UserAccess", "Exception at user access with error " + ex.Message);
                }
                LoginEnabled = true;
            });
        }
    }
}
