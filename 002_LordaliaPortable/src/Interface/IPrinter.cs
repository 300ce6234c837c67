using System.Threading.Tasks;

namespace Lordalia.Portable.Interface
{
    /// <summary>
    /// Network and USB receipt printers; each call returns "success" or the reason it failed.
    /// </summary>
    public interface IPrinter
    {
        string Print(string ipAddress, int port, string text);
        Task<string> PrintUSBPrinter(string text);
        Task<string> PrintUSBPrinter(string text, string reportInfo);
    }
}
