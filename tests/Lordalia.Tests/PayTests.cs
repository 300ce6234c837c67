/*
 * Drives the payment screen through a cash sale with a network receipt and upload, tender checks
 * for card and wallet modes, credit sales against a customer's balance, and direct pay on the
 * second POS. AtPayment logs in on a chosen POS, scans two items and opens payment with F5.
 * Options opens a payment row's popup. Results are read back from the local bill tables, from the
 * printer's output file under run.Data, and from the server through ServerHost.
 */
using System.IO;
using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Server;
using Xunit;

namespace Lordalia.Tests
{
    public class PayTests
    {
        // The seed's cashier on POS posIndex's sales screen with rice (110) and milk (28) in the cart, on its payment screen.
        static AppRun AtPayment(int posIndex = 0)
        {
            var run = new AppRun();
            run.Do(RegisterTests.ToPosList);
            run.Do("tap List " + posIndex, "type TxtUsername ravi", "type TxtPassword cash@101", "tap btnLogin", "type sodFloatValue 1000", "tap START");
            // The two scans give a bill of 110 + 28 = 138, the amount every test works against.
            run.Do("tap scanEntry", "scan 8901000000019", "scan 8901000000064", "key F5");
            return run;
        }

        // The payment screen's options popup of payment mode row (its amount: the balance).
        static void Options(AppRun run, int row) => run.Do("tap lstPayment " + row, "tap btnPaymentType", "tap imgPaymentOption");

        [Fact]
        public void ACashSaleIsSavedPrintedAndUploadedAndTheCartEmptied()
        {
            using var run = LoginTests.LoggedIn();
            // Menu row 10 sets a network printer at loopback on the device's printer port, so the
            // receipt lands in network-printer.txt. btn2 dismisses the saved alert.
            run.Do("type sodFloatValue 1000", "tap START", "tap Menu", "tap lstMenu 10", "tap printerTypes 0", "tap printerColumns 1",
                "type ntkPrinter 127.0.0.1", "type ntkPrinterPort " + run.Device.PrinterPort, "tap Save", "tap btn2");
            run.Do("tap scanEntry", "scan 8901000000019", "scan 8901000000064", "key F5", "tap lstPayment 0", "type txtPaymentAmount 500", "key Enter");
            // 500 tendered against 138 leaves 362.00 change.
            Assert.Contains("lblChange: Label \"Change 362.00\"", run.Do("show"));
            var screen = run.Do("tap Tender", "wait 300", "show");
            Assert.StartsWith("FlexiSalesTab", screen);
            // After tender the sales screen returns with an empty cart.
            Assert.Contains("Total: Label \"0.00\"", screen);
            // The POS's counter stood at the seed's bill 2.
            var bill = FlexiLocalDBController.Instance.GetBillMastWithBillNo("GB01", 1, 3);
            // The nett total equals the cart's 138, and UpdateMaster is still "N" before the
            // upload below.
            Assert.Equal((138m, "N"), (bill.NettTotal, bill.UpdateMaster));
            Assert.Equal(2, FlexiLocalDBController.Instance.GetBillTranForCancelBill("1", "GB01", 3).Count);
            var pay = FlexiLocalDBController.Instance.GetBillPayCancelBillAsync("1", "GB01", 3).Single();
            // Change here is stored as "362" without decimals, unlike direct pay's "62.00".
            Assert.Equal(("CASH", 500m, "362"), (pay.PaymentCode, pay.Amount, pay.TenderedChange));
            var receipt = File.ReadAllText(Path.Combine(run.Data, "network-printer.txt"));
            Assert.Contains("Bill No : 3", receipt);
            Assert.Matches(@"Net Total +138\.00", receipt);
            // No customer was attached to this sale, so the receipt has no customer line.
            Assert.DoesNotContain("Customer :", receipt);
            // The home page's masters download uploads the bill.
            run.Do("tap Menu", "tap lstMenu 0", "tap btn1", "tap itemsList 0", "wait 2500");
            // Finds the bill among the server's BillMast rows, with values compared as strings.
            Assert.Contains(ServerHost.Rows(run.Server, "BillMast"), b => b["BillNo"].ToString() == "3" && b["PosMachineNo"].ToString() == "1");
        }

        [Fact]
        public void TenderNeedsTheWholeBillAndCardAndWalletMustBeGood()
        {
            using var run = AtPayment();
            // Tender with no amount entered is refused.
            run.Do("tap Tender");
            Assert.Equal("Entered Amount is Lessthan Tendered Amount.Please Check Once.", run.Alert);
            run.Do("tap btn2");
            Options(run, 1);
            // A card amount of 200 is more than the 138 bill, so it is refused.
            run.Do("type txtCardNo 4242", "type txtCardAmount 200", "tap paymentTypeList 0");
            Assert.Equal("Card amount cannot be greater than Bill Amount", run.Alert);
            run.Do("tap btn2", "tap Close");
            // The wallet gateway answers unpaid until the customer pays.
            Options(run, 4);
            // Verifying before the customer has paid fails.
            run.Do("tap walletList 0", "type txtCustomerWalletPhoneNo 9876500001", "tap Request", "tap btn2", "tap Verify");
            Assert.Equal("Verification Failed.Please Try Again ", run.Alert);
            // The failed check adds no transaction row.
            Assert.DoesNotContain("lstTransactions: ListView\n    [0]", run.Do("tap btn2", "tap Close", "show"));
            Options(run, 4);
            run.Do("tap walletList 0", "type txtCustomerWalletPhoneNo 9876500001", "tap Request", "tap btn2");
            // Marks the server's wallet request for that phone as paid, so the next check can
            // pass.
            Assert.True(ServerHost.MarkPaid(run.Server, "9876500001"));
            // A gateway that can't be reached fails the check, which can be tried again.
            var gateway = Constants.WalletGatewayURL;
            // Port 1 on loopback can't be reached; the URL is restored right after so that the
            // retry uses the real gateway.
            Constants.WalletGatewayURL = "http://127.0.0.1:1";
            run.Do("tap Verify");
            Constants.WalletGatewayURL = gateway;
            Assert.Equal("Verification Failed.Please Try Again ", run.Alert);
            run.Do("tap btn2");
            // The retry passes and adds a row for the whole 138.
            Assert.Contains("[0] AMAZONPAY | 138.00", run.Do("tap Verify", "show"));
        }

        [Fact]
        public void ACreditSaleNeedsTheCustomersCreditBalance()
        {
            using var run = AtPayment();
            Options(run, 2);
            // A customer whose credit balance is zero is refused.
            run.Do("type txtCreditCustMobileNo 9876500002", "tap Get_Details", "tap Pay");
            Assert.Equal("Credit Balance is Zero.Check Once.", run.Alert);
            run.Do("tap btn2", "tap Close");
            Options(run, 2);
            // 6000 is more than this customer's balance.
            run.Do("type txtCreditCustMobileNo 9876500001", "tap Get_Details", "type txtCreditCashAmount 6000", "tap Pay");
            Assert.Equal("Insufficient Balance.Check Once.", run.Alert);
            // 138 covers the bill, and the sale is tendered on credit to customer C1001.
            run.Do("tap btn2", "type txtCreditCashAmount 138", "tap Pay", "tap Tender", "wait 300");
            var bill = FlexiLocalDBController.Instance.GetBillMastWithBillNo("GB01", 1, 3);
            Assert.Equal("C1001", bill.CustomerCode);
            Assert.Equal("CREDIT", FlexiLocalDBController.Instance.GetBillPayCancelBillAsync("1", "GB01", 3).Single().PaymentCode);
            // The server's start-of-day summary for U101 on POS 1 counts the 138 as credit.
            Assert.Equal(138m, FlexiDBController.DefaultManager.SODUserSummaryDetail("GB01", "U101", "1").Result.CreditAmount);
        }

        [Fact]
        public void DirectPayTakesOnlyCashThatCoversTheBill()
        {
            // POS 2 tenders directly, with change.
            using var run = AtPayment(1);
            // POS 2 takes cash in totalEntry on the sales screen; 100 is less than 138 and is
            // refused.
            run.Do("type totalEntry 100", "tap Tender");
            Assert.Equal("Entered Amount is Lessthan Tendered Amount.Please Check Once.", run.Alert);
            run.Do("tap btn2", "type totalEntry 200");
            // 200 − 138 shows 62 change.
            Assert.Contains("txtchange: MyEntry \"62\"", run.Do("show"));
            run.Do("tap Tender", "wait 300");
            // The sale is POS 2's first bill under GB01.
            var pay = FlexiLocalDBController.Instance.GetBillPayCancelBillAsync("2", "GB01", 1).Single();
            Assert.Equal((200m, "62.00"), (pay.Amount, pay.TenderedChange));
        }
    }
}
