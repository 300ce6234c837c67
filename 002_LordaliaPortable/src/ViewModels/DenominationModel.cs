/*
 * A bindable model for one denomination row. Setting the count recomputes the row total as count
 * times value and raises change notifications for both. Each new total then broadcasts an
 * "UpdateCounter" message so that other listeners can react. The code, name and id setters ignore
 * null.
 */
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels


{
    public class DenominationModel : ViewModelBase
    {
        decimal denomiCounter;
        decimal denomiValue;
        string paymentCode;
        string paymentName;
        string denominationId;
        decimal denominationResult;

        public decimal DenomiCounter
        {
            set
            {
                try
                {
                    denomiCounter = value;
                    // Uses the current DenomiValue, so DenomiValue must be set before the count:
                    // value 20 and count 3 give 60. Changing DenomiValue later does not recompute
                    // the total.
                    DenominationResult = denomiCounter * DenomiValue;
                    OnPropertyChanged(nameof(DenomiCounter));
                    // The DenominationResult setter has already raised this, so it fires twice per
                    // count change.
                    OnPropertyChanged(nameof(DenominationResult));

                }
                catch (System.Exception)
                {
                }

            }
            get => denomiCounter;
        }
        public decimal DenomiValue
        {
            set
            {
                denomiValue = value;
                OnPropertyChanged(nameof(DenomiValue));
            }
            get => denomiValue;
        }
        public string PaymentCode
        {
            set
            {
                // A null assignment keeps the previous code and raises no notification.
                if (value != null)
                {
                    paymentCode = value;
                    OnPropertyChanged(nameof(PaymentCode));
                }

            }
            get => paymentCode;
        }
        public string PaymentName
        {
            set
            {
                if (value != null)
                {
                    paymentName = value;
                    OnPropertyChanged(nameof(PaymentName));
                }

            }
            get => paymentName;
        }
        public string DenominationId
        {
            set
            {
                if (value != null)
                {
                    denominationId = value;
                    OnPropertyChanged(nameof(DenominationId));
                }

            }
            get => denominationId;
        }
        public decimal DenominationResult
        {
            set
            {
                try
                {
                    denominationResult = value;
                    OnPropertyChanged(nameof(DenominationResult));
                    // Sent with "ThisApp" as sender on every assignment, even when the total is
                    // unchanged.
                    MessagingCenter.Send<string, string>("ThisApp", "UpdateCounter", "Update");

                }
                catch (System.Exception)
                {
                }

            }
            get => denominationResult;
        }
    }
}
