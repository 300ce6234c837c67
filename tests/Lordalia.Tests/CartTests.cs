/*
 * Drives the sales screen with typed commands to check edits to the cart: the quantity keypad on
 * F12, the line price popup on F1, deleting a line on F11 and clearing the cart from the menu.
 * Each test starts from AtSale and scans seed barcodes. 8901000000019 gives a 110 line,
 * 8901000000064 a 28 milk line and 8901000000071 a 38 soap line. Results are read from the printed
 * screen, the alert on top and the Cart lists. The cashier is refused price edits and deletes
 * until the supervisor logs in, and each such override covers one action only.
 */
using System.Linq;
using Xunit;
using static Lordalia.Tests.SaleTests;

namespace Lordalia.Tests
{
    public class CartTests
    {
        // The seed's cashier lacks Void and price access; the supervisor has both.
        static readonly string[] Supervisor = { "type TxtUsername meena", "type TxtPassword super@102", "tap Login" };

        [Fact]
        public void F12ChangesTheQuantityAndTheTotalFollows()
        {
            using var run = AtSale();
            // With two lines in the cart, F12 works on the last line scanned, the milk, and its
            // keypad opens on the current quantity of 1.
            run.Do("scan 8901000000019", "scan 8901000000064", "key F12");
            Assert.Contains("QtyOverrideText: RadEntry \"1\"", run.Do("show"));
            var screen = run.Do("tap 3", "tap OK", "show");
            // 3 × 28 gives 84 on the milk line, and the first line's 110 brings the total to
            // 194.00.
            Assert.Contains("[1] Toned Milk 500ml | 3 | 28 | 84", screen);
            Assert.Contains("Total: Label \"194.00\"", screen);
        }

        [Fact]
        public void APriceOnTheLinePopupNeedsPriceAccessOnce()
        {
            using var run = AtSale();
            run.Do("scan 8901000000019", "scan 8901000000071", "tap list 0", "key F1");
            // Only an open-rate item's price can be typed.
            Assert.Contains("itmPrice: RadEntry \"110\" (disabled)", run.Do("show"));
            // The trailing newline shows that no "(disabled)" follows, so the soap line's price
            // can be typed.
            Assert.Contains("itmPrice: RadEntry \"38\"\n", run.Do("tap Return", "tap list 1", "key F1", "show"));
            // The cashier's price is put back and the override is offered.
            run.Do("type itmPrice 50");
            Assert.Equal("You donot have a permission to edit Item Price", run.Alert);
            run.Do("tap btn1");
            run.Do(Supervisor);
            var screen = run.Do("key F1", "type itmPrice 50", "tap Save", "show");
            // The supervisor's price of 50 replaces 38, and 110 + 50 gives the 160.00 total.
            Assert.Contains("[1] Sandal Bath Soap 100g | 1 | 50 | 50", screen);
            Assert.Contains("Total: Label \"160.00\"", screen);
            Assert.Equal("Sandal Bath Soap 100g", Cart.ItemsSelected[1].LongDesc);
            // The override was for one price.
            run.Do("key F1", "type itmPrice 60");
            Assert.Equal("You donot have a permission to edit Item Price", run.Alert);
            // The refused 60 leaves the line at the 50 that was saved before.
            Assert.Equal("50", Cart.ItemsSelected[1].ItemPrice);
        }

        [Fact]
        public void F11DeletesALineOnceASupervisorAllowsIt()
        {
            using var run = AtSale();
            run.Do("scan 8901000000019", "scan 8901000000064", "key F11");
            Assert.Equal("You donot have a permission to Delete an Item", run.Alert);
            // The cashier's own credentials do not override.
            run.Do("tap btn1", "type TxtUsername ravi", "type TxtPassword cash@101", "tap Login");
            Assert.Equal("Invalid Credentials or no permission for Void", run.Alert);
            run.Do("tap btn2", "key F11", "tap btn1");
            run.Do(Supervisor);
            // F11 prints nothing on the screen, so the joined string equals the confirmation alert
            // alone.
            Assert.Equal("Are you sure? Do you want to delete Item", run.Do("key F11") + run.Alert);
            var screen = run.Do("tap btn1", "show");
            Assert.Contains("Total: Label \"110.00\"", screen);
            // After the delete only the 110 line is left, which matches the 110.00 total.
            Assert.Equal(new[] { "r1001" }, Cart.ItemsSelected.Select(l => l.SkuCode));
            // The deleted line is moved to ItemsVoid and kept there.
            Assert.Equal(new[] { "r1006" }, Cart.ItemsVoid.Select(l => l.SkuCode));
            // The next delete asks again.
            run.Do("key F11");
            Assert.Equal("You donot have a permission to Delete an Item", run.Alert);
        }

        [Fact]
        public void ClearCartEmptiesTheCartAndTheCustomer()
        {
            using var run = AtSale();
            run.Do("scan 8901000000019", "scan 8901000000064", "key F8", "type AddCustmerSearchTxt 00002", "tap list 0");
            Assert.Equal("C1002", Cart.SelectedCustomer.CustCode);
            run.Do("tap Menu", "tap lstMenu 3");
            Assert.Equal("This will Clear Your Selection Of Items, Are you sure do you want to clear cart", run.Alert);
            var screen = run.Do("tap btn1", "show");
            Assert.Contains("Total: Label \"0.00\"", screen);
            // Clearing the cart also empties the customer picked with F8, so the mobile number
            // label is blank.
            Assert.Contains("CustMobileNo: Label \"\"", screen);
            Assert.Empty(Cart.ItemsSelected);
            Assert.Null(Cart.SelectedCustomer.CustCode);
            run.Do("tap Menu", "tap lstMenu 3");
            // A second clear, now on an empty cart, is refused.
            Assert.Equal("Unable to cancel cart,Items are empty in cart", run.Alert);
        }

        [Fact]
        public void TheKeypadRefusesNoQuantityAndDecimalsOfWholeItems()
        {
            using var run = AtSale();
            run.Do("scan 8901000000019", "key F12", "tap 0", "tap OK");
            // A quantity of 0 is refused.
            Assert.Equal("Please Enter Minimum  Quantity", run.Alert);
            run.Do("tap btn2", "type QtyOverrideText 1.5", "tap OK");
            Assert.Equal("Decimal not allowed for this item.", run.Alert);
            // Both refused entries leave the line at its first quantity of 1.
            Assert.Equal(1m, Cart.ItemsSelected[0].ItemCount);
        }
    }
}
