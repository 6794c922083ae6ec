// Stands in for the phone's Xamarin.Forms platform services (what Forms.Init sets on a real
// Android device): not a real platform. Invokes and timers go to the device's main loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PellaVik.Device
{
    sealed class PlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        readonly Action<string> report;

        public PlatformServices(MainLoop loop, Action<string> report)
        {
            this.loop = loop;
            this.report = report;
        }

        public bool IsInvokeRequired => !loop.IsLoopThread;
        public string RuntimePlatform => Xamarin.Forms.Device.Android;
        /// <summary>
        /// Always Light, whatever the phone is set to, while on Android the requested theme follows
        /// the system's dark or light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            void Tick()
            {
                if (callback())
                    loop.PostAfter(interval, Tick);
            }
            loop.PostAfter(interval, Tick);
        }

        public Ticker CreateTicker() => new LoopTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: case NamedSize.Subtitle: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Header: return 22;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var bytes = await client.GetByteArrayAsync(uri);
                return new MemoryStream(bytes);
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new NoFiles();

        /// <summary>
        /// Only reports the address, while Android starts an activity to open it.
        /// </summary>
        public void OpenUriAction(Uri uri) => report("OPEN: " + uri);

        public void QuitApplication() => report("QUIT");

        // No layout is done here; a small size keeps measuring code quiet.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 40));
    }

    /// <summary>The app's file store (Forms keeps its image cache there): it keeps nothing.</summary>
    sealed class NoFiles : IIsolatedStorageFile
    {
        public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);
        /// <summary>
        /// Each open gives a fresh empty stream, so what is written is lost and nothing is read
        /// back, unlike Android's store, which keeps files on disk.
        /// </summary>
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new MemoryStream());
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new MemoryStream());
    }

    /// <summary>Animation ticks, every 16 ms on the main loop while animations run.</summary>
    sealed class LoopTicker : Ticker
    {
        readonly MainLoop loop;
        int generation;

        public LoopTicker(MainLoop loop) { this.loop = loop; }

        protected override void EnableTimer()
        {
            int mine = ++generation;
            void Tick()
            {
                if (mine != generation) return;
                SendSignals();
                if (mine == generation)
                    loop.PostAfter(TimeSpan.FromMilliseconds(16), Tick);
            }
            loop.PostAfter(TimeSpan.FromMilliseconds(16), Tick);
        }

        protected override void DisableTimer() => generation++;
    }

    /// <summary>A 1080 x 2340 phone screen at density 3, upright.</summary>
    sealed class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 2340);
        public override Size ScaledScreenSize => new Size(360, 780);
        public override double ScalingFactor => 3;
    }

    /// <summary>The platform's system styles: none.</summary>
    sealed class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so system style keys resolve to nothing here, whereas Android's
        /// provider fills them with its own text styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
