/*
 * Loads the bill printer settings from the tenant record into bindable fields, lets the user pick
 * a printer type and its details, and either saves them back to that record or sends a short test
 * slip. SelectedPrinter is the hub: its setter enables the network or Bluetooth fields,
 * SwitchPrinter sets it, and Save and TEST read the enable flags it leaves. Both commands call
 * Validate first, which also parses the port they use. The test slip takes the company and
 * location from static state of FlexiLocalDBController.
 */
using Lordalia.Portable.DB;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Interface;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Bill printer settings: printer type ("n" network, "b" Bluetooth, "u" USB), columns and the
    /// printer's address, saved in the tenant record; TEST prints a slip on the printer as entered.
    /// </summary>
    public class SettingViewModel : ViewModelBase
    {
        Popup_ViewModel pv = new Popup_ViewModel();
        string selectedPrinter, selectedPrinterColumn, selectedPrinterColumnUsb, networkPrinter, networkPrinterPort, bluetoothPrinter;
        bool networkPrinterEnable, bluetoothPrinterEnable, isPickerEnabled, switchPrinter, networkRadio, networkCircle, usbRadio, usbCircle, networkBluetoothPrinterEnabled, usbPrinterEnabled;
        int selectedItemIndex = -1;

        /// <summary>
        /// The first letter of each entry, lower-cased, is the type code stored in the tenant
        /// record: "n", "b" or "u".
        /// </summary>
        public List<string> PrinterTypesList { get; set; } = new List<string> { "Network", "Bluetooth", "USB" };
        public List<string> PrinterColumnList { get; set; } = new List<string> { "30", "40" };
        public List<string> PrinterColumnListUsb { get; set; } = new List<string> { "30", "40" };
        // The paired Bluetooth printers, from the head's BluetoothAdapter.
        public ObservableCollection<string> ListOfDevices { get; set; } = new ObservableCollection<string>(DependencyService.Get<IBluetooth>().PairedDevices());

        public string SelectedPrinter
        {
            get { return selectedPrinter; }
            set
            {
                selectedPrinter = value;
                // "USB" clears both flags, which is how the test print and Validate recognise a
                // USB choice.
                NetworkPrinterEnable = value == "Network";
                BluetoothPrinterEnable = value == "Bluetooth";
                OnPropertyChanged("SelectedPrinter");
            }
        }
        public bool SwitchPrinter
        {
            get { return switchPrinter; }
            // The switch can only choose Bluetooth or Network; USB is reached through
            // SelectedPrinter alone.
            set { switchPrinter = value; SelectedPrinter = value ? "Bluetooth" : "Network"; OnPropertyChanged("SwitchPrinter"); }
        }
        public string SelectedPrinterColumn { get { return selectedPrinterColumn; } set { selectedPrinterColumn = value; OnPropertyChanged("SelectedPrinterColumn"); } }
        public string SelectedPrinterColumnUsb { get { return selectedPrinterColumnUsb; } set { selectedPrinterColumnUsb = value; OnPropertyChanged("SelectedPrinterColumnUsb"); } }
        public string NetworkPrinter { get { return networkPrinter; } set { networkPrinter = value; OnPropertyChanged("NetworkPrinter"); } }
        public string NetworkPrinterPort { get { return networkPrinterPort; } set { networkPrinterPort = value; OnPropertyChanged("NetworkPrinterPort"); } }
        public string BluetoothPrinter { get { return bluetoothPrinter; } set { bluetoothPrinter = value; OnPropertyChanged("BluetoothPrinter"); } }
        public int SelectedItemIndex { get { return selectedItemIndex; } set { selectedItemIndex = value; OnPropertyChanged("SelectedItemIndex"); } }
        public bool NetworkPrinterEnable { get { return networkPrinterEnable; } set { networkPrinterEnable = value; OnPropertyChanged("NetworkPrinterEnable"); } }
        public bool BluetoothPrinterEnable { get { return bluetoothPrinterEnable; } set { bluetoothPrinterEnable = value; OnPropertyChanged("BluetoothPrinterEnable"); } }
        public bool IsPickerEnabled { get { return isPickerEnabled; } set { isPickerEnabled = value; OnPropertyChanged("IsPickerEnabled"); } }
        public bool NetworkRadio { get { return networkRadio; } set { networkRadio = value; OnPropertyChanged("NetworkRadio"); } }
        public bool NetworkCircle { get { return networkCircle; } set { networkCircle = value; OnPropertyChanged("NetworkCircle"); } }
        public bool UsbRadio { get { return usbRadio; } set { usbRadio = value; OnPropertyChanged("UsbRadio"); } }
        public bool UsbCircle { get { return usbCircle; } set { usbCircle = value; OnPropertyChanged("UsbCircle"); } }
        public bool NetworkBluetoothPrinterEnabled { get { return networkBluetoothPrinterEnabled; } set { networkBluetoothPrinterEnabled = value; OnPropertyChanged("NetworkBluetoothPrinterEnabled"); } }
        public bool UsbPrinterEnabled { get { return usbPrinterEnabled; } set { usbPrinterEnabled = value; OnPropertyChanged("UsbPrinterEnabled"); } }
        public ICommand SavePrinterCommand { get; set; }
        public ICommand TestPrintCommand { get; set; }

        public SettingViewModel()
        {
            var tenantInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
            // Matches the stored code against the first letters, so "b" selects "Bluetooth"; a
            // null or unknown code matches nothing and leaves SelectedPrinter null with both field
            // groups disabled.
            SelectedPrinter = PrinterTypesList.Find(t => t.Substring(0, 1).ToLower() == (tenantInfo.PrinterType ?? "").ToLower());
            SelectedPrinterColumn = tenantInfo.PrinterColumn;
            NetworkPrinter = tenantInfo.NetworkPrinterAddress;
            // A stored port of 0 is shown as an empty box rather than "0".
            NetworkPrinterPort = tenantInfo.NetworkPrinterPort == 0 ? "" : tenantInfo.NetworkPrinterPort.ToString();
            BluetoothPrinter = tenantInfo.BultoothAddress;
            IsPickerEnabled = true;
            NetworkRadio = true;
            UsbCircle = true;
            NetworkBluetoothPrinterEnabled = true;

            SavePrinterCommand = new Command(async () =>
            {
                int port = 0;
                // port is filled by Validate and is 0 when the port text does not parse.
                if (!Validate(ref port))
                {
                    return;
                }
                try
                {
                    // The record is read fresh so its other fields are saved unchanged.
                    var info = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                    // Validate has already rejected a blank SelectedPrinter, so Substring(0, 1)
                    // has a character to take.
                    info.PrinterType = SelectedPrinter.Substring(0, 1).ToLower();
                    info.PrinterColumn = SelectedPrinterColumn;
                    info.NetworkPrinterAddress = NetworkPrinter;
                    // Saved for every type; for Bluetooth or USB an unparsable port arrives here
                    // as 0.
                    info.NetworkPrinterPort = port;
                    // Address fields for the types not chosen are saved as they stand, not
                    // cleared.
                    info.BultoothAddress = BluetoothPrinter;
                    FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(info);
                    await PopupNavigation.Instance.PopAllAsync(true);
                    pv.PopupAlertMethod("Success", "Printer settings saved successfully", "Return");
                }
                catch (Exception ex)
                {
                    pv.PopupAlertMethod("Failed", "Unable Save due to " + ex.Message, "Return");
                }
            });

            TestPrintCommand = new Command(async () =>
            {
                int port = 0;
                if (!Validate(ref port))
                {
                    return;
                }
                try
                {
                    // Anything other than "30", including no choice, prints at 40 columns.
                    int columns = SelectedPrinterColumn == "30" ? 30 : 40;
                    var printerAlignment = new PrinterAlignments();
                    var text = new StringBuilder();
                    // Uses the static tenantInfo and UserInfo, not the record the form was loaded
                    // from.
                    text.Append(printerAlignment.AlignCentre(FlexiLocalDBController.tenantInfo.CompanyName, columns) + Environment.NewLine);
                    text.Append(printerAlignment.AlignCentre(FlexiLocalDBController.UserInfo.LocName, columns) + Environment.NewLine);
                    text.Append(printerAlignment.AlignCentre("Test " + SelectedPrinter + " Printer", columns) + Environment.NewLine);
                    string message;
                    // Network and Bluetooth print with the values as entered on the form, before
                    // any Save; the remaining case, USB, needs no address and is the only awaited
                    // call.
                    if (NetworkPrinterEnable)
                        message = DependencyService.Get<IPrinter>().Print(NetworkPrinter, port, text.ToString());
                    else if (BluetoothPrinterEnable)
                        message = DependencyService.Get<IBluetooth>().Bluetooth(BluetoothPrinter, text.ToString());
                    else
                        message = await DependencyService.Get<IPrinter>().PrintUSBPrinter(text.ToString());
                    // The printer services report success with the exact string "success"; any
                    // other text is their error and is shown as it is.
                    if (message != "success")
                    {
                        pv.PopupAlertMethod("Error", "Unable to do test print due to " + message, "Return");
                    }
                }
                catch (Exception ex)
                {
                    pv.PopupAlertMethod("Error", "Unable to do test print due to " + ex.Message, "Return");
                }
            });
        }

        /// <summary>
        /// A printer type is chosen, and a network printer has its address and a numeric port, a
        /// Bluetooth printer its name; otherwise the required message is shown.
        /// </summary>
        bool Validate(ref int port)
        {
            // Checked first because the later rules depend on which type is chosen.
            if (string.IsNullOrWhiteSpace(SelectedPrinter))
            {
                pv.PopupAlertMethod("Required", "Please select printer type", "Return");
                return false;
            }
            // Parsed for every type so the caller always receives a port; for example "9100" gives
            // 9100, while "abc" gives false with port 0, which blocks only a network printer.
            bool portNumber = int.TryParse(NetworkPrinterPort, out port);
            if (NetworkPrinterEnable && (string.IsNullOrWhiteSpace(NetworkPrinter) || !portNumber))
            {
                pv.PopupAlertMethod("Required", "Printer address and printer port required", "Return");
                return false;
            }
            // The name must match a paired device; only a blank name is rejected here.
            if (BluetoothPrinterEnable && string.IsNullOrWhiteSpace(BluetoothPrinter))
            {
                pv.PopupAlertMethod("Required", "Bluetooth printer field required, printer need to pair with device and provide same printer name", "Return");
                return false;
            }
            return true;
        }
    }
}
