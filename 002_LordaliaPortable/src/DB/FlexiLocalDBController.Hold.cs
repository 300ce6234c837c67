using Lordalia.Portable.Controller;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.Generic;

namespace Lordalia.Portable.DB
{
    public partial class FlexiLocalDBController
    {
        /// <summary>
        /// Writes one held bill's main and sub rows in one transaction.
        /// </summary>
        public void InsertHoldResumeLocal(List<HoldResumeMainLocal> lstMain, List<HoldResumeSubLocal> lstSub)
        {
            try
            {
                lock (_connectionLocal)
                {
                    // If either insert throws, both are rolled back, so a held bill is never
                    // stored with main rows but no sub rows. The error is logged, not rethrown.
                    _connectionLocal.RunInTransaction(() =>
                    {
                        _connectionLocal.InsertAll(lstMain);
                        _connectionLocal.InsertAll(lstSub);
                    });
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Hold Resume", "Exception at InsertHoldResumeLocal with Error Msg " + ex.Message);
            }
        }
    }
}
