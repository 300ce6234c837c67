/*
 * Checks logging in on a registered device: the masters download, the start-of-day popup, logging
 * out with the L key, the home page's module list, and refusal of blank or wrong credentials.
 * LoggedIn is the shared starting point that PayTests and SettingsTests also build on. It reaches
 * the POS list through RegisterTests.ToPosList.
 */
using Lordalia.Portable.DB;
using Xunit;

namespace Lordalia.Tests
{
    public class LoginTests
    {
        // A registered device (POS 1 of the seed's retail store) with the seed's cashier logged in.
        internal static AppRun LoggedIn()
        {
            var run = new AppRun();
            run.Do(RegisterTests.ToPosList);
            // Picks the first POS and logs its cashier in.
            run.Do("tap List 0", "type TxtUsername ravi", "type TxtPassword cash@101", "tap btnLogin");
            return run;
        }

        [Fact]
        public void LogInDownloadsTheMastersAndOpensTheStartOfDay()
        {
            using var run = LoggedIn();
            // After login the start-of-day float popup is the top screen.
            Assert.StartsWith("SODUserPopup", run.Do("show"));
            // The login's download stored ten SKUs locally; .Result blocks until the async read
            // ends.
            Assert.Equal(10, FlexiLocalDBController.Instance.GetSKUDetailsLocalAsync().Result.Count);
            Assert.Equal("U101", FlexiLocalDBController.UserInfo.UserId);
        }

        [Fact]
        public void LogOutReturnsToLogin()
        {
            using var run = LoggedIn();
            Assert.StartsWith("FlexiSalesTab", run.Do("type sodFloatValue 1000", "tap START", "show"));
            // L in the focused scan field is typed, not the shortcut; Escape leaves the field first.
            Assert.Contains("scanEntry: Entry \"l\" (focused)", run.Do("key L", "show"));
            // Once Escape has left the field, L opens the exit confirmation. The text is looked
            // for in either the screen dump or the alert.
            Assert.Contains("This Will Exit Your App", run.Do("key Escape", "key L") + run.Alert);
            // Confirming the exit with btn1 leads to the login page.
            Assert.StartsWith("Login", run.Do("tap btn1", "show"));
        }

        [Fact]
        public void HomePageListsTheModulesAndGoesBackToLogin()
        {
            using var run = LoggedIn();
            // Menu row 0, confirmed with btn1, leaves the sales screen for the home page.
            run.Do("type sodFloatValue 1000", "tap START", "tap Menu", "tap lstMenu 0", "tap btn1");
            var home = run.Do("show");
            Assert.StartsWith("InitialPage", home);
            Assert.Matches(@"Masters \|.*\| Total SKUs : 10", home);
            Assert.Matches(@"Promo \|.*\| Total Promos : 1", home);
            // Tapping the masters row downloads again; the wait lets it finish before the count is
            // read.
            Assert.Contains("Total SKUs : 10", run.Do("tap itemsList 0", "wait 2500", "show"));
            Assert.StartsWith("Login", run.Do("back", "tap btn1", "show"));
        }

        [Fact]
        public void BlankOrWrongPasswordIsRefused()
        {
            using var run = new AppRun();
            run.Do(RegisterTests.ToPosList);
            run.Do("tap List 0", "tap btnLogin");
            Assert.Equal("Please Enter User Name and Password", run.Alert);
            // btn2 dismisses the first alert; a password other than the cashier's is then refused.
            run.Do("tap btn2", "type TxtUsername ravi", "type TxtPassword cash@102", "tap btnLogin");
            Assert.Equal("Invalid Credentials", run.Alert);
            Assert.StartsWith("Login", run.Do("tap btn2", "show"));
        }
    }
}
