/*
 * Holds the payment summary for a bill: the discount against the pre-discount total, item and
 * payment counts, the payments entered so far, and the amount still due. The constructor copies
 * the given transactions into its own collection and computes the balance as the bill total minus
 * the sum of their amounts. OnDelete removes one transaction and repeats that calculation. The
 * balance line is shown only while the difference is above zero.
 */
using Lordalia.Portable.DB;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// PaymentSummaryModel
    /// </summary>
    public class PaymentSummaryModel : ViewModelBase
	{
        private Popup_ViewModel pv = new Popup_ViewModel();
        private FlexiDBController Manager;
        /// <summary>
        /// TotalItemCount
        /// </summary>
        private int _totalItemCount;
		/// <summary>
		/// Number of cart items passed to the constructor.
		/// </summary>
		public int TotalItemCount { get { return _totalItemCount; } set { _totalItemCount = value; OnPropertyChanged("TotalItemCount"); } }
        /// <summary>
        /// CurrencyType
        /// </summary>
        string currencyType;
        public string CurrencyType { get { return currencyType; } set { if (currencyType != value) { currencyType = value; OnPropertyChanged("CurrencyType"); } } }
        /// <summary>
        /// TotalPayItemCount
        /// </summary>
        private int _totalPayItemCount;
		/// <summary>
		/// Number of payment transactions passed to the constructor.
		/// </summary>
		public int TotalPayItemCount { get { return _totalPayItemCount; } set { _totalPayItemCount = value; OnPropertyChanged("TotalPayItemCount"); } }
        /// <summary>
        /// TenderTotalAmount
        /// </summary>
        private decimal tenderTotalAmount;
        /// <summary>
        /// The bill total after discount, parsed from strTotal; the balance is always measured
        /// against it.
        /// </summary>
        public decimal TenderTotalAmount { get { return tenderTotalAmount; } set { if (tenderTotalAmount != value) { tenderTotalAmount = value; OnPropertyChanged("TenderTotalAmount"); } } }
        /// <summary>
        /// BillName
        /// </summary>
        string billName;
        public string BillName
        {
            get { return billName; }
            set
            {
                this.billName = value;
                OnPropertyChanged("BillName");
            }
        }
        /// <summary>
        /// DiscountLabel
        /// </summary>
        string discountLabel;
        public string DiscountLabel
        {
            get { return discountLabel; }
            set
            {
                this.discountLabel = value;
                OnPropertyChanged("DiscountLabel");
            }
        }
        /// <summary>
        /// BeforeDiscount
        /// </summary>
        string beforeDiscount;
        public string BeforeDiscount
        {
            get { return beforeDiscount; }
            set
            {
                this.beforeDiscount = value;
                OnPropertyChanged("BeforeDiscount");
            }
        }
        /// <summary>
        /// DiscountLabelVisibility
        /// </summary>
        bool discountLabelVisibility;
        public bool DiscountLabelVisibility
        {
            get { return this.discountLabelVisibility; }
            set
            {
                discountLabelVisibility = value;
                OnPropertyChanged("DiscountLabelVisibility");
            }
        }
        /// <summary>
        /// Amount
        /// </summary>
        string amount;
        public string Amount
        {
            get { return amount; }
            set
            {
                this.amount = value;
                OnPropertyChanged("Amount");
            }
        }
        /// <summary>
        /// DeleteFontIcon
        /// </summary>
        string deleteFontIcon;
        public string DeleteFontIcon
        {
            get { return deleteFontIcon; }
            set
            {
                this.deleteFontIcon = value;
                OnPropertyChanged("DeleteFontIcon");
            }
        }
        /// <summary>
        /// BalanceAmountVisible
        /// </summary>
        bool balanceAmountVisible;
        public bool BalanceAmountVisible
        {
            get { return this.balanceAmountVisible; }
            set
            {
                this.balanceAmountVisible = value;
                OnPropertyChanged("BalanceAmountVisible");
            }
        }
        /// <summary>
        /// BalanceAmount
        /// </summary>
        decimal balanceAmount;
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set
            {
                if (balanceAmount != value)
                {
                    balanceAmount = value;
                    OnPropertyChanged("BalanceAmount");
                }
            }
        }

        /// <summary>
        /// The Back button is bound to this; it stays enabled.
        /// </summary>
        public bool ButtonEnDB { get; set; } = true;
        #region Bill Transactions Field
        /// <summary>
        /// BillTransactionList
        /// </summary>
        ObservableCollection<BillTransaction> billTransactionList;
        public ObservableCollection<BillTransaction> BillTransactionList
        {
            get { return billTransactionList; }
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
        /// OnDelete
        /// </summary>
        /// <param name="item"></param>
        public void OnDelete(BillTransaction item)
        {
            // Removes the given transaction by reference, then recomputes the balance. A balance
            // of zero or less leaves BalanceAmountVisible and BalanceAmount as they were. A
            // non-numeric Amount makes the sum throw after the removal, and the catch keeps the
            // shortened list.
            try { 
           
            var billItem = BillTransactionList.Where(a => a.BillType.ToLower() == item.BillType.ToLower()).FirstOrDefault();
            var index = BillTransactionList.IndexOf(billItem);

                BillTransactionList.Remove(item);

            decimal totalEntered = BillTransactionList.Sum(a => Convert.ToDecimal(a.Amount));
            decimal decBalance = TenderTotalAmount - totalEntered;

            // With a total of 500 and one remaining payment of 200, the balance of 300 is shown.
            if (decBalance > 0)
            {
                    BalanceAmountVisible = true;
                    BalanceAmount = decBalance;
            }
            }
            catch (Exception ex)
            {

            }
        }

        #endregion


        /// <summary>
        /// This method used to initialize bill payment summary details
        /// </summary>
        /// <param name="strTotal">total amount</param>
        /// <param name="lstSelectedItems"> lstSelectedItems</param>
        /// <param name="listTran"> bill transaction list</param>
        public PaymentSummaryModel(string strTotal, ObservableCollection<CartItem> lstSelectedItems, ObservableCollection<BillTransaction> listTran,decimal decDiscAmount)
        {
            try
            {
                CurrencyType = App.CurrencyType;
                // The discount line shows only for a positive discount amount.
                DiscountLabelVisibility = (decDiscAmount > 0) ? true : false;
                DiscountLabel = decDiscAmount.ToString("0.00");
                // The pre-discount figure adds the discount back. A total of "500" and a discount
                // of 50 give "550.00".
                BeforeDiscount = (decDiscAmount + Convert.ToDecimal(strTotal)).ToString("0.00");
                // The transactions go into a new collection, so removals made by OnDelete leave
                // the caller's collection unchanged.
                this.BillTransactionList = new ObservableCollection<BillTransaction>();
                foreach (BillTransaction item in listTran)
                {
                    this.BillTransactionList.Add((item));
                }

                this.TotalItemCount = lstSelectedItems.Count();
                this.TotalPayItemCount = listTran.Count();
                TenderTotalAmount = Convert.ToDecimal(strTotal);
                // Payments of "200" and "150" against a total of 500 leave 150 due and shown.
                // Payments summing to 500 or more leave the balance hidden at 0.
                decimal totalEntered = BillTransactionList.Sum(a => Convert.ToDecimal(a.Amount));
                decimal decBalance = TenderTotalAmount-totalEntered;
                if (decBalance > 0)
                {
                    this.BalanceAmountVisible = true;
                    BalanceAmount = decBalance;
                }
            }
            catch (Exception ex)
            {
            }
        }

    }

}
