/*
 * Walks through device registration: the tenant ID, the store pick, the supervisor login and the
 * POS assignment. It checks the screens, the server's POS row and the tenant information stored
 * locally. ToPosList replays the steps up to the POS list for tests that start from there. The
 * failing paths show that each refusal keeps the registration screens up.
 */
using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Lordalia.Server;
using Microsoft.Extensions.DependencyInjection;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace Lordalia.Tests
{
    public class RegisterTests
    {
        // From the first start: the seed's retail tenant, its store, the supervisor, and POS 1.
        public static readonly string[] ToPosList =
        {
            "type TenantEntry T1001", "tap btnRegister", "tap List 0", "type txtUser meena", "type txtPassword super@102", "tap Confirm"
        };

        [Fact]
        public void RegisterTheDeviceAndAssignAPos()
        {
            using var run = new AppRun();
            Assert.Contains("Green Basket MG Road", run.Do("type TenantEntry T1001", "tap btnRegister", "show"));
            Assert.Matches(@"\[0\].*Counter 1\n.*\[1\].*Counter 2", run.Do("tap List 0", "type txtUser meena", "type txtPassword super@102", "tap Confirm", "show"));
            var screen = run.Do("tap List 0", "show");
            Assert.Contains("ALERT Confirmation | The selected POS will be assigned to this device", screen);
            Assert.Contains("btnLogin", screen);
            // Assigning the POS writes a device ID into the server's POS counter row.
            Assert.NotEqual("", ServerHost.Rows(run.Server, "TransactionPOSCounter").Single(p => p["Id"].ToString() == "TPC-GB01-1")["DeviceUniqueId"].ToString());
            run.Restart();
            // After a restart the app opens at login, which shows the registration was kept.
            Assert.StartsWith("Login", run.Do("show"));
        }

        [Fact]
        public void UnknownTenantIsRefusedAndNothingIsStored()
        {
            using var run = new AppRun();
            var page = (TenantRegisterViewModel)Application.Current.MainPage.BindingContext;
            run.Do("tap btnRegister");
            // Tapping register with an empty entry only prompts for the ID.
            Assert.Equal("Please Enter Tenant ID", page.ProcessText);
            Assert.StartsWith("TenantPagexaml", run.Do("type TenantEntry T9999", "tap btnRegister", "show"));
            Assert.Equal("Invalid Tenant ID", page.ProcessText);
            // No tenant information is stored locally after the refusal.
            Assert.Null(FlexiLocalDBController.Instance.GetTenantAPIURLInfo());
        }

        [Fact]
        public void WrongSupervisorPasswordIsRefused()
        {
            using var run = new AppRun();
            run.Do("type TenantEntry T1001", "tap btnRegister", "tap List 0", "type txtUser meena", "type txtPassword super@101", "tap Confirm");
            Assert.Equal("Invalid Credentials", run.Alert);
            Assert.Contains("TenantPOSRegisterAccessPopup", run.Do("tap btn2", "show"));
        }

        [Fact]
        public void PosHeldByAnotherDeviceIsRefused()
        {
            using var run = new AppRun();
            var data = run.Server.Services.GetRequiredService<ServerData>();
            // Locking the shared ServerData object keeps this change from interleaving with any
            // other code that locks the same object.
            lock (data)
                ServerData.Set(data.Pos("GB01", "1"), "DeviceUniqueId", "another-device");
            run.Do(ToPosList);
            run.Do("tap List 0");
            Assert.Equal("Unable to assign POS to this Device ID,Please contact support", run.Alert);
            // Besides the alert, a popup names the cause in its text.
            Assert.Contains(PopupNavigation.Instance.PopupStack, p => (p.BindingContext as Popup_ViewModel)?.ContentText == "POS ALREADY ASSIGNED TO ANOTHER DEVICE");
            // Tenant information stays stored, but its store code is empty.
            Assert.True(string.IsNullOrEmpty(FlexiLocalDBController.Instance.GetTenantAPIURLInfo().LocCode));
        }
    }
}
