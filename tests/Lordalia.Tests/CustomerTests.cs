/*
 * Drives the sales screen's customer features through scripted taps, typing and keys, then checks
 * the screen text, the sale's view model, the local database and the server's rows. OnSalesScreen
 * starts each test logged in with the day opened on a float of 1000. Sale reads the view model of
 * whichever page sits last on the modal stack, so it must be read while the sales screen is on
 * top.
 */
using System.Linq;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Lordalia.Server;
using Xamarin.Forms;
using Xunit;

namespace Lordalia.Tests
{
    public class CustomerTests
    {
        static AppRun OnSalesScreen()
        {
            var run = LoginTests.LoggedIn();
            run.Do("type sodFloatValue 1000", "tap START");
            return run;
        }

        static FlexiSalesMainNewModel Sale => (FlexiSalesMainNewModel)Application.Current.MainPage.Navigation.ModalStack.Last().BindingContext;

        [Fact]
        public void F8FindsACustomerByMobileAndAttachesItToTheSale()
        {
            using var run = OnSalesScreen();
            var popup = run.Do("key F8", "type AddCustmerSearchTxt 00002", "show");
            // The search text matches exactly one stored mobile number, so the list has an index 0
            // and no index 1.
            Assert.Contains("[0] 9876500002", popup);
            Assert.DoesNotContain("[1]", popup);
            Assert.Contains("CustMobileNo: Label \"9876500002\"", run.Do("tap list 0", "show"));
            Assert.Equal("C1002", Sale.SelectedCustomer.CustCode);
        }

        [Fact]
        public void PlusCreatesACustomerThatJoinsTheSaleTheSearchAndTheServer()
        {
            using var run = OnSalesScreen();
            Assert.Contains("MobileNo: MyEntry \"9876500099\"", run.Do("tap CustomerSelectionLabel", "type AddCustmerSearchTxt 9876500099", "tap AddCustomer", "show"));
            Assert.Contains("TOAST InValid Email ID", run.Do("type EmailId kiran@mail"));
            // After the email is refused, the entry keeps focus so the address can be corrected.
            Assert.Contains("EmailId: RadEntry (focused)\n", run.Do("show"));
            Assert.Contains("CustMobileNo: Label \"9876500099\"", run.Do("type FirstName Kiran", "type EmailId kiran@mail.example", "tap Create", "show"));
            Assert.Equal("Kiran", Sale.SelectedCustomer.FirstName);
            // The new customer appears as the third search result, after the two customers already
            // stored.
            Assert.Contains("[2] 9876500099", run.Do("key F8", "show"));
            // The server has it once the customer table is pulled again: the home page's masters download.
            run.Do("tap Return", "tap Menu", "tap lstMenu 0", "tap btn1", "tap itemsList 0", "wait 2500");
            var row = ServerHost.Rows(run.Server, "CustomerMaster").Single(c => (string)c["MobileNumber"] == "9876500099");
            Assert.Equal(("T1001", "GB01", "kiran@mail.example"), ((string)row["TenantId"], (string)row["LocCode"], (string)row["Email"]));
        }

        [Fact]
        public void ANewCustomerNeedsAPhoneNumberOfTenToTwelveDigits()
        {
            using var run = OnSalesScreen();
            Assert.Contains("TOAST Invalid Phone Number", run.Do("key F8", "type AddCustmerSearchTxt 98765", "tap AddCustomer", "type FirstName Kiran", "tap Create"));
            Assert.StartsWith("CustomerPage", run.Do("show"));
            // The refused five-digit number leaves the form open and the local customer table at
            // its two stored rows.
            Assert.Equal(2, FlexiLocalDBController.Instance.CustomerMasterLocalAllDetails().Count);
        }

        [Fact]
        public void APosThatRequiresACustomerRefusesPaymentWithoutOneOrWithABadPhone()
        {
            using var run = OnSalesScreen();
            // With this flag on, payment refuses a sale that has no customer attached.
            FlexiLocalDBController.UserInfo.CustomerRequired = "True";
            run.Do("tap btnPay");
            Assert.Equal("Customer details required", run.Alert);
            FlexiLocalDBController.Instance.UpdateCustomerListUpdateAsync(new() { new CustomerMasterLocal { CustCode = "C1009", MobileNo = "98765" } }).Wait();
            // The stored row's five-digit number causes the second refusal, so a customer with too
            // short a phone blocks payment just as no customer does.
            run.Do("tap btn2", "key F8", "type AddCustmerSearchTxt 98765", "tap list 2", "tap btnPay");
            Assert.Equal("Invalid Phone Number", run.Alert);
        }
    }
}
