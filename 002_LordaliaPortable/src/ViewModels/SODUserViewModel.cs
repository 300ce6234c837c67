/*
 * Backs the start-of-day screen. It shows the signed-in user's profile image, upper-cased name,
 * POS number and the current time, and it collects an opening float and notes through bound
 * properties. The constructor reads all display values from FlexiLocalDBController.UserInfo and
 * wires SaveSODUserCommand. When the command runs, it builds an SODUserSummary from the same user
 * info plus FloatValue and SodNotesText, writes it through FlexiDBController.DefaultManager, opens
 * the sales tab as a modal page and pops the top popup. Every time ButtonEnDB is set, RunSpinnerED
 * is set to its inverse straight after, so the spinner runs only while the button is off.
 */
using Newtonsoft.Json;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Models;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.ViewModels
{
    public class SODUserViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Database manager taken from FlexiDBController.DefaultManager in the constructor. It
        /// receives the insert and is passed to every audit log call, so it is still null if the
        /// constructor throws before assigning it.
        /// </summary>
        FlexiDBController manager;
        /// <summary>
        /// Shows the failure alerts raised by the save command.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
        /// <summary>
        /// Raw opening-float text as typed. It is parsed to decimal only when the command runs.
        /// </summary>
        string floatValue;
        string errorProfile;
        string userProfile;
        string userNameWithPosNo;
        string userName;
        string dateStart;
        string sodNotesText;
        string posName;
        bool runSpinnerED;
        bool buttonEnDB;
        #endregion
        #region Properties
        /// <summary>
        /// A null value is ignored, so a binding cannot reset this to null. An empty or whitespace
        /// string is stored and later saves as zero. A change is raised on every non-null set, even
        /// when the value is the same.
        /// </summary>
        public string FloatValue
        {
            get { return floatValue; }
            set
            {
                if (value != null)
                {
                    floatValue = value; this.OnPropertyChanged("FloatValue");
                }
            }
        }
        /// <summary>
        /// Unlike the null-guarded properties, this property and UserProfile accept null and raise
        /// a change only when the value actually differs.
        /// </summary>
        public string ErrorProfile
        {
            get { return errorProfile; }
            set
            {
                if (errorProfile != value)
                {
                    errorProfile = value;
                    OnPropertyChanged("ErrorProfile");
                }
            }
        }
        public string UserProfile
        {
            get { return userProfile; }
            set
            {
                if (userProfile != value)
                {
                    userProfile = value;
                    OnPropertyChanged("UserProfile");
                }
            }
        }
        public string UserNameWithPosNo
        {
            get { return userNameWithPosNo; }
            set
            {
                if (userNameWithPosNo != value)
                {
                    userNameWithPosNo = value;
                    OnPropertyChanged("UserNameWithPosNo");
                }
            }
        }
        public string UserName
        {
            get { return userName; }
            set
            {
                if (value != null)
                {
                    userName = value; this.OnPropertyChanged("UserName");
                }
            }
        }
        public string DateStart
        {
            get { return dateStart; }
            set
            {
                if (value != null)
                {
                    dateStart = value; this.OnPropertyChanged("DateStart");
                }
            }
        }
        public string SodNotesText
        {
            get { return sodNotesText; }
            set
            {
                if (value != null)
                {
                    sodNotesText = value; this.OnPropertyChanged("SodNotesText");
                }
            }
        }
        public string PosName
        {
            get { return posName; }
            set
            {
                if (value != null)
                {
                    posName = value; this.OnPropertyChanged("PosName");
                }
            }
        }
        /// <summary>
        /// There is no equality check, so every set raises PropertyChanged. Callers keep it the
        /// inverse of ButtonEnDB.
        /// </summary>
        public bool RunSpinnerED
        {
            get { return runSpinnerED; }
            set { runSpinnerED = value; OnPropertyChanged("RunSpinnerED"); }
        }

        public bool ButtonEnDB
        {
            get { return buttonEnDB; }
            set { buttonEnDB = value; OnPropertyChanged("ButtonEnDB"); }
        }
        public Command SaveSODUserCommand { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Everything runs inside one try. If any read of UserInfo throws, for example ToUpper on a
        /// null UserName, the later assignments are skipped, SaveSODUserCommand stays null and only
        /// an audit entry is written.
        /// </summary>
        public SODUserViewModel()
        {
            try
            {
                ButtonEnDB = true;
                RunSpinnerED = !ButtonEnDB;
                manager = FlexiDBController.DefaultManager;
                UserProfile = FlexiLocalDBController.UserInfo.ProfileUrl;
                ErrorProfile = "\uF007";
                UserName = FlexiLocalDBController.UserInfo.UserName.ToUpper();
                // Display string in the current culture's default format. The command does not
                // reuse it and takes a fresh DateTime.Now.
                DateStart = DateTime.Now.ToString();

                UserNameWithPosNo = "POS NO -" + FlexiLocalDBController.UserInfo.POSNo;

              

                // Disables the button first, so a second tap cannot start another insert while
                // this one is being awaited.
                SaveSODUserCommand = new Command(async () =>
                {

                    ButtonEnDB = false;
                    RunSpinnerED = !ButtonEnDB;

                    try
                    {
                        try
                        {
                            SODUserSummary sod = new SODUserSummary();
                            sod.TenantId = FlexiLocalDBController.UserInfo.TenantID;
                            sod.LocCode = FlexiLocalDBController.UserInfo.LocCode;
                            sod.PosNo = FlexiLocalDBController.UserInfo.POSNo;
                            sod.UserId = FlexiLocalDBController.UserInfo.UserId;
                            // A fresh GUID on every run, so each save carries its own UniqueId.
                            sod.UniqueId = Guid.NewGuid().ToString();
                            // Blank or whitespace text saves as 0. Other text is parsed by
                            // Convert.ToDecimal with the current culture, so "150.50" becomes
                            // 150.50m where the decimal separator is a dot. Text such as "abc"
                            // throws FormatException and ends in the inner catch.
                            sod.FloatValue = String.IsNullOrWhiteSpace(floatValue) ? decimal.Zero : Convert.ToDecimal(floatValue);
                            // Open, login and logout times all receive the same moment and
                            // NoOfMinutes is 0, with SODStart true and EODEnd false.
                            sod.POSOpenTime = DateTime.Now;
                            sod.LoginTime = DateTime.Now;
                            sod.LogoutTime = DateTime.Now;
                            sod.NoOfMinutes = 0;
                            sod.SODStart = true;
                            sod.EODEnd = false;
                            sod.UserSODNotes = SodNotesText;

                            // The record is serialised to JSON for the audit trail before the
                            // write, so the log shows what was attempted even if the insert fails.
                            AuditController.AuditLog("SOD", "Saving SOD details with detaills " + JsonConvert.SerializeObject(sod) + "", manager);

                            // Navigation happens only after this await completes. If the insert
                            // throws, the sales page is not opened and the popup stays open.
                            await manager.SODUserSummaryInsertUpdate(sod);

                            AuditController.AuditLog("SOD", "Navigating to LORDALIA Sales", manager);

                            await Application.Current.MainPage.Navigation.PushModalAsync(new FlexiSalesTab(new FlexiSalesMainNewModel()));


                            // Pops the topmost Rg popup after the modal page is pushed, then
                            // re-enables the controls.
                            await PopupNavigation.Instance.PopAsync();
                            ButtonEnDB = true;
                            RunSpinnerED = !ButtonEnDB;

                        }
                        catch (Exception ex)
                        {
                            // Any failure in building, saving or navigating is logged and shown to
                            // the user. The button is then re-enabled so the user can retry.
                            AuditController.AuditLog("SOD User", "Unable to save SOD deyails  due to " + ex.Message + "", manager);
                            pv.PopupAlertMethod("Failed", "Unable Save due to " + ex.Message, "Return");
                            ButtonEnDB = true;
                            RunSpinnerED = !ButtonEnDB;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The inner try catches every Exception, so this block runs only if the
                        // inner catch itself throws. Unlike the inner path, it also pops the top
                        // popup.
                        AuditController.AuditLog("SOD User", "Unable to save SOD deyails  due to " + ex.Message + "", manager);
                        pv.PopupAlertMethod("Failed", "Unable Save due to " + ex.Message, "Return");
                        await PopupNavigation.Instance.PopAsync();
                        ButtonEnDB = true;
                        RunSpinnerED = !ButtonEnDB;
                    }
                });
            }
            catch (Exception mex)
            {
                // A constructor failure is only logged, and manager may still be null at this
                // point.
                AuditController.AuditLog("Exception at SOD User", " Error at SOD User With " + mex.Message + "", manager);
            }
        }
        #endregion
    }
}
