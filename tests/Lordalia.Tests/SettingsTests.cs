/*
 * Checks the settings pages opened from the sales menu: printer type, kitchen printers per
 * section, design choice and the weighing scale's port. Most tests start from AtTheMenu; the
 * kitchen printer test registers the F&B tenant itself. Results are read from the tenant's
 * settings row through Tenant and from printer output files under run.Data. They are also read
 * from the sales view model on top of the modal stack through Sales.
 */
using System.IO;
using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace Lordalia.Tests
{
    public class SettingsTests
    {
        // The seed's cashier on the sales screen with its menu open.
        static AppRun AtTheMenu()
        {
            var run = LoginTests.LoggedIn();
            run.Do("type sodFloatValue 1000", "tap START", "tap Menu");
            return run;
        }

        /// <summary>
        /// The sales page is the last modal page; its BindingContext is cast to the view model, and
        /// the cast throws if another page is on top.
        /// </summary>
        static FlexiSalesMainNewModel Sales => (FlexiSalesMainNewModel)Application.Current.MainPage.Navigation.ModalStack.Last().BindingContext;

        /// <summary>
        /// Read again on each use, so values saved after the test started are seen.
        /// </summary>
        static TenantAPIURLInfo Tenant => FlexiLocalDBController.Instance.GetTenantAPIURLInfo();

        [Fact]
        public void PrinterSettingsPrintATestSlipAndAreKeptAfterARestart()
        {
            using var run = AtTheMenu();
            run.Do("tap lstMenu 10", "tap printerTypes 0", "tap printerColumns 1", "tap Test_Print");
            // A network test print with no address or port is refused.
            Assert.Equal("Printer address and printer port required", run.Alert);
            run.Do("tap btn2", "type ntkPrinter 127.0.0.1", "type ntkPrinterPort " + run.Device.PrinterPort, "tap Test_Print");
            Assert.Contains("Test Network Printer", File.ReadAllText(Path.Combine(run.Data, "network-printer.txt")));
            run.Do("tap Save");
            Assert.Equal("Printer settings saved successfully", run.Alert);
            // Network is stored as "n", and the column picker's row 1 is stored as "40".
            Assert.Equal(("n", "40", "127.0.0.1", run.Device.PrinterPort), (Tenant.PrinterType, Tenant.PrinterColumn, Tenant.NetworkPrinterAddress, Tenant.NetworkPrinterPort));
            var port = run.Device.PrinterPort;
            // The device stays registered across the restart, so login comes first and the saved
            // values fill the printer page.
            run.Restart();
            var screen = run.Do("type TxtUsername ravi", "type TxtPassword cash@101", "tap btnLogin", "tap Menu", "tap lstMenu 10", "show");
            Assert.Contains("printerTypes: Picker \"Network\"", screen);
            Assert.Contains("ntkPrinterPort: MyEntry \"" + port + "\"", screen);
        }

        [Fact]
        public void ABluetoothPrinterNeedsItsNameAndPrintsToThePairedPrinter()
        {
            using var run = AtTheMenu();
            run.Do("tap lstMenu 10", "tap printerTypes 1", "tap Save");
            // Saving Bluetooth with no printer picked is refused.
            Assert.StartsWith("Bluetooth printer field required", run.Alert);
            // Row 0 of btPrinter is BTPrinter, whose test slip is written to
            // bluetooth-BTPrinter.txt.
            run.Do("tap btn2", "tap btPrinter 0", "tap Test_Print", "tap Save");
            Assert.Contains("Test Bluetooth Printer", File.ReadAllText(Path.Combine(run.Data, "bluetooth-BTPrinter.txt")));
            // The Bluetooth printer's name is stored in BultoothAddress.
            Assert.Equal(("b", "BTPrinter"), (Tenant.PrinterType, Tenant.BultoothAddress));
        }

        [Fact]
        public void KitchenPrinterSettingsAreSavedPerKitchenSection()
        {
            using var run = new AppRun("T2001");
            run.Do("type TenantEntry T2001", "tap btnRegister", "tap List 0", "type txtUser leela", "type txtPassword super@202", "tap Confirm", "tap List 0");
            // Menu row 9 opens the kitchen printers, one row per kitchen section.
            run.Do("type TxtUsername arjun", "type TxtPassword cash@201", "tap btnLogin", "type sodFloatValue 1000", "tap START", "tap Menu", "tap lstMenu 9");
            // The Grill row's address and port; the Beverages row's switch turns it to a Bluetooth printer, named in its one entry.
            run.Do("type #0[0]/#1 127.0.0.1", "type #0[0]/#2 " + run.Device.PrinterPort, "tap #0[1]/#0");
            // A test print on a printer that isn't paired fails, and Save can still be used.
            run.Do("type #0[1]/#1 Unpaired", "tap #0[1]/Test_Print");
            // Once the name is BTPrinter, the Beverages row shows as a Bluetooth printer.
            Assert.Contains("[1] Bluetooth Printer | Beverages | BTPrinter | Test Print\n", run.Do("type #0[1]/#1 BTPrinter", "show"));
            run.Do("tap btnSave");
            Assert.Equal("Kitchen printer settings saved successfully", run.Alert);
            var grill = FlexiLocalDBController.Instance.GetKitchenPrintersLocalByCode("K01");
            // The Grill row is K01, and its port is stored as a string.
            Assert.Equal(("n", "127.0.0.1", run.Device.PrinterPort.ToString()), (grill.PrinterType, grill.NetworkPrinterAddress, grill.PortNumber));
            var beverages = FlexiLocalDBController.Instance.GetKitchenPrintersLocalByCode("K02");
            Assert.Equal(("b", "BTPrinter"), (beverages.PrinterType, beverages.BluetoothPrinterName));
            // K03 was left alone and keeps no printer type.
            Assert.Null(FlexiLocalDBController.Instance.GetKitchenPrintersLocalByCode("K03").PrinterType);
        }

        [Fact]
        public void DesignD2IsSavedAndTheSalesScreenReopens()
        {
            using var run = AtTheMenu();
            run.Do("tap lstMenu 11");
            // The d2 picture lies over its button, the second, which takes the tap.
            Assert.StartsWith("FlexiSalesTab", run.Do("tap #1", "tap Set_Design", "show"));
            // The design is saved for the tenant and also applied to the reopened sales screen's
            // view model.
            Assert.Equal("d2", Tenant.DesignType);
            Assert.Equal("d2", Sales.DesignType);
        }

        [Fact]
        public void DesignChangeIsRefusedWithItemsInTheCart()
        {
            using var run = AtTheMenu();
            // The item goes straight into the view model's cart, with no scan.
            Sales.ItemsSelected.Add(new CartItem { SkuCode = "R1001" });
            run.Do("tap lstMenu 11");
            Assert.Equal("Close the transaction and try for Design Change", run.Alert);
        }

        [Fact]
        public void WeighingMachineReadsTheScaleAndSavesThePort()
        {
            using var run = AtTheMenu();
            // Menu row 12 opens the weighing machine page with port COM3.
            run.Do("tap lstMenu 12", "type txtPort COM3", "tap Read_Data");
            // The weigh step feeds 1.250 from the scale, shown with three decimals.
            Assert.Contains("WtQtyOverrideText: WighnEntry \"1.250\"", run.Do("weigh 1.250", "show"));
            Assert.StartsWith("FlexiSalesTab", run.Do("tap Save", "show"));
            // Save stores the port in the tenant's settings.
            Assert.Equal("COM3", Tenant.Port);
        }
    }
}
