/*
 * Sets up the payment page. The constructor builds the XAML layout and then gives each list its
 * row template. Tapping a payment mode opens either the cash or the card entry section. Both
 * branches run the same check of the entered total against the sum before changing the bound
 * FlexiSalesPaymentModel, and a failed check shows a popup instead.
 */
using Lordalia.Portable.DB;
using Lordalia.Portable.Response;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lordalia.Portable.Controller;
using Telerik.XamarinForms.DataControls.ListView;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPaymentPage : ContentPage
    {
        public FlexiSalesPaymentPage()
        {

            // Must run before Init, because it creates the list fields that Init assigns templates
            // to.
            InitializeComponent();

            Init();

            return;

        }

        private void Init()
        {
            // The lists of the page take their rows from the builders of the .4 and .6 pieces.
            lstPaymentMode.ItemTemplate = CreateIconCellTemplate();
            lstCard.ItemTemplate = CreateImageCellTemplate();
            // The card, wallet and voucher lists share the same image template, so changing that
            // builder changes all three lists.
            lstWallet.ItemTemplate = CreateImageCellTemplate();
            lstVoucher.ItemTemplate = CreateImageCellTemplate();
            lstTender.ItemTemplate = CreatePaymentItemTemplate();
            return;

        }

        async void PaymentModeSelected(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            try
            {
                var context = this.BindingContext as FlexiSalesPaymentModel;
                // A name containing "cash" in any letter case, such as "Cash Payment", takes the
                // cash branch. Every other name, such as "Visa", takes the card branch. Any
                // exception thrown in this handler is caught and ignored.
                if ((e.Item as PaymentModeResponse).Name.ToLower().Contains("cash"))
                {
                    if (CheckValueCorrectOrNot(context.Sum, context.TotalEnterValue))
                    {
                        context.PaymentTypesVisible = false;
                        context.CashDIVVisiblesable = true;
                        // The entered total becomes the cash amount. Received and change start at
                        // zero for the new cash entry.
                        context.CashAmount = context.TotalEnterValue;
                        context.CashReceived = 0;
                        context.ChangeBalance = 0;
                    }
                    else
                    {
                        pv.PopupAlertMethod("Invalid", "Invalid Entry,Please check.Entered amount should less than sum", "Return");
                    }
                }
                else
                {
                    if (CheckValueCorrectOrNot(context.Sum, context.TotalEnterValue))
                    {
                        context.PaymentTypesVisible = false;
                        context.CardDIVVisiblesable = true;
                        // Unlike the cash branch, only the amount is set here, with no received or
                        // change values.
                        context.CardAmount = context.TotalEnterValue;
                    }
                    else
                    {
                        pv.PopupAlertMethod("Invalid", "Invalid Entry,Please check.Entered amount should less than sum", "Return");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
