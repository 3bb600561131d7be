// Stand-in for the phone platform (no Android/iOS renderer can run here): the Xamarin.Forms
// platform services, a main thread with a queue, a ticker, device sizes and the application's
// persisted properties, set up so that the real app can start and be driven headless.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZalbeVex.Host
{
    /// <summary>
    /// The UI thread: work posted to it waits in a queue until the host runs it.
    /// </summary>
    public class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        public Thread Thread { get; } = Thread.CurrentThread;

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(_ => { d(state); done.Set(); }, null);
                done.Wait();
            }
        }

        /// <summary>
        /// Runs one queued piece of work; false when none came within the timeout.
        /// </summary>
        public bool RunOne(TimeSpan timeout)
        {
            if (!_queue.TryTake(out var work, timeout))
                return false;
            work();
            return true;
        }
    }

    public class PlatformServices : IPlatformServices
    {
        private readonly MainThread _mainThread;

        public PlatformServices(MainThread mainThread)
        {
            _mainThread = mainThread;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != _mainThread.Thread;

        /// <summary>
        /// Always Light, whereas a device reports the theme the user has chosen.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            _mainThread.Post(_ => action(), null);
        }

        public Ticker CreateTicker()
        {
            return new HostTicker(_mainThread);
        }

        public Assembly[] GetAssemblies()
        {
            // Xamarin.Forms.Xaml must be in the list before the first DependencyService scan.
            return AppDomain.CurrentDomain.GetAssemblies().Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly }).ToArray();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new HostStorage();
        }

        public void OpenUriAction(Uri uri)
        {
            // The address is only printed and not handed to the system to open, as it would be on
            // a device.
            Console.WriteLine("open: " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every view measures at most 100 by 20 whatever its content, whereas a renderer
            // measures the native control. Layout sizes here therefore differ from a device's.
            return new SizeRequest(new Size(Math.Min(100, widthConstraint), Math.Min(20, heightConstraint)));
        }
    }

    public class HostTicker : Ticker
    {
        private readonly MainThread _mainThread;
        private Timer _timer;

        public HostTicker(MainThread mainThread)
        {
            _mainThread = mainThread;
        }

        protected override void EnableTimer()
        {
            _timer = new Timer(_ => _mainThread.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    public class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// These sizes are fixed rather than read from a real display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // This dictionary is empty, whereas a device supplies the entries behind
            // Device.Styles. Styles looked up by those keys are not found here.
            return new ResourceDictionary();
        }
    }

    /// <summary>
    /// The application's own storage (Xamarin.Forms keeps the images of URL sources there): a
    /// folder in the temp folder.
    /// </summary>
    public class HostStorage : IIsolatedStorageFile
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "zalbevex-storage");

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Path.Combine(Root, path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Path.Combine(Root, path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Path.Combine(Root, path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Path.Combine(Root, path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return OpenFileAsync(path, mode, access, FileShare.None);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Root);
            return Task.FromResult<Stream>(new FileStream(Path.Combine(Root, path), mode, access, share));
        }
    }

    /// <summary>
    /// Application.Properties, kept in a JSON file when a path is given, else in memory.
    /// </summary>
    public class PropertiesStore : IDeserializer
    {
        public static string Path { get; set; }
        private static IDictionary<string, object> _memory = new Dictionary<string, object>();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = Path != null && File.Exists(Path)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(Path))
                : new Dictionary<string, object>(_memory);
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            if (Path != null)
                File.WriteAllText(Path, JsonConvert.SerializeObject(properties));
            else
                _memory = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }

        public static void Clear()
        {
            _memory = new Dictionary<string, object>();
            if (Path != null && File.Exists(Path))
                File.Delete(Path);
        }
    }
}
