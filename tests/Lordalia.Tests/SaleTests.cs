/*
 * Exercises the sales screen's cart: scanning, unknown codes, multiple prices, batches, weighed
 * items, promotions, item search and the cart restored after a restart. AtSale opens the day on a
 * float of 1000 and waits for the sales screen. Cart takes the last sales tab on the modal stack,
 * so pages stacked above it do not hide it.
 */
using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace Lordalia.Tests
{
    public class SaleTests
    {
        // The seed's cashier at the sales screen, the day started, the cart empty.
        internal static AppRun AtSale()
        {
            var run = LoginTests.LoggedIn();
            run.Do("type sodFloatValue 1000", "tap START", "wait 200");
            return run;
        }

        // The sales screen's cart.
        internal static FlexiSalesMainNewModel Cart => (FlexiSalesMainNewModel)Application.Current.MainPage.Navigation.ModalStack.OfType<FlexiSalesTab>().Last().BindingContext;

        [Fact]
        public void ScanningABarcodeTwiceGivesOneLineOfTwo()
        {
            using var run = AtSale();
            var screen = run.Do("scan 8901000000019", "scan 8901000000019", "show");
            Assert.Contains("[0] Basmati Rice 1kg | 2 | 110 | 220", screen);
            Assert.Single(Cart.ItemsSelected);
            Assert.Contains("Total: Label \"220.00\"", screen);
            // The count shows a quantity of 2.000 over 1 line.
            Assert.Contains("CartCount: Label \"2.000/1\"", screen);
        }

        [Fact]
        public void AnUnknownCodeIsRefused()
        {
            using var run = AtSale();
            run.Do("scan 12345");
            Assert.Equal("Item not available", run.Alert);
            Assert.Empty(Cart.ItemsSelected);
        }

        [Fact]
        public void PricesBatchesAndWeightsAreAskedFor()
        {
            using var run = AtSale();
            Assert.StartsWith("MultipricePage", run.Do("scan 8901000000026", "show"));
            // The second price row is picked, and then the scanned item asks for its batch.
            Assert.StartsWith("SkuBatchPage", run.Do("tap list 1", "tap scanEntry", "scan R1003", "show"));
            Assert.StartsWith("WeighnKeyboardPopup", run.Do("tap list 1", "tap btnSelect", "scan R1004", "show"));
            // A weighed item is a new line each time, its price rounded to two decimals.
            run.Do("weigh 1.250", "tap OK", "scan R1004", "weigh 0.333", "tap OK");
            var lines = Cart.ItemsSelected;
            // Lines carry item codes in lower case, even though R1003 and R1004 were scanned in
            // capitals.
            Assert.Equal(new[] { "r1002", "r1003", "r1004", "r1004" }, lines.Select(l => l.SkuCode));
            Assert.Equal("MP-GB01-R1002-2", lines[0].MultiPriceId);
            Assert.Equal(165m, lines[0].SelectedItemPrice);
            Assert.Equal("B2402", lines[1].BatchNo);
            Assert.Equal(new[] { 1.250m, 0.333m }, lines.Skip(2).Select(l => l.ItemCount));
            // 1.250 kg priced at 50 gives a rate of 40 a kilogram, so 0.333 kg comes to 13.32.
            Assert.Equal(new[] { 50m, 13.32m }, lines.Skip(2).Select(l => l.SelectedItemPrice));
            // The lines sum to 253.32: 165, then 25 for the batch line, 50 and 13.32.
            Assert.Equal("253.32", Cart.SumString);
            // With barcode weighing on, a code that is not an item's is its code followed by grams;
            // the weight is added to the item's first line.
            FlexiLocalDBController.UserInfo.BarcodeWeign = true;
            FlexiLocalDBController.UserInfo.BarcodeWeighnLength = 13;
            // Following the comment above, the first 13 characters are read as the code and 01500
            // as 1500 grams: 1.250 + 1.5 = 2.750, and the total rises by 1.5 × 40 = 60, from
            // 253.32 to 313.32.
            run.Do("tap scanEntry", "scan 210000000004301500");
            Assert.Equal(2.750m, Cart.ItemsSelected[2].ItemCount);
            Assert.Equal("313.32", Cart.SumString);
        }

        [Fact]
        public void ThePromotionItemCarriesItsOffer()
        {
            using var run = AtSale();
            run.Do("scan 8901000000057", "scan 8901000000019");
            Assert.Equal("PR001", Cart.ItemsSelected[0].PromoCode);
            Assert.Equal("#8f9296", Cart.ItemsSelected[0].PromoItemColor);
            // Only the promotion item gets the offer's code and colour; the rice line has neither.
            Assert.Null(Cart.ItemsSelected[1].PromoCode);
            // Pay charges the discounted lines: the toothpaste's 95 less 10%, and the rice's 110.
            Assert.Contains("Balance 195.50", run.Do("key F5", "show"));
        }

        [Fact]
        public void ItemSearchTheItemTilesAndTheCameraAddTheItem()
        {
            using var run = AtSale();
            run.Do("key F4", "wait 200", "type ItemSearchTxt tea");
            Assert.Contains("[0] R1008 | Green Tea 25 Bags", run.Do("show"));
            run.Do("tap list 0", "tap radListViewCategory 0", "tap radListViewDepartment 0", "tap lstFulleItems 0");
            run.Do("tap ScannerImg", "scan 8901000000095");
            Assert.Equal(new[] { "r1008", "r1001", "r1009" }, Cart.ItemsSelected.Select(l => l.SkuCode));
            // Search, the tile picker and the camera each add one line.
            Assert.Equal("310.00", Cart.SumString);
        }

        [Fact]
        public void TheCartComesBackAfterTheAppStops()
        {
            using var run = AtSale();
            run.Do("scan 8901000000019", "scan 8901000000019", "scan 8901000000064");
            run.Restart();
            run.Do("type TxtUsername ravi", "type TxtPassword cash@101", "tap btnLogin", "wait 200");
            // After the restart and login the cart holds the rice at 2 and the milk at 1, which is
            // 248 in all.
            Assert.Equal(new[] { 2m, 1m }, Cart.ItemsSelected.Select(l => l.ItemCount));
            Assert.Equal("248.00", Cart.SumString);
        }
    }
}
