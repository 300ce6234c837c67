namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Customer search popup (AddSearchCustmerPopup): its busy and button states.
    /// </summary>
    public class AddCustomerViewModel : ViewModelBase
    {
        bool runSpinnerED;
        bool buttonEnDB = true;

        public bool RunSpinnerED { get { return runSpinnerED; } set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); } }
        public bool ButtonEnDB { get { return buttonEnDB; } set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); } }
    }
}
