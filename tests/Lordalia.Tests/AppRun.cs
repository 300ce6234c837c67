using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using Lordalia.Emulator;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Lordalia.Server;
using Microsoft.AspNetCore.Builder;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Lordalia.Tests
{
    // One run of the app as a person would have it: the server on a free 127.0.0.1 port, the device started
    // on an empty data folder, then commands typed at the device.
    public sealed class AppRun : IDisposable
    {
        public readonly WebApplication Server;
        public readonly string Url;
        public AndroidDevice Device;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "lordalia-" + Guid.NewGuid().ToString("N"));
        public string Screen;
        readonly string tenant;

        // tenant: the seed's tenant the device is registered with (T1001 retail, T2001 food and beverage).
        public AppRun(string tenant = "T1001")
        {
            this.tenant = tenant;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = ServerHost.Build(Url);
            Server.StartAsync().GetAwaiter().GetResult();
            Start();
        }

        // Switches the device on, with the app's static state as a new process has it: the tests run one
        // after another in one process, where the app's and Xamarin.Forms' statics outlive a run.
        void Start()
        {
            typeof(FlexiLocalDBController).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            FlexiLocalDBController.UserInfo = new LoginResponseLocal();
            FlexiLocalDBController.TransactionPOS = new TransactionPOSCounterLocal();
            LoginViewModel.objSKuDate = null;
            Constants.ApplicationURL = "";
            ((IDictionary)typeof(MessagingCenter).GetField("_subscriptions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(MessagingCenter.Instance)).Clear();
            Device = new AndroidDevice { ServerUrl = Url, DataFolder = Data, PrinterPort = 0 };
            Screen = Device.Start();
            // The Azure client is made on first use, after the app has set ApplicationURL to the tenant's back-end
            // (the run's tenant), in the data folder the device has just set.
            RuntimeHelpers.RunClassConstructor(typeof(FlexiDBController).TypeHandle);
            var applicationUrl = Constants.ApplicationURL;
            Constants.ApplicationURL = Url + "/" + tenant;
            typeof(FlexiDBController).GetField("defaultInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Activator.CreateInstance(typeof(FlexiDBController), true));
            Constants.ApplicationURL = applicationUrl;
        }

        // Switches the device off and on again on the same data folder.
        public void Restart()
        {
            Device.Stop();
            Start();
        }

        // Runs each command in turn; returns (and keeps) what the screen printed.
        public string Do(params string[] commands)
        {
            Screen = "";
            foreach (var c in commands)
                Screen += Device.Execute(c);
            return Screen;
        }

        // The message of the app's alert popup on top (its text label has no name, so the screen does not list it).
        public string Alert => (PopupNavigation.Instance.PopupStack.LastOrDefault()?.BindingContext as Popup_ViewModel)?.ContentText;

        public void Dispose()
        {
            Device.Stop();
            Server.StopAsync().GetAwaiter().GetResult();
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
