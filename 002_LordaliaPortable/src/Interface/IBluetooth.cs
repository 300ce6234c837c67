namespace Lordalia.Portable.Interface
{
    /// <summary>
    /// Prints text on a paired Bluetooth printer; returns "success" or the reason it failed.
    /// </summary>
    public interface IBluetooth
    {
        string Bluetooth(string printerName, string text);
    }
}
