using System.Collections.Generic;

namespace Lordalia.Portable.Interface
{
    /// <summary>
    /// Prints text on a paired Bluetooth printer; returns "success" or the reason it failed.
    /// </summary>
    public interface IBluetooth
    {
        string Bluetooth(string printerName, string text);

        /// <summary>
        /// The names of the paired Bluetooth devices.
        /// </summary>
        List<string> PairedDevices();
    }
}
