/*
 * Defines a sqlite-net row of printer settings for one kitchen; KitchenCode is the primary key, so
 * each kitchen code holds at most one row.
 */
using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    public class KitchenPrinterLocal
    {
        [PrimaryKey]
        public string KitchenCode { get; set; }
        public string KitchenName { get; set; }
        public string PrinterType { get; set; }
        public string NetworkPrinterAddress { get; set; }
        public string PortNumber { get; set; }
        public string BluetoothPrinterName { get; set; }
        public string UsbPrinterName { get; set; }


    }
}
