/*
 * Supplies two fixed lists of keyboard shortcuts, one for the main sales screen and one for the
 * tender screen. Each entry pairs a key name with a text description of its action. The
 * constructor reads the tenant API URL, creates SendCommand and then fills both collections in a
 * fixed order. SendCommand mails the local database file as an attachment over SMTP by calling
 * SendEmail. The constructor discards every error, so a failure in the tenant URL lookup leaves
 * both collections null and SendCommand unset.
 */
using Newtonsoft.Json;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public class ShortCutsInfoModel : ViewModelBase
    {

        Lordalia.Portable.DB.FlexiLocalDBController FD;
        /// <summary>
        /// Holds App.LocalDBPath, copied once in the constructor.
        /// </summary>
        private string localdbPath;
        private string tenantInfourl;
        /// <summary>
        /// Public backing fields. Assigning them directly raises no change notification, and
        /// neither do the matching properties below.
        /// </summary>
        public ObservableCollection<ShortCutsModel> tenderShortcutInfoSource;
        public ObservableCollection<ShortCutsModel> shortcutInfoSource;

        /// <summary>
        /// A null value is ignored. Any other value raises a change every time it is set.
        /// </summary>
        public string LocaldbPath
        {
            get { return localdbPath; }
            set
            {
                if (value != null)
                {
                    localdbPath = value;
                    OnPropertyChanged("LocaldbPath");
                }
            }
        }

        /// <summary>
        /// Plain property with no change notification. It is set once from the tenant API record.
        /// </summary>
        public string TenantInfourl
        {
            get { return tenantInfourl; }
            set { tenantInfourl = value; }
        }

        /// <summary>
        /// Replacing the collection raises no notification, so bindings see only the instance
        /// created in the constructor. Adding items still notifies, through ObservableCollection.
        /// </summary>
        public ObservableCollection<ShortCutsModel> TenderShortcutInfoSource
        {
            get { return tenderShortcutInfoSource; }
            set { tenderShortcutInfoSource = value; }
        }

        public ObservableCollection<ShortCutsModel> ShortcutInfoSource
        {
            get { return shortcutInfoSource; }
            set { shortcutInfoSource = value; }
        }

        #region Constructor
        public ShortCutsInfoModel()
        {
            try
            {
                // This runs first. If the lookup throws, or its result is null, the rest of the
                // constructor is skipped and the catch below hides the error.
                TenantInfourl = FlexiLocalDBController.Instance.GetTenantAPIURLInfo().TenantURL;

                ShortcutInfoSource = new ObservableCollection<ShortCutsModel>();
             
                #region FlexiTab Short Cuts

                LocaldbPath = App.LocalDBPath;
                // SendCommand reads App.LocalDBPath again when it runs and passes that path to
                // SendEmail, which opens the attachment from it.
                SendCommand = new Command(async (arg) =>
                {
                    try
                    {

                        string localdbpath = App.LocalDBPath; ;
                        FileInfo file = new FileInfo(localdbPath);
                        SendEmail(file, localdbpath);

                    }
                    catch (Exception)
                    {
                        // Rethrows, so an error from SendEmail escapes the async command.
                        throw;
                    }
                });

                #endregion FlexiTab Short Cuts


                // Main-screen list: 16 entries, added in this order. The order is not sorted by
                // key; for example, F5 comes after R. Each entry is defined only by its two
                // strings, and the local variable names play no other part.
                ShortCutsModel customerMasterSyncShortCut = new ShortCutsModel();
                customerMasterSyncShortCut.SHORTCUTKEY = "F1";
                customerMasterSyncShortCut.CONTROL = "Item Details";
                ShortcutInfoSource.Add(customerMasterSyncShortCut);

                ShortCutsModel preCompletePostData = new ShortCutsModel();
                preCompletePostData.SHORTCUTKEY = "F2";
                preCompletePostData.CONTROL = "HoldBill";
                ShortcutInfoSource.Add(preCompletePostData);

                ShortCutsModel DCRpostXML = new ShortCutsModel();
                DCRpostXML.SHORTCUTKEY = "F3";
                DCRpostXML.CONTROL = "ResumeBill Popup ";
                ShortcutInfoSource.Add(DCRpostXML);

                ShortCutsModel SkipQueryDataGenerationSC = new ShortCutsModel();
                SkipQueryDataGenerationSC.SHORTCUTKEY = "F4";
                SkipQueryDataGenerationSC.CONTROL = "Search Item TextBox Focused";
                ShortcutInfoSource.Add(SkipQueryDataGenerationSC);

                ShortCutsModel EOD = new ShortCutsModel();
                // Letter keys such as L, S, R and C sit alongside function keys. The two lists are
                // separate, so S means one action here and another in the tender list.
                EOD.SHORTCUTKEY = "L";
                EOD.CONTROL = "Logout ";
                ShortcutInfoSource.Add(EOD);

                ShortCutsModel SOD = new ShortCutsModel();
                SOD.SHORTCUTKEY = "F6";
                SOD.CONTROL = "Reprint ";
                ShortcutInfoSource.Add(SOD);

                ShortCutsModel GetFullMasterSC = new ShortCutsModel();
                GetFullMasterSC.SHORTCUTKEY = "F7";
                GetFullMasterSC.CONTROL = "BillCancel ";
                ShortcutInfoSource.Add(GetFullMasterSC);

                ShortCutsModel PosLogoutCountSC = new ShortCutsModel();
                PosLogoutCountSC.SHORTCUTKEY = "F11";
                PosLogoutCountSC.CONTROL = "Delete Item";
                ShortcutInfoSource.Add(PosLogoutCountSC);

                ShortCutsModel syncleftcolumns = new ShortCutsModel();
                syncleftcolumns.SHORTCUTKEY = "F12";
                syncleftcolumns.CONTROL = "Qty Override";
                ShortcutInfoSource.Add(syncleftcolumns);

                ShortCutsModel ScanBarcodeEntry = new ShortCutsModel();
                ScanBarcodeEntry.SHORTCUTKEY = "S";
                ScanBarcodeEntry.CONTROL = "Scan TextBox Focused";
                ShortcutInfoSource.Add(ScanBarcodeEntry);

                ShortCutsModel ReplaceDBSC = new ShortCutsModel();
                ReplaceDBSC.SHORTCUTKEY = "R";
                ReplaceDBSC.CONTROL = "Bill Refund Popup";
                ShortcutInfoSource.Add(ReplaceDBSC);

                ShortCutsModel RemoveItems = new ShortCutsModel();
                RemoveItems.SHORTCUTKEY = "F5";
                RemoveItems.CONTROL = "Pay Button Clicked";
                ShortcutInfoSource.Add(RemoveItems);

                ShortCutsModel StartBackGroundServices = new ShortCutsModel();
                StartBackGroundServices.SHORTCUTKEY = "F8";
                StartBackGroundServices.CONTROL = "Customer Search Popup";
                ShortcutInfoSource.Add(StartBackGroundServices);

                ShortCutsModel StoreInformationViewSC = new ShortCutsModel();
                // Key names are free text such as "Escape" and "Up Arrow", not key codes.
                StoreInformationViewSC.SHORTCUTKEY = "Escape";
                StoreInformationViewSC.CONTROL = "Exit Popup Page(Any PopUp Page)";
                ShortcutInfoSource.Add(StoreInformationViewSC);

                ShortCutsModel AppsInformation = new ShortCutsModel();
                AppsInformation.SHORTCUTKEY = "Up Arrow";
                AppsInformation.CONTROL = " Focus the cart items List for selection use Up and Down Arrow Buttons ";
                ShortcutInfoSource.Add(AppsInformation);

                ShortCutsModel POSLocationMasters = new ShortCutsModel();
                POSLocationMasters.SHORTCUTKEY = "C";
                POSLocationMasters.CONTROL = "Credit Receipt";
                ShortcutInfoSource.Add(POSLocationMasters);

                #region Tender ShortCuts          

                // Tender-screen list: 8 entries, F1 to F6, then F9 and S.
                TenderShortcutInfoSource = new ObservableCollection<ShortCutsModel>();


                ShortCutsModel TenderDiscountApply = new ShortCutsModel();
                TenderDiscountApply.SHORTCUTKEY = "F1";
                TenderDiscountApply.CONTROL = "Discount apply";
                TenderShortcutInfoSource.Add(TenderDiscountApply);

                ShortCutsModel TenderBack = new ShortCutsModel();
                TenderBack.SHORTCUTKEY = "F2";
                TenderBack.CONTROL = "Back to Flexitab Page";
                TenderShortcutInfoSource.Add(TenderBack);

                ShortCutsModel TenderViewItem = new ShortCutsModel();
                TenderViewItem.SHORTCUTKEY = "F3";
                TenderViewItem.CONTROL = "View Items List";
                TenderShortcutInfoSource.Add(TenderViewItem);

                ShortCutsModel TenderPayment = new ShortCutsModel();
                TenderPayment.SHORTCUTKEY = "F4";
                TenderPayment.CONTROL = "cash or card or wallet Save Button";
                TenderShortcutInfoSource.Add(TenderPayment);

                ShortCutsModel TenderPaymentFocus = new ShortCutsModel();
                TenderPaymentFocus.SHORTCUTKEY = "F5";
                TenderPaymentFocus.CONTROL = "Focus cash or card or wallet Amount TextBox ";
                TenderShortcutInfoSource.Add(TenderPaymentFocus);

                ShortCutsModel TenderDiscountFocus = new ShortCutsModel();
                TenderDiscountFocus.SHORTCUTKEY = "F6";
                TenderDiscountFocus.CONTROL = "Discount apply TextBox Focus";
                TenderShortcutInfoSource.Add(TenderDiscountFocus);

                ShortCutsModel TenderPosclose = new ShortCutsModel();
                TenderPosclose.SHORTCUTKEY = "F9";
                TenderPosclose.CONTROL = "Tender";
                TenderShortcutInfoSource.Add(TenderPosclose);

                ShortCutsModel TenderSchemes = new ShortCutsModel();
                TenderSchemes.SHORTCUTKEY = "S";
                TenderSchemes.CONTROL = "Schemes Display";
                TenderShortcutInfoSource.Add(TenderSchemes);


                #endregion Tender ShortCuts 


            #endregion Constructor
            }
            catch (Exception)
            {

            }

        }

        public Command SendCommand { get; set; }

        #region EmailSend

        /// <summary>
        /// Builds and sends one message synchronously over SMTP and blocks the calling thread until
        /// Send returns or the 20-second timeout expires. The attachment is read from strPath.
        /// </summary>
        public void SendEmail(FileInfo fileData, string strPath)
        {
            string bodytext = "Attach File";

            bodytext = bodytext.Replace("{TenantName}", "Sample  User");

            SmtpClient client = new SmtpClient();
          
                // The server is reached on port 587 with EnableSsl set. On that port,
                // System.Net.Mail secures the connection with STARTTLS.
                client.Port = Convert.ToInt32("587");
                client.Host = "smtp.office365.com";
                client.EnableSsl = true;
                client.Timeout = 20000;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Default credentials are turned off, so the explicit NetworkCredential below is
                // used to log in.
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential("sender@company.example", "YOUR_SMTP_PASSWORD");


                // Disposing the message at the end of this block also disposes its attachments,
                // which releases the file handle on strPath.
                using (MailMessage mail = new MailMessage("sender@company.example", "recipient@company.example", "Welcome to pranapos", bodytext))
                {
                mail.BodyEncoding = UTF8Encoding.UTF8;

                // The file is attached as application/octet-stream. Its creation, last-write and
                // last-access times are copied into the Content-Disposition header.
                Attachment attachment = new Attachment(strPath, System.Net.Mime.MediaTypeNames.Application.Octet);
                System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
                disposition.CreationDate = System.IO.File.GetCreationTime(strPath);
                disposition.ModificationDate = System.IO.File.GetLastWriteTime(strPath);
                disposition.ReadDate = System.IO.File.GetLastAccessTime(strPath);
                mail.Attachments.Add(attachment);

                // Marks the short text body as HTML.
                mail.IsBodyHtml = true;

				// A failed send is caught here and goes no further, so the caller sees a normal
				// return.
				try
				{
					client.Send(mail);
				}
				catch (Exception ex)
				{

				}
                }
          
        }

        #endregion EmailSend
    }
}
