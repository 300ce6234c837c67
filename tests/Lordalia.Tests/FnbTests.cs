/*
 * Drives the app through an F&B tenant's registration, cashier login and start of day, then checks
 * how combo, modifier, pizza and meal items build their cart lines. Every test starts from
 * AtCafeSale, scans a parent SKU and picks sub-items by row in the popup's listView. It then reads
 * the first cart line through SaleTests.Cart and compares its sub-item codes and the cart's sum
 * string. TapSubItem reopens a line's sub-item list so a later pick can change it. The pizza test
 * also tenders and reads the saved bill lines from the local database.
 */
using System.Linq;
using Lordalia.Portable.DB;
using Xunit;

namespace Lordalia.Tests
{
    public class FnbTests
    {
        // The F&B tenant's POS 1 registered, its cashier at the sales screen, the day started.
        static AppRun AtCafeSale()
        {
            var run = new AppRun("T2001");
            // Registers the device under T2001, confirms with the entered user's credentials, then
            // picks the first entry of each list that follows.
            run.Do("type TenantEntry T2001", "tap btnRegister", "tap List 0", "type txtUser leela", "type txtPassword super@202", "tap Confirm", "tap List 0");
            // The day opens with a float of 1000, and the scan field takes focus so that later
            // scan steps reach it.
            run.Do("type TxtUsername arjun", "type TxtPassword cash@201", "tap btnLogin", "type sodFloatValue 1000", "tap START", "tap scanEntry");
            return run;
        }

        /// <summary>
        /// Sub-item codes in the order the line keeps them; the modifier test shows that a re-added
        /// item goes to the end.
        /// </summary>
        static string[] SubItems(int line) => SaleTests.Cart.ItemsSelected[line].SubItemList.Select(s => s.SubSKUCode).ToArray();

        // A tap on sub-item sub of cart line line: its View Items opens the line's list of sub-items.
        static void TapSubItem(AppRun run, int line, int sub) => run.Do("tap list[" + line + "]/BtnCombiItem", "tap list[" + line + "]/#5 " + sub);

        [Fact]
        public void AComboIsAddedWithTheChosenSideAtTheComboPriceAndItsSideCanBeChanged()
        {
            using var run = AtCafeSale();
            // The pattern fixes FRIES at row 0 and ONION RINGS at row 1, which the row taps below
            // rely on.
            Assert.Matches(@"^CMY\n(.*\n)*  listView: .*\n\s+\[0\] .*FRIES\n\s+\[1\] .*ONION RINGS", run.Do("scan F1001", "show"));
            run.Do("tap listView 1", "tap btnSaveList");
            Assert.Equal(new[] { "F2003" }, SubItems(0));
            Assert.True(SaleTests.Cart.ItemsSelected[0].IsCombiModifierCYO);
            // The sum stays at the combo price whichever side is held, both here and after the
            // swap to F2002.
            Assert.Equal("199.00", SaleTests.Cart.SumString);
            TapSubItem(run, 0, 0);
            run.Do("tap listView 0", "tap btnSaveList");
            Assert.Equal(new[] { "F2002" }, SubItems(0));
            Assert.Equal("199.00", SaleTests.Cart.SumString);
        }

        [Fact]
        public void AModifiersAddOnsAreAddedToThePriceEachTimeTheyAreChanged()
        {
            using var run = AtCafeSale();
            // Saving with nothing picked raises the alert; btn2 below dismisses it.
            run.Do("scan F1002", "tap btnSaveList");
            Assert.Equal("Please select atleast one item", run.Alert);
            run.Do("tap btn2", "tap listView 0", "tap listView 1", "tap btnSaveList");
            Assert.Equal(new[] { "F2005", "F2006" }, SubItems(0));
            // With both add-ons picked the line costs 170.00.
            Assert.Equal("170.00", SaleTests.Cart.SumString);
            TapSubItem(run, 0, 0);
            run.Do("tap listView 0", "tap btnSaveList");
            // Untaking row 0 drops its add-on: 170.00 − 140.00 shows that it adds 30.
            Assert.Equal("140.00", SaleTests.Cart.SumString);
            TapSubItem(run, 0, 0);
            run.Do("tap listView 0", "tap btnSaveList");
            // Picking row 0 again restores the 30, back to 170.00.
            Assert.Equal("170.00", SaleTests.Cart.SumString);
            // Saving none of them is refused, and the line keeps its add-ons.
            TapSubItem(run, 0, 0);
            run.Do("tap listView 0", "tap listView 1", "tap btnSaveList");
            Assert.Equal("Please select atleast one item", run.Alert);
            // Cancel after the refused save leaves the line as it was.
            run.Do("tap btn2", "tap btnCancel");
            // F2005 was removed and added again, so it now comes after F2006.
            Assert.Equal(new[] { "F2006", "F2005" }, SubItems(0));
        }

        [Fact]
        public void APizzaKeepsItsBaseHoldsEachGroupBetweenItsLimitsAndReachesTheBill()
        {
            using var run = AtCafeSale();
            run.Do("scan F1003", "tap GroupCodesMenuSegmentedControl 1", "tap listView 0", "tap listView 1", "tap listView 2");
            // Group 1 allows one or two items, so the third tap is refused.
            Assert.Equal("Please select Items Between 1 and 2 PIZZA", run.Alert);
            // A group that needs two takes its second item.
            run.Do("tap btn2", "tap GroupCodesMenuSegmentedControl 2", "tap listView 0", "tap listView 1");
            Assert.Null(run.Alert);
            // The base, a forced item, is held once when its group is shown again.
            run.Do("tap GroupCodesMenuSegmentedControl 0", "tap btnSaveList");
            // The base F2007 comes first, followed by the items picked in the other groups.
            Assert.Equal(new[] { "F2007", "F2008", "F2009", "F2002", "F2003" }, SubItems(0));
            // 249 for the pizza, plus 0 + 40 + 30 + 50 + 60 for its items, gives 429.00.
            Assert.Equal("429.00", SaleTests.Cart.SumString);
            // F5 opens payment, and 500 is tendered in row 0's mode; the wait lets the bill be
            // saved.
            run.Do("key F5", "tap lstPayment 0", "type txtPaymentAmount 500", "key Enter", "tap Tender", "wait 300");
            var lines = FlexiLocalDBController.Instance.GetBillTranForCancelBill("1", "SR01", 2);
            // The parent line is stored as "f1003" with no menu type. Each sub-item carries its
            // own price and "CCMB-" plus the parent code. A null price counts as 0.
            Assert.Equal(new[] { ("f1003", 249m, ""), ("F2007", 0m, "CCMB-f1003"), ("F2008", 40m, "CCMB-f1003"), ("F2009", 30m, "CCMB-f1003"), ("F2002", 50m, "CCMB-f1003"), ("F2003", 60m, "CCMB-f1003") },
                lines.Select(l => (l.SkuCode, l.Price ?? 0, l.MenuType)));
        }

        [Fact]
        public void AMealOfForcedItemsIsAddedWholeAndCannotBeChanged()
        {
            using var run = AtCafeSale();
            run.Do("scan F1005", "tap btnSaveList");
            // Both forced items come in without any pick.
            Assert.Equal(new[] { "F2001", "F2004" }, SubItems(0));
            Assert.Equal("169.00", SaleTests.Cart.SumString);
            // Tapping the second sub-item is refused, because forced items can't be changed.
            TapSubItem(run, 0, 1);
            Assert.Equal("These are forced items,You can't modify", run.Alert);
        }
    }
}
