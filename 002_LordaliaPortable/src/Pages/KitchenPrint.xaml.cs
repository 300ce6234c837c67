/*
 * Shows a popup bound to a KitchenPrintViewmodel and, when a kitchen's button is pressed, sends a
 * short test ticket to that kitchen's printer. Each button carries its own KitchenModel as
 * BindingContext, and Button_Clicked chooses the route from it. A network printer is used when
 * KichenSwitchPrinter is false. When it is true, Android uses a Bluetooth printer and Windows uses
 * a USB printer. Opening the popup, closing it and each Bluetooth or USB reply of "success" are
 * written to the audit log through the shared FlexiDBController.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Interface;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KitchenPrint : PopupPage
    {
        /// <summary>
        /// Shared database controller, taken in the constructor and passed to every AuditLog call
        /// on this page.
        /// </summary>
        FlexiDBController manager;
        public System.ComponentModel.INotifyPropertyChanged Model
        {
            get; set;
        }
        public KitchenPrint(KitchenPrintViewmodel model)
        {
            try
            {
                // Set before the audit call below, which needs the manager.
                manager = FlexiDBController.DefaultManager;
                AuditController.AuditLog("KOTReprint", "Opened KOTRePrint popup  with " + FlexiLocalDBController.UserInfo.DeviceInfo, manager);
                Model = model;
                // InitializeComponent builds the XAML first; BindingContext is set after it so the
                // bindings resolve against the view model.
                InitializeComponent();
                BindingContext = Model;
            }
            catch (Exception)
            {

            }
        }


        private void ClosePopUp(object sender, EventArgs e)
        {
            AuditController.AuditLog(" KitchenPrint", "Closed KitchenPrint popup  with " + FlexiLocalDBController.UserInfo.DeviceInfo, manager);
            // Pops every open popup, not only this one; the task is not awaited.
            PopupNavigation.Instance.PopAllAsync(true);
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Resolves to null if the BindingContext is not a KitchenPrintViewmodel; vm is only
            // used in the Bluetooth and USB branches.
            var vm = BindingContext as KitchenPrintViewmodel;
            KitchenModel kichen = (KitchenModel)((Button)sender).BindingContext;
            StringBuilder stringBuilder = new StringBuilder();
            PrinterAlignments printerAlignment = new PrinterAlignments();


            // The three checks below are independent ifs. False selects only the network route.
            // True selects Bluetooth on Android or USB on Windows, and on any other platform
            // nothing is printed.
            if (kichen.KichenSwitchPrinter.Equals(false))
            {
                // Both address and port must be non-blank before a network print is tried;
                // otherwise the Required alert is shown instead.
                if (!string.IsNullOrWhiteSpace(kichen.KitchNetworkPrinterAddress) && !string.IsNullOrWhiteSpace(kichen.KitchNetworkPrinterPort))
                {
                    #region Print Network Printer
                    try
                    {

                        IPrinter printer = DependencyService.Get<IPrinter>();
                        string targetIpAddress = kichen.KitchNetworkPrinterAddress;

                        // The header lines are centred in a 40-character line, so each ticket
                        // starts with company name, then location name.
                        stringBuilder.Append(printerAlignment.AlignCentre(FlexiLocalDBController.tenantInfo.CompanyName, 40));
                        stringBuilder.Append(Environment.NewLine);
                        stringBuilder.Append(printerAlignment.AlignCentre(FlexiLocalDBController.UserInfo.LocName, 40));
                        stringBuilder.Append(Environment.NewLine);
                        stringBuilder.Append(printerAlignment.AlignCentre("Test Network Printer with " + kichen.KitchNetworkPrinterAddress + " ", 40));
                        stringBuilder.Append(Environment.NewLine);
                        stringBuilder.Append(printerAlignment.AlignCentre("and port number " + kichen.KitchNetworkPrinterPort + " for " + kichen.KichenName, 40));
                        stringBuilder.Append(Environment.NewLine);

                        // Convert.ToInt32 throws FormatException for a non-numeric port such as
                        // "91a". The catch below turns that into the error alert. The returned
                        // message is not inspected on this route.
                        var message = printer.Print(targetIpAddress, Convert.ToInt32(kichen.KitchNetworkPrinterPort), stringBuilder.ToString());
                    }
                    catch (Exception ex)
                    {
                        // The alert task is not awaited, so the handler returns while the dialog
                        // is still showing.
                        Application.Current.MainPage.DisplayAlert("Error", "Unable to do test print due to " + ex.Message + "", "Return");
                    }
                    #endregion

                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("Required", "Printer address and printer port required", "Return");
                }
            }

            if (Device.OS == TargetPlatform.Android && kichen.KichenSwitchPrinter.Equals(true))
            {
                #region Print Bluetooth printer
                // The Bluetooth route needs the printer name, which must match a printer already
                // paired with the device.
                if (!string.IsNullOrWhiteSpace(kichen.KitchBluetoothPrinter))
                {
                    try
                    {
                        // Save stays disabled while a Bluetooth test runs and comes back on when
                        // it ends, whatever the reply.
                        vm.SaveButtonEnability = false;
                        stringBuilder.Append(printerAlignment.AlignCentre(FlexiLocalDBController.tenantInfo.CompanyName, 40));
                        stringBuilder.Append(Environment.NewLine);
                        stringBuilder.Append(printerAlignment.AlignCentre(FlexiLocalDBController.UserInfo.LocName, 40));
                        stringBuilder.Append(Environment.NewLine);
                        // These lines centre to 30 characters rather than 40, so they sit narrower
                        // than the header lines.
                        stringBuilder.Append(printerAlignment.AlignCentre("Test Bluettoth Printer for " + kichen.KichenName, 30));
                        stringBuilder.Append(Environment.NewLine);
                        stringBuilder.Append(printerAlignment.AlignCentre("With " + kichen.KitchBluetoothPrinter, 30));
                        stringBuilder.Append(Environment.NewLine);
                        IBluetooth bleservice = DependencyService.Get<IBluetooth>();
                        // Sends synchronously; only an exact "success" reply is audited, and any
                        // other reply passes silently.
                        var message = bleservice.Bluetooth(kichen.KitchBluetoothPrinter, stringBuilder.ToString());
                        if (message == "success")
                        {
                            AuditController.AuditLog("KitchenPrint", " Bluetooth print test Success ", manager);
                        }
                        vm.SaveButtonEnability = true;
                    }
                    catch (Exception ex)
                    {
                        Application.Current.MainPage.DisplayAlert("Error", "Unable to do test print due to " + ex.Message + "", "Return");
                        vm.SaveButtonEnability = true;
                    }
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("Required", "Bluetooth printer field required, printer need to pair with device and provide same printer name", "Return");
                }

                #endregion

            }
            // Unlike the Bluetooth route, no printer field is checked first; KitchUsbPrinter only
            // appears in the ticket text.
            if (Device.OS == TargetPlatform.Windows && kichen.KichenSwitchPrinter.Equals(true))
            {

                try
                {
                    // Save stays disabled while a USB test runs and comes back on when it ends,
                    // whatever the reply.
                    vm.SaveButtonEnability = false;
                    stringBuilder.Append(printerAlignment.AlignCentre(FlexiLocalDBController.tenantInfo.CompanyName, 40));
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(printerAlignment.AlignCentre(FlexiLocalDBController.UserInfo.LocName, 40));
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(printerAlignment.AlignCentre("Test Usb Printer for " + kichen.KichenName, 30));
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(printerAlignment.AlignCentre("With " + kichen.KitchUsbPrinter, 30));
                    stringBuilder.Append(Environment.NewLine);
                    var printer = DependencyService.Get<IPrinter>();
                    // The only awaited call in the handler; the page stays responsive while the
                    // USB print runs.
                    var message = await printer.PrintUSBPrinter(stringBuilder.ToString());
                    if (message == "success")
                    {
                        AuditController.AuditLog("KitchenPrint", " Bluetooth print test Success ", manager);
                    }
                    vm.SaveButtonEnability = true;
                }
                catch (Exception ex)
                {
                    Application.Current.MainPage.DisplayAlert("Error", "Unable to do test print due to " + ex.Message + "", "Return");
                    vm.SaveButtonEnability = true;
                }
            }
        }
    }
}
