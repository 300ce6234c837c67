using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Lordalia.Portable.Interface;

namespace Lordalia.Android.Dependencies
{
    /// <summary>
    /// Sends the text to a network printer over TCP. An Android device has no USB printer, so a
    /// USB print reports that as its failure.
    /// </summary>
    public class PrinterDroid : IPrinter
    {
        public string Print(string ipAddress, int port, string text)
        {
            try
            {
                using (var client = new TcpClient(ipAddress, port))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
                return "success";
            }
            catch (Exception fail)
            {
                return "Failed " + fail.Message;
            }
        }

        public Task<string> PrintUSBPrinter(string text)
        {
            return Task.FromResult("No USB printer found.");
        }

        public Task<string> PrintUSBPrinter(string text, string reportInfo)
        {
            return PrintUSBPrinter(text);
        }
    }
}
