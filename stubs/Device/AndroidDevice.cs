// Stand-in for an Android device running the app: it gives Xamarin.Forms its platform, starts the head's MainActivity,
// and takes commands as the screen, keyboard, scanner and scale. Its printers write to files in the data folder.
using System;
using System.IO;
using System.Text;
using Android.Views;
using Lordalia.Android;
using Lordalia.Portable;
using Lordalia.Portable.DB;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lordalia.Emulator
{
    public sealed class AndroidDevice
    {
        MainThread main;
        Screen screen;
        NetworkPrinter printer;
        MainActivity activity;
        TextWriter console;
        readonly StringBuilder output = new StringBuilder();

        // Settings, from environment variables unless set before Start.
        public string ServerUrl { get; set; } = Setting("LORDALIA_SERVER_URL", "http://127.0.0.1:5080");
        public string DataFolder { get; set; } = Setting("LORDALIA_DATA", "lordalia-data");
        public int PrinterPort { get; set; } = int.Parse(Setting("LORDALIA_PRINTER_PORT", "9100"));
        public string BluetoothPrinters { get; set; } = Setting("LORDALIA_BT_PRINTERS", "BTPrinter=00:11:22:33:44:55");

        // Also writes the screen to standard output as it changes.
        public bool Echo { get; set; }

        public bool Ended { get; private set; }

        static string Setting(string name, string value) => Environment.GetEnvironmentVariable(name) ?? value;

        // Switches the device on and starts the app; returns what the screen printed meanwhile.
        public string Start()
        {
            DataFolder = Path.GetFullPath(DataFolder);
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("LORDALIA_DATA", DataFolder);
            Environment.SetEnvironmentVariable("LORDALIA_BT_PRINTERS", BluetoothPrinters);
            // The app's personal folder, where its SQLite files live.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", DataFolder);
            console = Console.Out;
            Console.SetOut(new ScreenWriter(this));
            printer = new NetworkPrinter(PrinterPort, DataFolder);
            PrinterPort = printer.Port;
            main = new MainThread();
            main.Crashed += e =>
            {
                e = (e as System.Reflection.TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine("CRASH " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
                End();
            };
            global::Android.OS.Process.Killed += End;
            main.Invoke(() =>
            {
                Device.PlatformServices = new PlatformServices(main, End);
                Device.Info = new ScreenInfo();
                Device.SetIdiom(TargetIdiom.Tablet);
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                Constants.TenantReadURL = Constants.ReachabilityURL = Constants.PaymentGatewayURL = Constants.WalletGatewayURL = ServerUrl;
                screen = new Screen(main);
                main.Ran += screen.Refresh;
                activity = new MainActivity();
                activity.PerformCreate(null);
                screen.Attach(Application.Current);
            });
            return Settle();
        }

        // Runs one command (show, type, tap, key, back, answer, scan, weigh, wait, quit) and returns what the screen printed.
        public string Execute(string commandLine)
        {
            var words = commandLine.Trim().Split(new[] { ' ' }, 2);
            var command = words[0];
            var rest = words.Length > 1 ? words[1].Trim() : "";
            var parts = rest.Split(new[] { ' ' }, 2);
            var name = parts[0];
            var argument = parts.Length > 1 ? parts[1] : "";
            if (Ended && command != "quit" && command != "")
                Console.WriteLine("the app is not running");
            else
                switch (command)
                {
                    case "": break;
                    case "show": OnMain(() => Console.WriteLine(screen.Show())); break;
                    case "type": OnMain(() => screen.Type(name, argument)); break;
                    case "tap": OnMain(() => screen.Tap(name, argument == "" ? (int?)null : int.Parse(argument))); break;
                    case "key":
                        if (Enum.TryParse(rest, true, out Keycode code))
                            OnMain(() => Key(code));
                        else
                            Console.WriteLine("no key " + rest + " (Escape, Enter, F1-F12, A-Z, DpadUp, CtrlLeft, Back)");
                        break;
                    case "back": OnMain(Back); break;
                    case "answer": screen.Answer(rest); break;
                    case "scan": OnMain(() => screen.Scan(rest)); break;
                    case "weigh": OnMain(() => MessagingCenter.Send((App)Application.Current, "WeighnData", rest)); break;
                    case "wait": System.Threading.Thread.Sleep(int.Parse(rest)); break;
                    case "quit": Stop(); break;
                    default: Console.WriteLine("unknown command " + command + " (show, type, tap, key, back, answer, scan, weigh, wait, quit)"); break;
                }
            return Settle();
        }

        void OnMain(Action action) => main.Invoke(action);

        // As Android delivers a key: down and up to the activity; what it does not take goes to the focused field
        // (Enter ends its input, a letter is typed into it).
        void Key(Keycode code)
        {
            if (code == Keycode.Back)
            {
                Back();
                return;
            }
            var handled = activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, code));
            activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, code));
            if (!handled && code == Keycode.Enter)
                screen.Enter();
            else if (!handled && code >= Keycode.A && code <= Keycode.Z)
                screen.TypeKey(code.ToString().ToLowerInvariant());
        }

        void Back()
        {
            activity.OnBackPressed();
            if (activity.IsFinishing)
                End();
        }

        void End()
        {
            if (Ended)
                return;
            Ended = true;
            Console.WriteLine("(the app has ended)");
            main.Stop();
        }

        public void Stop()
        {
            if (main == null)
                return;
            End();
            PopupNavigation.Instance.PopAllAsync();
            screen?.Detach();
            printer.Stop();
            global::Android.OS.Process.Killed -= End;
            Console.SetOut(console);
            main = null;
        }

        string Settle()
        {
            if (!Ended)
                main.WaitIdle(150, 10000);
            lock (output)
            {
                var text = output.ToString();
                output.Clear();
                return text;
            }
        }

        // Everything the app's side prints is the screen: kept for Execute's answer, and echoed when asked.
        sealed class ScreenWriter : TextWriter
        {
            readonly AndroidDevice device;

            public ScreenWriter(AndroidDevice device) { this.device = device; }

            public override Encoding Encoding => Encoding.UTF8;

            public override void Write(char value) => Write(value.ToString());

            public override void Write(string value)
            {
                lock (device.output)
                    device.output.Append(value);
                if (device.Echo)
                    device.console.Write(value);
            }
        }
    }
}
