using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Lordalia.Server;
using Rg.Plugins.Popup.Services;
using Xunit;

namespace Lordalia.Tests
{
    public class DayTests
    {
        static SODUserSummary OpenSOD() => FlexiDBController.DefaultManager.SODUserSummaryDetail("GB01", "U101", "1").Result;

        [Fact]
        public void StartOfDayStoresTheFloatAndOpensTheSalesScreen()
        {
            using var run = LoginTests.LoggedIn();
            Assert.StartsWith("FlexiSalesTab", run.Do("type sodFloatValue 500", "type sodNotes morning", "tap START", "show"));
            var sod = OpenSOD();
            Assert.Equal(500m, sod.FloatValue);
            Assert.Equal("morning", sod.UserSODNotes);
        }

        [Fact]
        public void TheFloatEntryRefusesLetters()
        {
            using var run = LoginTests.LoggedIn();
            var screen = run.Do("type sodFloatValue 5x0", "show");
            Assert.StartsWith("SODUserPopup", screen);
            Assert.Contains("sodFloatValue: RadEntry \"5\"", screen);
        }

        [Fact]
        public void EndOfDayCountsTheCashClosesTheSODAndAsksForItAgain()
        {
            using var run = LoginTests.LoggedIn();
            run.Do("type sodFloatValue 500", "tap START");
            // The day's sale: the SOD's bill range holds bill 1 of the downloaded bills (cash 300, change 52).
            var sod = OpenSOD();
            sod.BillNoStart = sod.BillNoEnd = 1;
            FlexiDBController.DefaultManager.SODUserSummaryInsertUpdate(sod).Wait();
            run.Do("tap Menu", "tap lstMenu 16");
            Assert.StartsWith("EODUser", run.Do("tap btn1", "show"));
            var eod = (EODViewModel)PopupNavigation.Instance.PopupStack.Last().BindingContext;
            var cash = eod.EodList.Single(r => r.PaymentCode == "CASH");
            Assert.Equal(248m, cash.Sales);
            cash.Counter = "250";
            Assert.Equal(2m, cash.Difference);
            Assert.StartsWith("Login", run.Do("tap SAVE", "show"));
            Assert.Null(OpenSOD());
            var rows = FlexiDBController.DefaultManager.GetEODUserSummaryAsync("GB01").Result;
            Assert.Equal(250m, rows.Single(r => r.PaymentCode == "CASH").SaleValue);
            // Opening EOD pulled the SOD table, which first pushed the SOD row to the server.
            Assert.Single(ServerHost.Rows(run.Server, "SODUserSummary"));
            Assert.StartsWith("SODUserPopup", run.Do("type TxtUsername ravi", "type TxtPassword cash@101", "tap btnLogin", "show"));
        }
    }
}
