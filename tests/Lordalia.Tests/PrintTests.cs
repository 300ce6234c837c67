/*
 * Checks reprints of bills and kitchen tickets by reading the text each printer writes to a file
 * in the run's data folder. WithPrinter sets the retail cashier's printer to network at 40 columns
 * or Bluetooth at 30, and Printed reads the file named for that printer. CafeTill registers the
 * F&B tenant and first lets a test change the server's data, so the device downloads the changed
 * settings when it registers.
 */
using System;
using System.IO;
using System.Linq;
using Lordalia.Portable.ViewModels;
using Lordalia.Server;
using Microsoft.Extensions.DependencyInjection;
using Rg.Plugins.Popup.Services;
using Xunit;

namespace Lordalia.Tests
{
    public class PrintTests
    {
        // The seed's cashier on the sales screen, its menu open, with the bill printer set on the printer
        // settings page: the device's network printer in 40 columns, or its paired Bluetooth printer in 30.
        static AppRun WithPrinter(bool network)
        {
            var run = LoginTests.LoggedIn();
            run.Do("type sodFloatValue 1000", "tap START", "tap Menu", "tap lstMenu 10");
            if (network)
                run.Do("tap printerTypes 0", "tap printerColumns 1", "type ntkPrinter 127.0.0.1", "type ntkPrinterPort " + run.Device.PrinterPort);
            else
                run.Do("tap printerTypes 1", "tap printerColumns 0", "type bthPrinterName BTPrinter");
            run.Do("tap Save", "tap btn2");
            return run;
        }

        static string Printed(AppRun run, string printer) => File.ReadAllText(Path.Combine(run.Data, printer));

        // The F&B tenant's POS 1 registered, its cashier on the sales screen with the menu open.
        static AppRun CafeTill(Action<ServerData> serverSetting = null)
        {
            var run = new AppRun("T2001");
            serverSetting?.Invoke(run.Server.Services.GetRequiredService<ServerData>());
            run.Do("type TenantEntry T2001", "tap btnRegister", "tap List 0", "type txtUser leela", "type txtPassword super@202", "tap Confirm", "tap List 0");
            run.Do("type TxtUsername arjun", "type TxtPassword cash@201", "tap btnLogin", "type sodFloatValue 1000", "tap START", "tap Menu");
            return run;
        }

        [Fact]
        public void ReprintPrintsADuplicateOfTheTappedBill()
        {
            using var run = WithPrinter(network: true);
            // The reprint list shows bills newest first, each as its bill number and then its net
            // total.
            Assert.Matches(@"\[0\] 2 \| 255\n\s*\[1\] 1 \| 248", run.Do("tap lstMenu 6", "show"));
            run.Do("tap list 1");
            var receipt = Printed(run, "network-printer.txt");
            Assert.StartsWith(new string(' ', 15) + "Duplicate", receipt);
            // This line fills the 40 columns: 11 characters, 22 spaces and 7 more.
            Assert.Contains("Bill No : 1                      POS : 1", receipt);
            // Format1, the POS's bill template: name and amount, then quantity and rate.
            Assert.Contains("Basmati Rice 1kg                  220.00" + Environment.NewLine + "  2 x 110.00", receipt);
            // A 248 bill paid with 300 in cash leaves 52 change.
            Assert.Matches(@"Net Total\s+248\.00\r?\n-+\r?\nCash\s+300\.00\r?\nChange\s+52\.00", receipt);
        }

        [Fact]
        public void APromotionBillReprintsWithItsOfferAndTheAmountSaved()
        {
            using var run = WithPrinter(network: true);
            run.Do("tap scanEntry", "scan 8901000000057", "scan 8901000000019", "key F5", "tap lstPayment 0", "type txtPaymentAmount 500", "key Enter", "tap Tender", "wait 300");
            run.Do("tap Menu", "tap lstMenu 6", "tap list 0");
            // The receipt at tender, then its duplicate: both name the offer's item and the 10% saved.
            var receipts = Printed(run, "network-printer.txt").Split("Duplicate");
            // Splitting on the word gives two parts, so it appears once, with the tender receipt
            // before it and the duplicate after it.
            Assert.Equal(2, receipts.Length);
            // The sale is bill 3, after the seed's two bills, and the saving is 10% of the
            // toothpaste's 95, which is 9.50.
            Assert.All(receipts, receipt => Assert.Matches(@"Bill No : 3[\s\S]*Mint Toothpaste 150g\r?\n  discount\s+1\s+9\.50", receipt));
        }

        [Fact]
        public void KotReprintPrintsTheTicketOnItsKitchenSectionsPrinter()
        {
            using var run = CafeTill();
            // The Beverages row's network printer: its address and port.
            run.Do("tap lstMenu 9", "type #0[1]/#1 127.0.0.1", "type #0[1]/#2 " + run.Device.PrinterPort, "tap btnSave", "tap btn2");
            Assert.Contains("[0] 1", run.Do("tap lstMenu 8", "show"));
            run.Do("tap list 0");
            var ticket = Printed(run, "network-printer.txt");
            // The ticket opens with its heading, the store name and the kitchen section, each on
            // its own line.
            Assert.Matches(@"^\s+KOT\s+\r?\n\s+Spice Route Indiranagar\s+\r?\n\s+Beverages\s+\r?\n", ticket);
            Assert.Contains("KOT No :1                      Bill No :1", ticket);
            Assert.Matches(@"MASALA TEA\s+2\.00", ticket);
        }

        [Fact]
        public void WithNoPrinterSetTheReprintAsksForPrinterSettings()
        {
            using var run = LoginTests.LoggedIn();
            run.Do("type sodFloatValue 1000", "tap START", "tap Menu", "tap lstMenu 6", "tap list 0");
            // The refusal shows up as a popup's text rather than as an alert, so the test searches
            // the view models on the popup stack.
            Assert.Contains("Printer settings required,Unable to print bill", PopupNavigation.Instance.PopupStack.Select(p => (p.BindingContext as Popup_ViewModel)?.ContentText));
            // Nothing is written to the printer file when no printer is set.
            Assert.False(File.Exists(Path.Combine(run.Data, "network-printer.txt")));
        }

        [Fact]
        public void AScannedBillBarcodeReprintsThatBillAndAnUnknownOneIsRefused()
        {
            using var run = WithPrinter(network: false);
            // The barcode a receipt carries: the bill number's length, then day, month, POS and bill number in 12 digits.
            Assert.Contains("ALERT Info | Bill Not Found", run.Do("tap lstMenu 6", "scan 1000000000009"));
            // Following the comment above, the leading 1 is the bill number's length, followed by
            // today's day and month, POS 1 and bill 1, padded to 12 digits; on the fifth of March
            // this gives 1000000050311.
            run.Do("scan 1" + (DateTime.Now.ToString("ddMM") + "11").PadLeft(12, '0'));
            var receipt = Printed(run, "bluetooth-BTPrinter.txt");
            // In the 30-column Bluetooth layout the same line has 12 spaces: 11 + 12 + 7 = 30.
            Assert.Contains("Bill No : 1            POS : 1", receipt);
            Assert.Matches(@"Net Total\s+248\.00", receipt);
        }

        [Fact]
        public void KotReprintIsRefusedWhenThePosDoesNotPrintKots()
        {
            // KOT printing is switched off for the POS before registration, so the device takes
            // that setting and the reprint is refused.
            using var run = CafeTill(data => ServerData.Set(data.Pos("SR01", "1"), "KOTPrint", false));
            run.Do("tap lstMenu 8", "tap list 0");
            Assert.Equal("KOT Print not enabled for this POS", run.Alert);
        }
    }
}
