/*
 * Holds and resumes bills. A held bill is stored under its name, empties the cart and survives a
 * restart, and resuming it clears the hold store and refills the cart. The second test checks the
 * refusals in order: an empty cart, a missing name, a resume with items in the cart and a resume
 * with nothing picked.
 */
using Lordalia.Portable.DB;
using Xunit;

namespace Lordalia.Tests
{
    public class HoldTests
    {
        [Fact]
        public void AHeldBillLeavesTheCartAndIsResumedWithItsLinesAndTotal()
        {
            using var run = SaleTests.AtSale();
            run.Do("scan 8901000000019", "scan 8901000000019", "scan 8901000000064", "key F2", "type holdText table 4", "tap Hold_Bill");
            // Holding empties the cart, so the total drops to zero.
            Assert.Contains("Total: Label \"0.00\"", run.Do("show"));
            // The held bill outlives the app; the open cart's snapshot, emptied by the hold, brings nothing back.
            run.Restart();
            run.Do("type TxtUsername ravi", "type TxtPassword cash@101", "tap btnLogin", "wait 200");
            Assert.Empty(SaleTests.Cart.ItemsSelected);
            Assert.Contains("[0] table 4 |", run.Do("key F3", "show"));
            var screen = run.Do("tap list 0", "show");
            Assert.Contains("[0] Basmati Rice 1kg | 2 | 110 | 220", screen);
            Assert.Contains("[1] Toned Milk 500ml | 1 | 28 | 28", screen);
            // Two rice at 110 make 220, plus one milk at 28, for 248.
            Assert.Contains("Total: Label \"248.00\"", screen);
            // Resuming removes the bill from the hold store.
            Assert.Empty(FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalAll());
            // The resumed lines are the open cart's snapshot now.
            Assert.Equal(2, FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalCrash("crash").Count);
        }

        [Fact]
        public void HoldNeedsItemsAndANameAndResumeAnEmptyCartAndAPick()
        {
            using var run = SaleTests.AtSale();
            run.Do("key F2");
            Assert.Equal("Unable to hold bill,Items are empty in cart", run.Alert);
            run.Do("tap btn2", "tap scanEntry", "scan 8901000000019", "key F2", "tap Hold_Bill");
            Assert.Equal("Please enter hold bill name", run.Alert);
            // The rice is still in the cart at this point, so F3 is refused.
            run.Do("tap btn2", "tap Return", "key F3");
            Assert.Equal("Please close current transaction and try to resume the bill", run.Alert);
            run.Do("tap btn2", "key F2", "type holdText table 4", "tap Hold_Bill", "key F3", "tap Resume");
            Assert.Equal("Please select one item from the list", run.Alert);
            // The single held bill is still stored after the refused resume.
            Assert.Single(FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalAll());
        }
    }
}
