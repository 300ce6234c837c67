/*
 * Builds one editable row per locally stored kitchen printer, in the order the local database
 * returns them, and writes the rows back onto those same printer records when Save runs. Each
 * row's switch picks which of its three address fields is editable, through ShowPrinterFields,
 * both when the row is built and whenever the switch changes. Save turns each row's switch and
 * address into the printer's type code, stores the whole list in one update, closes all popups and
 * reports the result.
 */
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Kitchen (KOT) printer settings: one row per kitchen section of KitchenPrinterLocal. The row
    /// switch off means a network printer; on means Bluetooth, or USB on Windows.
    /// </summary>
    public class KitchenPrintViewmodel : ViewModelBase
    {
        /// <summary>
        /// Shows the success and failure alerts after Save.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// Kept from the constructor so Save updates the same records it read, index for index with
        /// ItemList.
        /// </summary>
        List<KitchenPrinterLocal> printers;
        ObservableCollection<KitchenModel> itemList = new ObservableCollection<KitchenModel>();
        bool saveButtonEnability;

        public ObservableCollection<KitchenModel> ItemList { get { return itemList; } set { itemList = value; OnPropertyChanged("ItemList"); } }
        public bool SaveButtonEnability { get { return saveButtonEnability; } set { saveButtonEnability = value; OnPropertyChanged("SaveButtonEnability"); } }
        public ICommand SavePrinterCommand { get; set; }

        public KitchenPrintViewmodel()
        {
            SaveButtonEnability = true;
            // Rows follow printers by position; Save writes each row back to its printer.
            printers = FlexiLocalDBController.Instance.GetKitchenPrintersLocal();
            foreach (var printer in printers)
            {
                var row = new KitchenModel
                {
                    KichenName = printer.KitchenName,
                    KitchNetworkPrinterAddress = printer.NetworkPrinterAddress,
                    KitchNetworkPrinterPort = printer.PortNumber,
                    KitchBluetoothPrinter = printer.BluetoothPrinterName,
                    KitchUsbPrinter = printer.UsbPrinterName,
                    TestPrintEnability = true
                };
                // Subscribed before the switch is set below, so a change to KichenSwitchPrinter,
                // from the user or from the load, re-runs the field choice for this row.
                row.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == "KichenSwitchPrinter")
                        ShowPrinterFields(row);
                };
                row.KichenSwitchPrinter = printer.PrinterType == "b" || printer.PrinterType == "u";
                // Called directly as well, so the fields are set even when assigning the switch
                // raises no change.
                ShowPrinterFields(row);
                ItemList.Add(row);
            }

            SavePrinterCommand = new Command(async () =>
            {
                try
                {
                    for (int i = 0; i < printers.Count; i++)
                    {
                        var row = ItemList[i];
                        // Switch on gives "u" on UWP and "b" on other platforms; switch off gives
                        // "n" only when an address is entered. For example, off with an address
                        // gives "n", and off with a blank address leaves the printer with no type.
                        printers[i].PrinterType = row.KichenSwitchPrinter ? (Device.RuntimePlatform == Device.UWP ? "u" : "b")
                            : string.IsNullOrWhiteSpace(row.KitchNetworkPrinterAddress) ? null : "n";
                        // All three printer fields are written whatever the type, so the unused
                        // ones keep what the row holds.
                        printers[i].NetworkPrinterAddress = row.KitchNetworkPrinterAddress;
                        printers[i].PortNumber = row.KitchNetworkPrinterPort;
                        printers[i].BluetoothPrinterName = row.KitchBluetoothPrinter;
                        printers[i].UsbPrinterName = row.KitchUsbPrinter;
                    }
                    FlexiLocalDBController.Instance.UpdateKitchenPrintersLocal(printers);
                    // Closes the settings popup before the alert opens.
                    await PopupNavigation.Instance.PopAllAsync(true);
                    pv.PopupAlertMethod("Success", "Kitchen printer settings saved successfully", "Return");
                }
                catch (Exception ex)
                {
                    // The message of whatever threw is shown; the rows stay as edited, so Save can
                    // be run again.
                    pv.PopupAlertMethod("Failed", "Unable Save due to " + ex.Message, "Return");
                }
            });
        }

        void ShowPrinterFields(KitchenModel row)
        {
            // Exactly one field is enabled per row: switch off enables network, and switch on
            // enables USB on UWP and Bluetooth on every other platform.
            row.KichenNetworkPrinterEnable = !row.KichenSwitchPrinter;
            row.KichenBluetoothPrinterEnable = row.KichenSwitchPrinter && Device.RuntimePlatform != Device.UWP;
            row.KichenUsbPrinterEnable = row.KichenSwitchPrinter && Device.RuntimePlatform == Device.UWP;
        }
    }
}
