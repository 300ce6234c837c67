using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Lordalia.Emulator;
using Lordalia.Server;
using Microsoft.AspNetCore.Builder;

namespace Lordalia.Tests
{
    // One run of the app as a person would have it: the server on a free 127.0.0.1 port, the device started
    // on an empty data folder, then commands typed at the device.
    public sealed class AppRun : IDisposable
    {
        public readonly WebApplication Server;
        public readonly AndroidDevice Device;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "lordalia-" + Guid.NewGuid().ToString("N"));
        public string Screen;

        public AppRun()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = ServerHost.Build(url);
            Server.StartAsync().GetAwaiter().GetResult();
            Device = new AndroidDevice { ServerUrl = url, DataFolder = Data, PrinterPort = 0 };
            Screen = Device.Start();
        }

        // Runs each command in turn; returns (and keeps) what the screen printed.
        public string Do(params string[] commands)
        {
            Screen = "";
            foreach (var c in commands)
                Screen += Device.Execute(c);
            return Screen;
        }

        public void Dispose()
        {
            Device.Stop();
            Server.StopAsync().GetAwaiter().GetResult();
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
