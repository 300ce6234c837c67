/*
 * Drives the app end to end with scripted taps, keys and scans to check that a cancelled bill and
 * refunds are saved with negated amounts, counted in the SOD row, printed, uploaded and dropped
 * from their lists. Refunds are also checked for the billed-quantity cap, partial quantities and
 * promotion savings. Each test opens its own run and disposes of it at the end. Bill numbers in
 * the asserts follow from the POS counter's next free number.
 */
using System.IO;
using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Server;
using Xunit;

namespace Lordalia.Tests
{
    public class CancelRefundTests
    {
        // The cashier lacks the module's access: the supervisor allows it once.
        static readonly string[] Supervisor = { "tap btn1", "type TxtUsername meena", "type TxtPassword super@102", "tap Login" };

        // The seed's cashier at the sales screen with the seed's bill 2 of POS 1 (green tea 145, two notebooks 110,
        // by card, customer C1001) in refund mode.
        static AppRun RefundingBill2()
        {
            var run = SaleTests.AtSale();
            // Menu entry 5 is Bill Refund; the cashier's first tap is refused with the permission
            // alert.
            run.Do("tap Menu", "tap lstMenu 5");
            Assert.Equal("You donot have a permission to Refund the Bill", run.Alert);
            run.Do(Supervisor);
            run.Do("tap lstMenu 5", "wait 300", "tap list 0");
            return run;
        }

        [Fact]
        public void ACancelledBillIsSavedNegatedPrintedUploadedAndLeavesTheList()
        {
            using var run = LoginTests.LoggedIn();
            // Menu entry 10 is Printer Settings, and the printer is set to the test device's
            // network port so that printed bills can be read back from network-printer.txt.
            run.Do("type sodFloatValue 1000", "tap START", "tap Menu", "tap lstMenu 10", "tap printerTypes 0", "tap printerColumns 1",
                "type ntkPrinter 127.0.0.1", "type ntkPrinterPort " + run.Device.PrinterPort, "tap Save", "tap btn2");
            // The two scans make bill 3, worth 138 with lines of 110 and 28, paid with the first
            // tender.
            run.Do("tap scanEntry", "scan 8901000000019", "scan 8901000000064", "key F5", "tap lstPayment 0", "type txtPaymentAmount 500", "key Enter", "tap Tender", "wait 300");
            // F7 lists bills for cancel; entry 0 loads bill 3, and Pay is hidden while it is
            // shown.
            var screen = run.Do("key F7", "wait 300", "tap list 0", "show");
            Assert.Contains("Total: Label \"138.00\"", screen);
            Assert.Contains("btnCancel: Button \"Cancel Bill\"", screen);
            Assert.DoesNotContain("btnPay", screen);
            // F9 runs the cancel, and Pay coming back shows the screen is a sale again.
            Assert.Contains("btnPay: Button \"Pay\"", run.Do("key F9", "wait 300", "show"));
            // The sale was bill 3; its cancel bill is the counter's next, 4.
            var bill = FlexiLocalDBController.Instance.GetBillMastWithBillNo("GB01", 1, 4);
            Assert.Equal(("Bill Cancel", 3, -138m, "N"), (bill.BillMode, bill.RefundAgainstReceipt, bill.NettTotal, bill.UpdateMaster));
            Assert.Equal(new[] { -110m, -28m }, FlexiLocalDBController.Instance.GetBillTranForCancelBill("1", "GB01", 4).Select(a => a.Price.Value));
            Assert.Equal(-138m, FlexiLocalDBController.Instance.GetBillPayCancelBillAsync("1", "GB01", 4).Single().Amount);
            var sod = FlexiDBController.DefaultManager.SODUserSummaryDetail("GB01", "U101", "1").Result;
            // The SOD cancel total is positive because CancelBill adds the original NettTotal of
            // 138 before saving; the range now ends at bill 4.
            Assert.Equal((4, 138m, 1m), (sod.BillNoEnd, sod.CancelValue, sod.CancelTranCount));
            Assert.Contains("Bill No : 4", File.ReadAllText(Path.Combine(run.Data, "network-printer.txt")));
            screen = run.Do("key F7", "wait 300", "show");
            // Bill 2, worth 255, is still listed, but bill 3 is gone once it has been cancelled.
            Assert.Contains("[0] 2 | 255", screen);
            Assert.DoesNotContain("3 | 138", screen);
            // After the screen is left and 2.5 seconds pass, the cancel bill must be among the
            // server's BillMast rows.
            run.Do("tap Close", "tap Menu", "tap lstMenu 0", "tap btn1", "tap itemsList 0", "wait 2500");
            Assert.Contains(ServerHost.Rows(run.Server, "BillMast"), b => b["BillNo"].ToString() == "4" && b["BillMode"].ToString() == "Bill Cancel");
        }

        [Fact]
        public void RefundingOneLineSavesARefundBillOfThatLine()
        {
            using var run = RefundingBill2();
            // The refunded bill's customer is carried over to the sale.
            Assert.Equal("C1001", SaleTests.Cart.SelectedCustomer.CustCode);
            // Taking the green tea off the refund is a void, allowed by the supervisor.
            run.Do("tap list 0", "key F11");
            run.Do(Supervisor);
            // After the green tea is voided, F9 saves the refund of the remaining notebook line.
            run.Do("key F11", "tap btn1", "key F9", "tap btn2");
            Assert.False(SaleTests.Cart.BillRefundEnable || SaleTests.Cart.BillCancelEnable);
            Assert.Empty(SaleTests.Cart.ItemsSelected);
            var bill = FlexiLocalDBController.Instance.GetBillMastWithBillNo("GB01", 1, 3);
            // Both notebooks are refunded, so decPart is 1 and the 11.79 GST carries over
            // unchanged apart from its sign.
            Assert.Equal(("Bill Refund", 2, -110m, -11.79m, "C1001"), (bill.BillMode, bill.RefundAgainstReceipt, bill.NettTotal, bill.TaxAmount, bill.CusCode));
            var line = FlexiLocalDBController.Instance.GetBillTranForCancelBill("1", "GB01", 3).Single();
            Assert.Equal(("R1009", -2f, -110m), (line.SkuCode, line.Qty.Value, line.Price.Value));
            var pay = FlexiLocalDBController.Instance.GetBillPayCancelBillAsync("1", "GB01", 3).Single();
            // The bill's first tender, card, carries the whole -110.
            Assert.Equal(("CARD", -110m), (pay.PaymentCode, pay.Amount));
            Assert.Equal(110m, FlexiDBController.DefaultManager.SODUserSummaryDetail("GB01", "U101", "1").Result.SalesRefundValue);
            // A bill refunded against leaves the refund list.
            run.Do("tap Menu", "tap lstMenu 5");
            run.Do(Supervisor);
            var screen = run.Do("tap lstMenu 5", "wait 300", "show");
            Assert.StartsWith("BillRefundPage", screen);
            // Only bill 1 remains listed; neither bill 2 nor the refund bill 3 appears.
            Assert.Contains("[0] 1 | ", screen);
            Assert.DoesNotContain("[1] ", screen);
        }

        [Fact]
        public void ARefundTakesNoMoreThanTheBilledQuantityAndABillMadeHereIsRefunded()
        {
            using var run = RefundingBill2();
            // A third notebook is refused at the billed quantity of two.
            Assert.Contains("Ruled Notebook A5(Qty :2) Quantity Exceeded.", run.Do("tap scanEntry", "scan 8901000000095"));
            Assert.Equal(2, SaleTests.Cart.ItemsSelected.Single(a => a.SkuCode == "R1009").ItemCount);
            // The keypad is held to the billed quantity too.
            run.Do("tap list 1", "key F12", "tap 3", "tap OK");
            Assert.Equal("Ruled Notebook A5(Qty :2) Quantity Exceeded.", run.Alert);
            Assert.Equal(2, SaleTests.Cart.ItemsSelected.Single(a => a.SkuCode == "R1009").ItemCount);
            // A bill made here, sold with no promotion: its rice is lowered to one and refunded.
            run.Do("tap btn2", "key F9", "tap btn2", "scan 8901000000019", "scan 8901000000019", "key F5", "tap lstPayment 0",
                "type txtPaymentAmount 500", "key Enter", "tap Tender", "wait 300", "tap btn2", "tap Menu", "tap lstMenu 5");
            run.Do(Supervisor);
            // Lowering the line from 2 to 1 gives decPart 0.5 in RefundBill, halving the line's
            // GST and discounts, and no "Not Refundable" message appears.
            Assert.DoesNotContain("Not Refundable", run.Do("tap lstMenu 5", "wait 300", "tap list 0", "tap list 0", "key F12", "tap 1", "tap OK", "key F9", "tap btn2"));
            var line = FlexiLocalDBController.Instance.GetBillTranForCancelBill("1", "GB01", 5).Single();
            // Unlike the seed's R1009, this code is lower case, because SendLine lowers the code
            // of each cart line made on this screen.
            Assert.Equal(("r1001", -1f, -110m), (line.SkuCode, line.Qty.Value, line.Price.Value));
        }

        [Fact]
        public void ARefundedPromotionLineTakesBackItsSaving()
        {
            using var run = SaleTests.AtSale();
            run.Do("scan 8901000000057", "scan 8901000000057", "key F5", "tap lstPayment 0", "type txtPaymentAmount 500", "key Enter", "tap Tender", "wait 300", "tap btn2", "tap Menu", "tap lstMenu 5");
            run.Do(Supervisor);
            run.Do("tap lstMenu 5", "wait 300", "tap list 0", "key F9", "tap btn2");
            // The line's saving, 10% of 2 x 95, is taken back with it.
            var line = FlexiLocalDBController.Instance.GetBillTranForCancelBill("1", "GB01", 4).Single();
            // The whole quantity is refunded, so decPart is 1 and the saving of 19 is kept,
            // negated like the price of 190 - 19 = 171.
            Assert.Equal((-2f, -171m, -19m), (line.Qty.Value, line.Price.Value, line.PromoDiscAmt));
        }
    }
}
