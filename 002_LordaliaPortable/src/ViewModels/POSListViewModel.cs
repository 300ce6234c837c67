/*
 * Lets the user pick a POS counter and bind it to the current device. The confirm command
 * downloads the chosen counter's settings from the server and saves them to the local database. It
 * then reads that row back, stamps it with a device identifier (IMEI or MAC on Android, a
 * network-interface MAC on Windows and iOS), saves it again and posts a registration to the
 * server. Only when the server reply reports the POS as assigned does it write location, device
 * and POS number into the local tenant API info and open the login page. Failures go to the audit
 * log and to popup alerts.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Interface;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public class POSListViewModel : ViewModelBase
    {
        /// <summary>
        /// Set to FlexiDBController.DefaultManager only after the user confirms the assignment, and
        /// null until then. It is passed to the AuditLog calls in this class, all of which run
        /// after that assignment.
        /// </summary>
        FlexiDBController bussinessModel;
        /// <summary>
        /// Shows the alert popups for validation, failure and success messages.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        public ObservableCollection<StoreListModel> posItems;
        /// <summary>
        /// The setter ignores null, so the list can be replaced but not cleared to null. The
        /// constructor writes the backing field directly, which raises no change notification.
        /// </summary>
        public ObservableCollection<StoreListModel> PosItems
        {
            get { return posItems; }
            set { if (value != null) { posItems = value; OnPropertyChanged("PosItems"); } }
        }
        string locCode;
        /// <summary>
        /// Location code passed to the constructor. It is the LocCode query parameter and filter
        /// when the counter list is downloaded, while the local read-back and the registration use
        /// SelectedBillItem.LocCode instead.
        /// </summary>
        public string LocCode
        {
            get { return locCode; }
            set { if (value != null) { locCode = value; OnPropertyChanged("LocCode"); } }
        }
        StoreListModel selectedBillItem;
        /// <summary>
        /// Counter picked in the list. Null is ignored, so a selection stays until another item
        /// replaces it, and the command refuses to run while it is still null. Its Guid serves as
        /// the POS number and is parsed with Convert.ToInt32 when filtering the download.
        /// </summary>
        public StoreListModel SelectedBillItem
        {
            get { return selectedBillItem; }
            set { if (value != null) { selectedBillItem = value; OnPropertyChanged("SelectedBillItem"); } }
        }
        bool runSpinnerED;
        /// <summary>
        /// Each time the command changes ButtonEnDB it sets RunSpinnerED to the inverse, so the
        /// spinner shows exactly while the button is disabled.
        /// </summary>
        public bool RunSpinnerED
        {
            get { return runSpinnerED; }
            set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); }
        }
        bool buttonEnDB;
        public bool ButtonEnDB
        {
            get { return buttonEnDB; }
            set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); }
        }
        public Command LoadPOSCommand { get; set; }

        /// <summary>
        /// Walks the network interfaces in enumeration order and keeps the first physical address
        /// whose string form is non-empty; later interfaces cannot overwrite it. The result is the
        /// separator-less hex string PhysicalAddress.ToString produces. If there are no interfaces,
        /// all addresses are empty, or anything in the loop throws, the value found so far is
        /// returned, which is the empty string if none was found.
        /// </summary>
        public string GetMACAddress()
        {
            string macAddresses = string.Empty;
            try
            {
                var nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                macAddresses = string.Empty;
                foreach (var nic in nics)
                {
                    if (macAddresses == string.Empty)
                    {
                        var properties = nic.GetIPProperties();
                        macAddresses  =nic.GetPhysicalAddress().ToString() ;
                    }
                }
                return macAddresses;
            }
            catch(Exception)
            {
                return macAddresses;
            }
        }


        /// <summary>
        /// strLocCode becomes LocCode for the download filter, while strLocName and strUserId are
        /// captured by the command and sent in the registration. The button starts enabled, and
        /// nothing runs until LoadPOSCommand executes.
        /// </summary>
        public POSListViewModel(string strLocCode, string strLocName, string strUserId)
        {
            LocCode = strLocCode;
            ButtonEnDB = true;
            posItems = new ObservableCollection<StoreListModel>();
            // Runs the whole assignment; each stage continues only if the previous one produced
            // data. The nested catches re-enable the button after a failure in the confirmed
            // stages.
            LoadPOSCommand = new Command(async () =>
            {
                try
                {
                    if (SelectedBillItem == null)
                    {
                        pv.PopupAlertMethod("Required", "Please Select Pos", "Return");
                        return;
                    }
                    try
                    {
                        // Disables the button and shows the spinner while the assignment runs.
                        // Both are restored after the confirmation block or in the catch below.
                        ButtonEnDB = false;
                        RunSpinnerED = !ButtonEnDB;
                        // Choosing Back skips straight to re-enabling the button; nothing is
                        // downloaded or saved.
                        if (await Application.Current.MainPage.DisplayAlert("Confirmation", "The selected POS will be assigned to this device.Please confirm", "Confirm", "Back"))
                        {
                            try
                            {
                               
                                bussinessModel = FlexiDBController.DefaultManager;
                                // Downloads the counter settings and saves them as a new local
                                // row. Whether the flow continues depends on the read-back below
                                // rather than on the returned bool.
                                await Insert_TransactionPosCounterLocal();
                                // Looks the counter up by the selected item's LocCode and Guid. If
                                // no row is found, the whole block is skipped with no message and
                                // the button is re-enabled.
                                var varTransactionPos = await FlexiLocalDBController.Instance.GetSingleDataTransactionPOSCounterAsync(SelectedBillItem.LocCode, SelectedBillItem.Guid);
                                if (varTransactionPos != null)
                                {
                                    // On Android, requests the Phone permission if it is not yet
                                    // granted, then reads the IMEI through the platform
                                    // IServiceImei service, falling back to its MAC when the IMEI
                                    // is blank. The IMEI read is attempted whatever the permission
                                    // outcome. Any exception is audited and the flow continues
                                    // with whatever DeviceUniqueId holds at that point.
                                    if (Device.OS == TargetPlatform.Android)
                                    {
                                        try
                                        {
                                            var permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                                            if (permissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                                            {
                                                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                                                if (results.ContainsKey(Permission.Phone))
                                                    permissionStatus = results[Permission.Phone];
                                            }
                                            varTransactionPos.DeviceUniqueId = DependencyService.Get<IServiceImei>().GetImei();
                                            if(string.IsNullOrWhiteSpace(varTransactionPos.DeviceUniqueId))
                                            {
                                                varTransactionPos.DeviceUniqueId =  DependencyService.Get<IServiceImei>().GetMac();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            AuditController.AuditLog("Register POS", "unable to register pos due to " + ex.Message, bussinessModel );
                                        }
                                    }
                                    // Windows and iOS use GetMACAddress instead. On any other
                                    // platform DeviceUniqueId keeps the value downloaded with the
                                    // counter.
                                    if (Device.OS == TargetPlatform.Windows || Device.OS == TargetPlatform.iOS)
                                    {
                                        varTransactionPos.DeviceUniqueId = GetMACAddress();
                                    }
                                    // A blank identifier ends here with an alert, and nothing is
                                    // posted.
                                    if (!string.IsNullOrWhiteSpace(varTransactionPos.DeviceUniqueId))
                                    {
                                        // Persists the device id into the local counter row before
                                        // the server has answered, so the id is stored locally
                                        // even if registration is then refused.
                                        await FlexiLocalDBController.Instance.TransactionPOSCounterSaveTaskAsync(varTransactionPos);
                                        PosRegistrationModel posRegistrationModel = new PosRegistrationModel();
                                        // TenantID gets the selected item's LocCode and LocCode
                                        // gets the location name from the constructor. PosNo is
                                        // the counter's PosNo converted to text.
                                        posRegistrationModel.TenantID = SelectedBillItem.LocCode;
                                        posRegistrationModel.LocCode = strLocName;
                                        posRegistrationModel.PosNo = Convert.ToString(varTransactionPos.PosNo);
                                        posRegistrationModel.DeviceUniqueId = varTransactionPos.DeviceUniqueId;
                                        posRegistrationModel.UserId = strUserId;
                                        // True only when the server reply contains the success
                                        // text. Connectivity failures, HTTP errors and other
                                        // replies return false after their own alert or audit
                                        // entry.
                                        if(await Post_TransactionPosCounterData(posRegistrationModel))
                                        {
                                            // On success, records the assigned location, device id
                                            // and POS number in the local tenant API info, then
                                            // clears all popups and opens the login page modally.
                                            var apiLocalInfo = FlexiLocalDBController.Instance.GetTenantAPIURLInfo();
                                            apiLocalInfo.LocCode = SelectedBillItem.LocCode;
                                            apiLocalInfo.LocName = strLocName;
                                            apiLocalInfo.DeviceInfo = varTransactionPos.DeviceUniqueId;
                                            apiLocalInfo.POSNo = varTransactionPos.PosNo;
                                            FlexiLocalDBController.Instance.UpdateTenantAPIURLInfo(apiLocalInfo);
                                            pv.PopupAlertMethod("Success", "POS assigned successfully", "Return");
                                            await PopupNavigation.Instance.PopAllAsync(true);
                                            await Application.Current.MainPage.Navigation.PushModalAsync(new Login(new LoginViewModel()));
                                        }
                                        else
                                        {
                                            AuditController.AuditLog("PosRegistration Fail", "Pos Registered Fail with device"+ varTransactionPos.PosNo.ToString()+ " ", bussinessModel);
                                            pv.PopupAlertMethod("Oops", "Unable to assign POS to this Device ID,Please contact support", "Return");
                                        }
                                    }
                                    else
                                    {
                                        pv.PopupAlertMethod("Oops", "Unable to read device info", "Return");
                                    }
                                }
                            }
                            catch (Exception ex) {
                                AuditController.AuditLog("Register POS", "After device read,unable to register pos due to " + ex.Message, bussinessModel );
                            }
                        }
                        // Reached after a declined dialog, after a failure caught by the inner
                        // handler, after a missing read-back and after success, so the button is
                        // re-enabled in each case.
                        ButtonEnDB = true;
                        RunSpinnerED = !ButtonEnDB;
                    }
                    catch (Exception)
                    {
                        ButtonEnDB = true;
                        RunSpinnerED = !ButtonEnDB;
                        pv.PopupAlertMethod("Error", "Unable to assign POS to this Device ID", "Return");
                    }
                }
                catch (Exception) { }
            });
        }
        /// <summary>
        /// This method for taking insert device to device local db
        /// </summary>
        /// <returns></returns>
        private async Task<bool> Insert_TransactionPosCounterLocal()
        {
            try
            {
                string url = string.Empty;
                var client = new HttpClient();
                // Requests the transactionpos data set for the view model's LocCode. It passes the
                // selected item's Guid as PosNo and leaves Updatedate and UserId empty.
                url = Constants.ApplicationURL + "/api/SKUData/get?zumo-api-version=2.0.0&LocCode=" + LocCode + "&Type=transactionpos&Updatedate=" + string.Empty + "&UserId=" + string.Empty + "&PosNo=" + selectedBillItem.Guid+"";
                HttpResponseMessage response = await client.GetAsync(new Uri(url));
                // A non-success status returns false with no alert or audit entry.
                if (response.IsSuccessStatusCode)
                {
                    // The body is decoded in layers. It is read first as a JSON string, that
                    // string is read again as a JSON string, and the result becomes an APIResult
                    // whose TransactionPOS field is itself the JSON text of a counter list.
                    var filterdsourcesList = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                    // A null or empty first-level string shows the "Data Not Came From Api" alert
                    // and returns false.
                    if (filterdsourcesList != null && filterdsourcesList != "")
                    {
                        var apiResult = JsonConvert.DeserializeObject<APIResult>(JsonConvert.DeserializeObject<string>(filterdsourcesList));
                        // An empty TransactionPOS is audited together with that value and returns
                        // false. A list with no entries is audited separately and also returns
                        // false.
                        if(apiResult.TransactionPOS!="")
                        {
                            var varTransactionPosList = JsonConvert.DeserializeObject<List<TransactionPOSCounter>>(apiResult.TransactionPOS);
                            if (varTransactionPosList.Any())
                            {
                                // Picks the entry matching both the view model's LocCode and the
                                // selected Guid parsed as an int; for example, Guid "3" matches
                                // PosNo 3. If none matches, FirstOrDefault yields null and the
                                // copies below throw. A non-numeric Guid throws too. Either way
                                // the catch audits and returns false.
                                var varTransactionPos = varTransactionPosList.Where(i => i.LocCode == LocCode && i.PosNo == Convert.ToInt32(selectedBillItem.Guid)).FirstOrDefault();
                                // Copies the server's settings field by field into a new local row
                                // whose Id is a fresh random GUID. DeviceUniqueId is copied as
                                // well, and the command may replace it afterwards.
                                TransactionPOSCounterLocal varLocalPos = new TransactionPOSCounterLocal();
                                var id = Guid.NewGuid().ToString();
                                varLocalPos.Id = id;
                                varLocalPos.PosName = varTransactionPos.PosName;
                                varLocalPos.TenantID = varTransactionPos.TenantID;
                                varLocalPos.BillTemplate = varTransactionPos.BillTemplate;
                                varLocalPos.BillPrefix = varTransactionPos.BillPrefix;
                                varLocalPos.ReceiptNo = varTransactionPos.ReceiptNo;
                                varLocalPos.BillNo = varTransactionPos.BillNo;
                                varLocalPos.PaymentMode = varTransactionPos.PaymentMode;
                                varLocalPos.POSSINo = varTransactionPos.POSSINo;
                                varLocalPos.LocCode = varTransactionPos.LocCode;
                                varLocalPos.PosNo = varTransactionPos.PosNo;
                                varLocalPos.ShiftNo = varTransactionPos.ShiftNo;
                                varLocalPos.EmailEnable = varTransactionPos.EmailEnable;
                                varLocalPos.SMSEnable = varTransactionPos.SMSEnable;
                                varLocalPos.PrintBillEnable = varTransactionPos.PrintBillEnable;
                                varLocalPos.PrintReason = varTransactionPos.PrintReason;
                                varLocalPos.LoginOnEveryTransaction = varTransactionPos.LoginOnEveryTransaction;
                                varLocalPos.AllowNegativeBilling = varTransactionPos.AllowNegativeBilling;
                                varLocalPos.AskReason = varTransactionPos.AskReason;
                                varLocalPos.Denomination = varTransactionPos.Denomination;
                                varLocalPos.SalesDisplay = varTransactionPos.SalesDisplay;
                                varLocalPos.PrintCopies = varTransactionPos.PrintCopies;
                                varLocalPos.PosWorkHours = varTransactionPos.PosWorkHours;
                                varLocalPos.CustomerEnable = varTransactionPos.CustomerEnable;
                                varLocalPos.TemplateName = varTransactionPos.TemplateName;
                                varLocalPos.KOTPrint = varTransactionPos.KOTPrint;
                                varLocalPos.KOTPrintCopies = varTransactionPos.KOTPrintCopies;
                                varLocalPos.directTender = varTransactionPos.directTender;
                                varLocalPos.directTenderWithChange = varTransactionPos.directTenderWithChange;
                                varLocalPos.barcodeWeign = varTransactionPos.barcodeWeign;
                                varLocalPos.barcodeWeighnLength = varTransactionPos.barcodeWeighnLength;
                                varLocalPos.DeviceUniqueId = varTransactionPos.DeviceUniqueId;
                                varLocalPos.CheckIsDigit = varTransactionPos.CheckIsDigit;
                                varLocalPos.AvoidDigitLength = varTransactionPos.AvoidDigitLength;
                                await FlexiLocalDBController.Instance.TransactionPOSCounterSaveTaskAsync(varLocalPos);
                                AuditController.AuditLog("Insert_Pos_Data", "Insert TransactionPosCounter Data in Local Db Successfully with device " + selectedBillItem.Guid, bussinessModel);
                                return true;
                            }
                            AuditController.AuditLog("Fail Insert_Pos_Data", "Failed to Insert TransactionPosCounter Data in Local Db   with device " + selectedBillItem.Guid, bussinessModel);
                            return false;
                        }
                        AuditController.AuditLog("Fail Insert_Pos_Data", "Failed to Insert TransactionPosCounter Data in Local Db   with device " + selectedBillItem.Guid + " with result of API is " + apiResult.TransactionPOS, bussinessModel);
                        return false;
                    }
                    pv.PopupAlertMethod("Info", "Data Not Came From Api", "Return");
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception", "Failed to Insert TransactionPosCounter Data in Local Db   with device " + selectedBillItem.Guid + " and  Message is " + ex.Message, bussinessModel);
                return false;
            }
        }
        /// <summary>
        /// Checks that the device is online and that Constants.ReachabilityURL answers on port 80
        /// within 5000 ms, then posts the registration as JSON to PosRegistration/InsertPOSDetails.
        /// Returns true only when the reply contains "pos assigned successfully" in any letter
        /// case. Every other path returns false after an alert, an audit entry or both.
        /// </summary>
        private async Task<bool> Post_TransactionPosCounterData(PosRegistrationModel posRegistration_Data)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (await CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL, 80, 5000))
                    {
                        var result = "";
                        try
                        {
                            // Serialises a fresh copy of the five registration fields as UTF-8
                            // JSON.
                            HttpContent contentPost = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new PosRegistrationModel
                            {
                                TenantID = posRegistration_Data.TenantID,
                                LocCode = posRegistration_Data.LocCode,
                                PosNo = posRegistration_Data.PosNo,
                                DeviceUniqueId = posRegistration_Data.DeviceUniqueId,
                                UserId = posRegistration_Data.UserId
                            }), Encoding.UTF8, "application/json");
                            result = Constants.ApplicationURL + "/api/PosRegistration/InsertPOSDetails?zumo-api-version=2.0.0";
                            var clientPost = new HttpClient();
                            var response = await clientPost.PostAsync(new Uri(result), contentPost);
                            if (response.IsSuccessStatusCode)
                            {
                                // The reply body is decoded as a JSON-encoded string. A reply of
                                // null fails at ToString and is handled by the catch below.
                                string strResult = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                                // The match is case-insensitive through ToLower; for example, "POS
                                // Assigned Successfully." passes. In either branch the server text
                                // is shown upper-cased in the alert.
                                if (strResult.ToString().ToLower().Contains("pos assigned successfully"))
                                {
                                    pv.PopupAlertMethod("Success", strResult.ToString().ToUpper(), "Return");
                                    // Closes all popups on success; the caller then shows its own
                                    // success alert and navigates.
                                    await PopupNavigation.Instance.PopAllAsync(true);
                                    AuditController.AuditLog("PosRegistration", "Pos Registered Successfully with device" + posRegistration_Data.PosNo, bussinessModel);
                                }
                                else
                                {
                                    AuditController.AuditLog("PosRegistration Fail", "Pos Registered Fail with device" + posRegistration_Data.PosNo + " due to result.ToString().ToUpper()", bussinessModel);
                                    pv.PopupAlertMethod("Info", strResult.ToString().ToUpper(), "Return");
                                    return false;
                                }
                            }
                            else
                            {
                                pv.PopupAlertMethod("Oops", "Something Went Wrong From Response", "Return");
                                AuditController.AuditLog("PosRegistration", "Pos Registration Fail  with device " + posRegistration_Data.PosNo + "because of PosRegistration/InsertPOSDetails Api Response is" + response.IsSuccessStatusCode, bussinessModel);
                                return false;
                            }
                        }
                        catch (Exception ex)
                        {
                            AuditController.AuditLog("Error at PosRegistration", "Exception At Pos Registration  with device " + posRegistration_Data.PosNo + " With error Msg is " + ex.Message, bussinessModel);
                            return false;
                        }
                    }
                    else
                    {
                        AuditController.AuditLog("PosRegistration", "Bad internet connectivity with device "+ posRegistration_Data.PosNo + " ", bussinessModel);
                        pv.PopupAlertMethod("Network Error", "Bad internet connectivity", "OK");
                        return false;
                    }
                }
                else
                {
                    AuditController.AuditLog("PosRegistration", "You don't have internet connection with device " + posRegistration_Data.PosNo + " ", bussinessModel);
                    pv.PopupAlertMethod("Network Error", "You don't have internet connection", "OK");
                    return false;
                }
                // Reached only through the success branch, since each failure branch returns false
                // earlier.
                return true;

            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Error at PosRegistration", "Exception At Pos Registration Post_TransactionPosCounterData Method  with device " + posRegistration_Data.PosNo + " With error Msg is " + ex.Message, bussinessModel);
                return false;
            }
        }
        /// <summary>
        /// Message/Result pair nested in the view model. It has the same members as the
        /// namespace-level PosResponse but is a distinct type, named POSListViewModel.PosResponse.
        /// </summary>
        public class PosResponse
        {
            public string Message { get; set; }
            public string Result { get; set; }
        }
    }
    /// <summary>
    /// Namespace-level Message/Result pair with the same members as the nested type of the same
    /// name.
    /// </summary>
    public class PosResponse
    {
        public string Message { get; set; }
        public string Result { get; set; }
    }
}
