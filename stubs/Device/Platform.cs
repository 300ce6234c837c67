// Stand-in for the Xamarin.Forms Android platform services: main thread, timers, named sizes, screen, system resources.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lordalia.Emulator
{
    sealed class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly MainThread main;
        readonly Action quit;

        public PlatformServices(MainThread main, Action quit)
        {
            this.main = main;
            this.quit = quit;
        }

        public bool IsInvokeRequired => !main.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Fixed at Light here, whatever the system setting; on Android the platform reports the
        /// device's own light or dark mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => main.Post(action);

        public Ticker CreateTicker() => new MainThreadTicker(main);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        // Android's text sizes, in scaled pixels.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Caption: return 12;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 96;
                default: return typeof(Button).IsAssignableFrom(targetElementType) ? 14 : 16;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        // The app's own storage (UriImageSource's image cache): the data folder.
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage(Environment.GetEnvironmentVariable("LORDALIA_DATA"));

        /// <summary>
        /// Only prints the URI; on Android the platform starts an activity to view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("OPEN " + uri);

        // Like a Handler's PostDelayed: each tick runs on the main thread and schedules the next while it returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Delay(interval).ContinueWith(_ => main.Post(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }));
        }

        public void QuitApplication() => quit();

        // Nothing is measured natively here.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
    }

    // Android's per-app isolated storage, as files under one folder.
    sealed class AppStorage : IIsolatedStorageFile
    {
        readonly string root;

        public AppStorage(string root) { this.root = root; }

        string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    // Animation frames every 16 ms on the main thread.
    sealed class MainThreadTicker : Ticker
    {
        readonly MainThread main;
        Timer timer;

        public MainThreadTicker(MainThread main) { this.main = main; }

        protected override void EnableTimer() => timer = new Timer(_ => main.Post(() => SendSignals()), null, 16, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    // A 1280x800 tablet at density 1.
    sealed class ScreenInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1280, 800);

        public override Size ScaledScreenSize => PixelScreenSize;

        public override double ScalingFactor => 1;
    }

    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary here; on Android it holds the text styles that the Device.Styles
        /// keys refer to, so those styles find nothing in this stub.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
