using Lordalia.Portable.Controller;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.Generic;

namespace Lordalia.Portable.DB
{
    /// <summary>
    /// Settings piece: the kitchen printer rows the KOT printer settings list and save.
    /// </summary>
    public partial class FlexiLocalDBController
    {
        public List<KitchenPrinterLocal> GetKitchenPrintersLocal()
        {
            try
            {
                lock (_connectionLocal)
                {
                    return _connectionLocal.Table<KitchenPrinterLocal>().ToList();
                }
            }
            catch (Exception ex)
            {
                return new List<KitchenPrinterLocal>();
            }
        }

        public void UpdateKitchenPrintersLocal(List<KitchenPrinterLocal> data)
        {
            try
            {
                lock (_connectionLocal)
                {
                    _connectionLocal.UpdateAll(data);
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Kitchen Printer", "Exception at UpdateKitchenPrintersLocal with Error Msg " + ex.Message);
            }
        }
    }
}
