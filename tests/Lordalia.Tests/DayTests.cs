/*
 * Covers the start and end of the cashier's day. The float entered at start is stored in an SOD
 * row, and end of day is questioned or refused depending on the cart and any held bills. The EOD
 * count records the counted cash for each payment and closes the SOD. OpenSOD reads the open SOD
 * row for one store, user and POS, and returns null once the day is closed.
 */
using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Server;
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
            // The letter is refused and the 0 after it is lost as well, so typing 5x0 leaves 5 and
            // the popup stays open.
            Assert.Contains("sodFloatValue: RadEntry \"5\"", screen);
        }

        [Fact]
        public void EndOfDayAsksWithItemsInTheCartAndRefusesWhileBillsAreHeld()
        {
            using var run = SaleTests.AtSale();
            run.Do("scan 8901000000019", "tap Menu", "tap lstMenu 16");
            Assert.Equal("This will Clear Your Selection Of Items, Are you sure do you want to close and do EOD?", run.Alert);
            // Once a bill is held, the EOD question becomes a refusal.
            run.Do("tap btn3", "key F2", "type holdText table 4", "tap Hold_Bill", "tap Menu", "tap lstMenu 16");
            Assert.Equal("Please close Hold Bill transactions and try for Eod ", run.Alert);
            // Scanning an item again does not lift the refusal; the held bill on its own blocks
            // EOD.
            run.Do("tap btn2", "tap scanEntry", "scan 8901000000019", "tap lstMenu 16");
            Assert.Equal("Please close Hold Bill transactions and try for Eod ", run.Alert);
        }

        [Fact]
        public void EndOfDayCountsTheCashClosesTheSODAndAsksForItAgain()
        {
            using var run = LoginTests.LoggedIn();
            // The day's one sale: rice and milk (138), paid 500 in cash; no printer is set.
            run.Do("type sodFloatValue 500", "tap START", "tap scanEntry", "scan 8901000000019", "scan 8901000000064", "key F5",
                "tap lstPayment 0", "type txtPaymentAmount 500", "key Enter", "tap Tender", "wait 300", "tap btn2");
            run.Do("tap Menu", "tap lstMenu 16");
            // The CASH row: payment, the day's sales, the counted value and the difference.
            Assert.Contains("[0] Cash | 138 | 0 | -138", run.Do("tap btn1", "show"));
            // Entering 140 as the counted cash gives a difference of 140 - 138 = 2, where the
            // empty count gave 0 - 138 = -138.
            Assert.Contains("[0] Cash | 138 | 140 | 2", run.Do("type #0[0]/#1 140", "show"));
            Assert.StartsWith("Login", run.Do("tap SAVE", "show"));
            Assert.Null(OpenSOD());
            var rows = FlexiDBController.DefaultManager.GetEODUserSummaryAsync("GB01").Result;
            // The stored CASH sale value is the counted 140, not the 138 of sales.
            Assert.Equal(140m, rows.Single(r => r.PaymentCode == "CASH").SaleValue);
            // Opening EOD pulled the SOD table, which first pushed the SOD row to the server.
            Assert.Single(ServerHost.Rows(run.Server, "SODUserSummary"));
            // With the SOD closed, logging in again asks for a new float.
            Assert.StartsWith("SODUserPopup", run.Do("type TxtUsername ravi", "type TxtPassword cash@101", "tap btnLogin", "show"));
            // The next day start's masters download (home page) pushes the closed SOD row.
            run.Do("type sodFloatValue 500", "tap START", "tap Menu", "tap lstMenu 0", "tap btn1", "tap itemsList 0", "wait 2500");
            Assert.Contains(ServerHost.Rows(run.Server, "SODUserSummary"), r => (bool)r["EODEnd"]);
        }
    }
}
