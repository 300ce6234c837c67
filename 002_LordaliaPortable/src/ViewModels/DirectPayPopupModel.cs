/*
 * Drives a cash-only quick tender popup for a sale. The constructor parses the sale total into the
 * amount properties, builds a full payment view model over the same items, void list and customer,
 * and looks up the cash payment mode. The tender command turns the entered change into one cash
 * bill transaction, hands it to that payment view model and runs its tender command, so the
 * settlement itself happens there. Two helpers sum savings over a cart: one from promotion prices,
 * the other from MRP records in the local database.
 */
using FFImageLoading.Transformations;
using Lordalia.Portable.DB;
using Lordalia.Portable.Models;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Data;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Newtonsoft.Json;
using System.Resources;
using System.Linq;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// DirectPay POPUP ViewModel
    /// </summary>
    public class DirectPayPopupModel : ViewModelBase
    {
       
        #region fields
        /// <summary>
        /// Shows the alert popups for an empty entry, a short payment and failures.
        /// </summary>
        private Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// Total, entered value, sum, cash received and balance all start as the parsed sale total.
        /// Each setter notifies only when the value actually changes.
        /// </summary>
        private decimal totalEnterValue;
        public decimal TotalEnterValue
        {
            get
            { return totalEnterValue; }
            set
            {
                if (totalEnterValue != value)
                {
                    this.totalEnterValue = value;
                    OnPropertyChanged("TotalEnterValue");
                }
            }
        }

        private decimal totalAmount;
        public decimal TotalAmount
        {
            get
            { return totalAmount; }
            set
            {
                if (totalAmount != value)
                {
                    this.totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
        }

        /// <summary>
        /// Change due back to the customer. The tender command adds it to the total to get the bill
        /// amount and copies it into the payment view model.
        /// </summary>
        private decimal changeBalance;
        public decimal ChangeBalance
        {
            get
            { return changeBalance; }
            set
            {
                if (changeBalance != value)
                {
                    this.changeBalance = value;
                    OnPropertyChanged("ChangeBalance");
                }
            }
        }

        private decimal cashReceived;
        public decimal CashReceived
        {
            get
            { return cashReceived; }
            set
            {
                if (cashReceived != value)
                {
                    this.cashReceived = value;
                    OnPropertyChanged("CashReceived");
                }
            }
        }

        /// <summary>
        /// Cleared while a tender runs and set again on every outcome, including exceptions, so the
        /// button is re-enabled after each attempt.
        /// </summary>
        private bool tenderButtonEnable;
        public bool TenderButtonEnable
        {
            get
            { return tenderButtonEnable; }
            set
            {
                if (tenderButtonEnable != value)
                {
                    this.tenderButtonEnable = value;
                    OnPropertyChanged("TenderButtonEnable");
                }
            }
        }
        private decimal sum;
        public decimal Sum
        {
            get { return sum; }
            set
            {
                if (sum != value)
                {
                    this.sum = value;
                    OnPropertyChanged("Sum");
                }
            }
        }

        private decimal balanceAmount;
        public decimal BalanceAmount
        {
            get
            {
                return balanceAmount;
            }
            set
            {
                if (balanceAmount != value)
                {
                    this.balanceAmount = value;
                    OnPropertyChanged("BalanceAmount");
                }
            }
        }

        /// <summary>
        /// The constructor does not fill this list. Its void-items argument goes to the payment
        /// view model instead.
        /// </summary>
        private ObservableCollection<CartItem> lstVoidItems;
        public ObservableCollection<CartItem> LstVoidItems
        {
            get
            {
                return lstVoidItems;
            }
            set
            {
                if (lstVoidItems != value)
                {
                    this.lstVoidItems = value;
                    OnPropertyChanged("LstVoidItems");
                }
            }
        }

        private ObservableCollection<CartItem> paymentItems;
        public ObservableCollection<CartItem> PaymentItems
        {
            get
            {
                return paymentItems;
            }
            set
            {
                if (paymentItems != value)
                {
                    this.paymentItems = value;
                    OnPropertyChanged("PaymentItems");
                }
            }
        }

        /// <summary>
        /// Unlike the other setters here, this one notifies on every assignment.
        /// </summary>
        private CustomerMasterLocal selectedCustomer;
        public CustomerMasterLocal SelectedCustomer
        {
            get
            {
                return selectedCustomer;
            }
            set
            {
                this.selectedCustomer = value;
                OnPropertyChanged("SelectedCustomer");
            }
        }
        private ObservableCollection<BillTransaction> billTransactionList;
        public ObservableCollection<BillTransaction> BillTransactionList
        {
            get
            {
                return billTransactionList;
            }
            set
            {
                if (billTransactionList != value)
                {
                    billTransactionList = value;
                    OnPropertyChanged("BillTransactionList");
                }
            }
        }
        /// <summary>
        /// The popup's entry grid and change field are bound to these; both stay on.
        /// </summary>
        public bool NetworkBluetoothPrinterEnabled { get; set; } = true;
        public bool NetworkPrinterEnable { get; set; } = true;
        #endregion

        #region Constructor
        /// <summary>
        /// strTotal is parsed with Convert.ToDecimal, which throws for text that is not a number.
        /// The outer catch then swallows the exception, and DirectTenderCommand stays unassigned
        /// because it is created after the parsing.
        /// </summary>
        public DirectPayPopupModel(string strTotal, ObservableCollection<CartItem> lstSelectedItems, ObservableCollection<CartItem> lstVoidItems, CustomerMasterLocal selecteCustomer)
        {
            try
            {
                PaymentItems = lstSelectedItems;
                this.SelectedCustomer = selecteCustomer;
                TotalAmount = Convert.ToDecimal(strTotal);
                TotalEnterValue = Convert.ToDecimal(strTotal);
                Sum = Convert.ToDecimal(strTotal);
                CashReceived = Convert.ToDecimal(strTotal);
                BalanceAmount = Convert.ToDecimal(strTotal);
                TenderButtonEnable = true;
                // Builds the payment view model that performs the real tender. Its balance is set
                // to zero here, since the single cash line built below covers the total.
                FlexiSalesPaymentModel VM = new FlexiSalesPaymentModel(strTotal.ToString(), lstSelectedItems, lstVoidItems, selecteCustomer);
                // Looks up the cash payment mode by a case-insensitive name match; if none is
                // named "cash", varPayData is null and the tender command's catch reports it.
                PaymentModeLocal varPayData = FlexiLocalDBController.PaymentModesList.Where(a => a.Name.ToLower() == "cash").FirstOrDefault();
                VM.BalanceAmount = 0.00M;
                // The command captures strTotal, VM and varPayData from construction, so every
                // tender from this popup uses the same payment view model and the same cash mode.
                DirectTenderCommand = new Command(async () =>
                 {
                     try
                     {
                         if (!string.IsNullOrWhiteSpace(CashReceived.ToString()))
                         {
                             TenderButtonEnable = false;
                             // The bill amount is the total plus the change handed back, which is
                             // the cash actually received. A total of 95 with a change of 5 gives
                             // Amount "100.00" and TenderChange "5.00". With no change,
                             // TenderChange is "0".
                             var amount = Convert.ToDecimal(strTotal) + Convert.ToDecimal(ChangeBalance);
                             BillTransaction billTransaction = new BillTransaction();
                             billTransaction.BillType = varPayData.Code;
                             billTransaction.BillName = "Cash";
                             billTransaction.CurrencyCode = varPayData.CurrCode;
                             billTransaction.CardNo = "0";
                             billTransaction.DeleteFontIcon = "\uF014";
                             billTransaction.Amount = amount.ToString("0.00");
                             billTransaction.TenderChange = ChangeBalance > 0 ? ChangeBalance.ToString("0.00") : "0"; ;
                             // CashReceived starts equal to the total, so tendering without
                             // editing the entry passes this check. A smaller value shows an alert
                             // and records nothing.
                             if (CashReceived >= TotalAmount)
                             {
                                 VM.BillTransactionList.Add(billTransaction);
                                 VM.TenderChangeAmount = ChangeBalance;
                                 VM.TenderCommand.Execute(null);
                                 // Popups close only after the payment view model's tender command
                                 // has been started.
                                 await PopupNavigation.Instance.PopAllAsync(true);

                             }
                             else
                             {
                                 pv.PopupAlertMethod("Oops", "Entered Amount is Lessthan Tendered Amount.Please Check Once.", "Return");
                             }
                             TenderButtonEnable = true;
                         }
                         else
                         {
                             pv.PopupAlertMethod("Info", "Entry Is Empty.Check Once", "Return");
                             TenderButtonEnable = true;
                         }
                     }
                     catch (Exception ex)
                     {
                         pv.PopupAlertMethod("Failed", "Unable to tender due to " + ex.Message, "Return");
                         TenderButtonEnable = true;
                     }
                 });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Sums PromoPrice minus SelectedItemPrice over items whose PromoPrice is not blank, and
        /// strTotal plays no part. For a PromoPrice of "120" and a price of 100, the saving is 20.
        /// A parse failure ends the loop and returns whatever was summed so far, and a null list
        /// returns 0.
        /// </summary>
        public decimal SavedItemsPrice(string strTotal, ObservableCollection<CartItem> lstItems)
        {
            decimal savedPrice = 0M;

            try
            {
                foreach (CartItem c in lstItems.Where(a => !string.IsNullOrWhiteSpace(a.PromoPrice)).ToList())
                {
                    savedPrice = savedPrice + (Convert.ToDecimal(c.PromoPrice) - c.SelectedItemPrice);
                }
            }
            catch (Exception ex)
            {
                return savedPrice;
            }
            return savedPrice;
        }

        /// <summary>
        /// For each cart item, loads its multi-price record by MultiPriceId and adds MRP times
        /// ItemCount minus ItemPrice, but only when MRP exceeds SalePrice. An MRP of 50, a count of
        /// 2 and an ItemPrice of 90 add 10, while items whose MRP does not exceed the sale price
        /// add nothing. Any exception returns the sum reached so far.
        /// </summary>
        public decimal SavedItemsMRPPrice(string strTotal, ObservableCollection<CartItem> lstItems)
        {
            decimal savedPrice = 0M;

            try
            {
                foreach (CartItem c in lstItems.ToList())
                {
                    var c1 = FlexiLocalDBController.Instance.GetSkuMulutiPriceSingle(c.MultiPriceId);
                    if (Convert.ToDecimal(c1.MRP) > Convert.ToDecimal(c1.SalePrice))
                        savedPrice = savedPrice + ((Convert.ToDecimal(c1.MRP) * Convert.ToDecimal(c.ItemCount)) - Convert.ToDecimal(c.ItemPrice));
                }
            }
            catch (Exception ex)
            {
                return savedPrice;
            }
            return savedPrice;
        }
        #endregion

        #region ICommand
        /// <summary>
        /// Bound to the popup's tender action and set once by the constructor.
        /// </summary>
        public Command DirectTenderCommand { get; set; }
        #endregion ICommand
    }
}
