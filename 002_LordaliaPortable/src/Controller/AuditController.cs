/*
 * Builds audit records and hands them to FlexiLocalDBController.Instance.AuditData for storage.
 * One overload takes user, location and POS values from the caller, and the other reads them from
 * the shared FlexiLocalDBController.UserInfo and tags the text with the app version. Both stamp
 * the local time and set Update to "N" on each new record. Both catch every exception, so logging
 * never interrupts the caller.
 */
using System;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Xamarin.Essentials;

namespace Lordalia.Portable.Controller
{
    public static class AuditController
    {
        /// <summary>
        /// Identity comes from the caller and TenantId is left unset. The date uses DateTime's
        /// default culture-dependent ToString format, not the fixed pattern of the other overload.
        /// </summary>
        public static void AuditLog(string strType, string strParticulers, FlexiDBController manager, string strUserId, string strPosNo, string strLoc, string strUserName)
        {
            try
            {
                var model = new AuditMobile
                {
                    LocCode = strLoc,
                    UserId = strUserId,
                    UserName = strUserName,
                    PosNo = strPosNo,
                    Particulars = strParticulers,
                    Type = strType,
                    AuditDate = DateTime.Now.ToString(),
                    Update = "N",

                };
                FlexiLocalDBController.Instance.AuditData(model);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// TimerController's network helpers call this overload to record connectivity failures.
        /// </summary>
        public static void AuditLog(string strType, string strParticulers, FlexiDBController manager = null)
        {
            try
            {
                var model = new AuditMobile
                {
                    TenantId = FlexiLocalDBController.UserInfo.TenantID == "" ? "" : FlexiLocalDBController.UserInfo.TenantID,
                    LocCode = FlexiLocalDBController.UserInfo.LocCode == "" ? "" : FlexiLocalDBController.UserInfo.LocCode,
                    UserId = FlexiLocalDBController.UserInfo.UserId == "" ? "" : FlexiLocalDBController.UserInfo.UserId,
                    UserName = FlexiLocalDBController.UserInfo.UserName == "" ? "" : FlexiLocalDBController.UserInfo.UserName,
                    PosNo = FlexiLocalDBController.UserInfo.POSNo == "" ? "" : FlexiLocalDBController.UserInfo.POSNo,
                    Particulars = $"{strParticulers} Current Version{VersionTracking.CurrentVersion}",
                    Type = strType,
                    AuditDate = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"),
                    Update = "N",
                };
                FlexiLocalDBController.Instance.AuditData(model);

            }
            catch (Exception)
            {
            }
        }
    }
}
