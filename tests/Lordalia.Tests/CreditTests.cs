/*
 * Checks the credit receipt popup for the seed's credit customer C1001. A cash payment lowers the
 * balance, is stored in the local database and adds to the user's CreditAmount in
 * SODUserSummaryDetail. An amount that is not a number, or that is above the balance, is refused,
 * and nothing is written locally or on the server.
 */
using Lordalia.Portable.DB;
using Lordalia.Server;
using Xunit;

namespace Lordalia.Tests
{
    public class CreditTests
    {
        // The credit receipt popup from the sales screen's menu, with the seed's credit customer (balance 5000) picked.
        static AppRun AtCreditCustomer()
        {
            var run = LoginTests.LoggedIn();
            // A float of 1000 followed by START opens the sales screen; item 7 of the menu is the
            // credit receipt, and searching 00001 picks C1001.
            run.Do("type sodFloatValue 1000", "tap START", "tap Menu", "tap lstMenu 7", "type AddCustmerSearchTxt 00001", "tap list 0");
            return run;
        }

        [Fact]
        public void ACashReceiptLowersTheCustomersBalanceAndIsRecorded()
        {
            using var run = AtCreditCustomer();
            Assert.Contains("AvailableBalance: RadEntry \"5000.0\"", run.Do("show"));
            Assert.Contains("list: ListView", run.Do("type Amount 100", "tap Update", "show"));
            var receipt = FlexiLocalDBController.Instance.GetCreditReceiptDatafromLocalDb("C1001").Result;
            // Paying 100 of the 5000 balance leaves 4900.
            Assert.Equal((100m, 4900m, "Cash", "GB01"), (receipt.PaidAmount, receipt.AvailableBalance, receipt.PaymentCode, receipt.LocCode));
            Assert.Equal(100m, FlexiDBController.DefaultManager.SODUserSummaryDetail("GB01", "U101", "1").Result.CreditAmount);
            // The server's balance, read again.
            Assert.Contains("AvailableBalance: RadEntry \"4900.0\"", run.Do("tap list 0", "show"));
        }

        [Fact]
        public void AnAmountMustBeANumberWithinTheBalance()
        {
            using var run = AtCreditCustomer();
            // Text that is not a number is alerted as soon as it is typed, before Update is
            // tapped.
            Assert.Contains("ALERT Alert | Entered Invalid Data( abc ).Check Once", run.Do("type Amount abc"));
            run.Do("type Amount 5000.5", "tap Update");
            // 5000.5 is 0.5 above the 5000.0 balance, so the receipt is refused.
            Assert.Equal("The amount is higher than the available balance of 5000.0", run.Alert);
            Assert.Null(FlexiLocalDBController.Instance.GetCreditReceiptDatafromLocalDb("C1001").Result);
            Assert.Empty(ServerHost.Rows(run.Server, "CreditReceipt"));
        }
    }
}
