/*
 * Holds one payment mode's line of the end-of-day screen. EODViewModel reads Sales and Counter
 * from each row and writes Difference back whenever Counter changes.
 */
namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// One payment mode's row of the end-of-day count: the takings, the counted amount and their
    /// difference.
    /// </summary>
    public class EODValues : ViewModelBase
    {
        string paymentCode, paymentName, counter;
        decimal sales, difference;
        bool displaySales, displayDenomination, counterED;

        public string PaymentCode { get { return paymentCode; } set { paymentCode = value; OnPropertyChanged("PaymentCode"); } }
        public string PaymentName { get { return paymentName; } set { paymentName = value; OnPropertyChanged("PaymentName"); } }
        public decimal Sales { get { return sales; } set { sales = value; OnPropertyChanged("Sales"); } }
        /// <summary>
        /// Kept as the typed text. EODViewModel parses it and treats non-numeric text as zero, so
        /// Counter "950" against Sales 1000 gives Difference -50.
        /// </summary>
        public string Counter { get { return counter; } set { counter = value; OnPropertyChanged("Counter"); } }
        /// <summary>
        /// Never computed here; only EODViewModel's handler and direct assignments change it.
        /// </summary>
        public decimal Difference { get { return difference; } set { difference = value; OnPropertyChanged("Difference"); } }
        public bool DisplaySales { get { return displaySales; } set { displaySales = value; OnPropertyChanged("DisplaySales"); } }
        public bool DisplayDenomination { get { return displayDenomination; } set { displayDenomination = value; OnPropertyChanged("DisplayDenomination"); } }
        public bool CounterED { get { return counterED; } set { counterED = value; OnPropertyChanged("CounterED"); } }
    }
}
