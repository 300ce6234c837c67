// Stand-in for a network receipt printer: it listens on 127.0.0.1 and writes what it receives to network-printer.txt.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Lordalia.Emulator
{
    sealed class NetworkPrinter
    {
        readonly TcpListener listener;
        readonly string file;

        public NetworkPrinter(int port, string folder)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            file = Path.Combine(folder, "network-printer.txt");
            Task.Run(Listen);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        async Task Listen()
        {
            try
            {
                while (true)
                    using (var client = await listener.AcceptTcpClientAsync())
                    using (var output = new FileStream(file, FileMode.Append))
                        await client.GetStream().CopyToAsync(output);
            }
            catch (SocketException)
            {
            }
            catch (System.ObjectDisposedException)
            {
            }
        }

        public void Stop() => listener.Stop();
    }
}
