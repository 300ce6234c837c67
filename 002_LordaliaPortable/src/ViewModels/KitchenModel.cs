/*
 * Holds one kitchen's printer settings as bindable properties. These are a name, an on switch,
 * enable flags for network, Bluetooth and USB printers, an address and port or a device name for
 * each, and a flag for test printing. Each setter raises OnPropertyChanged with its own property
 * name. No setter checks its value or links one flag to another.
 */
namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// One kitchen's printer row of the kitchen printer settings: which printer kind is on and its
    /// address.
    /// </summary>
    public class KitchenModel : ViewModelBase
    {
        /// <summary>
        /// Address, port and device names are kept as strings exactly as set, and nothing here
        /// parses them or checks their range.
        /// </summary>
        string kichenName, kitchNetworkPrinterAddress, kitchNetworkPrinterPort, kitchBluetoothPrinter, kitchUsbPrinter;
        /// <summary>
        /// Every flag starts false, so a new row has all printers off and test printing unavailable
        /// until they are set.
        /// </summary>
        bool kichenSwitchPrinter, kichenNetworkPrinterEnable, kichenBluetoothPrinterEnable, kichenUsbPrinterEnable, testPrintEnability;

        public string KichenName { get { return kichenName; } set { kichenName = value; OnPropertyChanged("KichenName"); } }
        public bool KichenSwitchPrinter { get { return kichenSwitchPrinter; } set { kichenSwitchPrinter = value; OnPropertyChanged("KichenSwitchPrinter"); } }
        public string KitchNetworkPrinterAddress { get { return kitchNetworkPrinterAddress; } set { kitchNetworkPrinterAddress = value; OnPropertyChanged("KitchNetworkPrinterAddress"); } }
        public string KitchNetworkPrinterPort { get { return kitchNetworkPrinterPort; } set { kitchNetworkPrinterPort = value; OnPropertyChanged("KitchNetworkPrinterPort"); } }
        public string KitchBluetoothPrinter { get { return kitchBluetoothPrinter; } set { kitchBluetoothPrinter = value; OnPropertyChanged("KitchBluetoothPrinter"); } }
        public string KitchUsbPrinter { get { return kitchUsbPrinter; } set { kitchUsbPrinter = value; OnPropertyChanged("KitchUsbPrinter"); } }
        public bool KichenNetworkPrinterEnable { get { return kichenNetworkPrinterEnable; } set { kichenNetworkPrinterEnable = value; OnPropertyChanged("KichenNetworkPrinterEnable"); } }
        public bool KichenBluetoothPrinterEnable { get { return kichenBluetoothPrinterEnable; } set { kichenBluetoothPrinterEnable = value; OnPropertyChanged("KichenBluetoothPrinterEnable"); } }
        public bool KichenUsbPrinterEnable { get { return kichenUsbPrinterEnable; } set { kichenUsbPrinterEnable = value; OnPropertyChanged("KichenUsbPrinterEnable"); } }
        public bool TestPrintEnability { get { return testPrintEnability; } set { testPrintEnability = value; OnPropertyChanged("TestPrintEnability"); } }
    }
}
