namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// The quantity keypad for a weighed item: its keys are locked once the scale sends a weight.
    /// </summary>
    public class WeighnKeyboardModel : QtyOverrideKeyBoardViewModel
    {
        bool weighnKeysenabledisable, disableOkButton = true;

        public bool WeighnKeysenabledisable { get { return weighnKeysenabledisable; } set { weighnKeysenabledisable = value; OnPropertyChanged("WeighnKeysenabledisable"); } }
        /// <summary>
        /// Bound to the OK button's IsEnabled.
        /// </summary>
        public bool DisableOkButton { get { return disableOkButton; } set { disableOkButton = value; OnPropertyChanged("DisableOkButton"); } }

        /// <summary>
        /// OK adds the weighed line as a decimal item (StaticCartItem at the weight).
        /// </summary>
        public WeighnKeyboardModel()
        {
            OkMessage = "SendDecimalItem";
        }
    }
}
