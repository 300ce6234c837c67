/*
 * Holds the cart items chosen for payment, together with a currency label, for a payment view. The
 * constructor stores the caller's collection reference rather than a copy.
 */
using System;
using System.Collections.ObjectModel;
using Lordalia.Portable.Helpers;
namespace Lordalia.Portable.ViewModels
{
    public class PaymentItemsModel : ViewModelBase
       
    {
        ObservableCollection<CartItem> paymentItems;
        public ObservableCollection<CartItem> PaymentItems
        {
            get { return paymentItems; }
            set
            {
                // This compares references, so assigning the same collection raises no
                // notification. Additions and removals inside the collection are reported by the
                // collection itself.
                if (paymentItems != value)
                {
                    paymentItems = value;
                    OnPropertyChanged("PaymentItems");
                }
            }
        }
        /// <summary>
        /// Read from App.CurrencyType at initialisation and again in the constructor. Later changes
        /// to App.CurrencyType are not picked up, and this property raises no change notification.
        /// </summary>
        public string CurrencyType { get; set; } = App.CurrencyType;
        public PaymentItemsModel(ObservableCollection<CartItem> lstSelectedItems)
        {
            try
            {
                CurrencyType = App.CurrencyType;
                PaymentItems = lstSelectedItems;
            }
            catch (Exception ex)
            {
            }
        }
    }
}
