using Lordalia.Portable.SqliteModel;
using System.ComponentModel;

namespace Lordalia.Portable.Response
{
    /// <summary>
    /// A payment mode as the payment screens list it, with the amount typed against it.
    /// </summary>
    public class PaymentModeResponse : PaymentModeLocal, INotifyPropertyChanged
    {
        string paymentTypeTotal;
        public string PaymentTypeTotal { get { return paymentTypeTotal; } set { paymentTypeTotal = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PaymentTypeTotal))); } }
        public string CurrencyType { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
