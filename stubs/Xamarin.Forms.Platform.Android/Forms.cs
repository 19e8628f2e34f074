// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init: makes the served Xamarin.Forms run
// without a screen. It sets Device.PlatformServices (main-thread work goes to the Android main
// Looper's queue, which the host pumps), Device.Info for the one phone screen, the idiom, the
// system resources Application asks for, and registers the renderers, effects and dependencies
// the loaded assemblies export.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static bool _registered;

        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo(activity);
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(new List<string>());

            if (!_registered)
            {
                _registered = true;
                DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
                Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            }

            IsInitialized = true;
        }

        private sealed class AndroidPlatformServices : IPlatformServices
        {
            private static readonly HttpClient _http = new HttpClient();

            public bool IsInvokeRequired => Looper.MainLooper != Looper.MyLooper();

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => AndroidX.AppCompat.App.AppCompatDelegate.DefaultNightMode == AndroidX.AppCompat.App.AppCompatDelegate.ModeNightYes ? OSAppTheme.Dark : OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => new Handler(Looper.MainLooper).Post(action);

            public Ticker CreateTicker() => new AndroidTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                {
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("X2")));
                }
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro:
                        return 10;
                    case NamedSize.Small:
                        return 14;
                    case NamedSize.Medium:
                        return 17;
                    case NamedSize.Large:
                        return 22;
                    case NamedSize.Body:
                        return 16;
                    case NamedSize.Caption:
                        return 12;
                    case NamedSize.Header:
                        return 96;
                    case NamedSize.Title:
                        return 24;
                    case NamedSize.Subtitle:
                        return 16;
                    default:
                        return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                var response = await _http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorageFile(Context.FilesDir.AbsolutePath);

            public void OpenUriAction(Uri uri)
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.ToString()));
                intent.SetFlags(ActivityFlags.NewTask);
                Context.StartActivity(intent);
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                var handler = new Handler(Looper.MainLooper);
                void Tick()
                {
                    if (callback())
                    {
                        handler.PostDelayed(Tick, (long)interval.TotalMilliseconds);
                    }
                }

                handler.PostDelayed(Tick, (long)interval.TotalMilliseconds);
            }

            public void QuitApplication() => (Context as Android.App.Activity)?.Finish();

            /// <summary>Nothing is drawn here, so native views take no room of their own.</summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        }

        /// <summary>Animation frames every 16 ms, delivered on the main thread.</summary>
        private sealed class AndroidTicker : Ticker
        {
            private Timer _timer;

            protected override void EnableTimer()
            {
                var handler = new Handler(Looper.MainLooper);
                _timer = new Timer(_ => handler.Post(() => SendSignals(System.Environment.TickCount)), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        private sealed class AndroidDeviceInfo : DeviceInfo
        {
            private readonly Size _pixels;
            private readonly double _density;

            public AndroidDeviceInfo(Android.Content.Context context)
            {
                var metrics = context.Resources.DisplayMetrics;
                _pixels = new Size(metrics.WidthPixels, metrics.HeightPixels);
                _density = metrics.Density;
                CurrentOrientation = DeviceOrientation.Portrait;
            }

            public override Size PixelScreenSize => _pixels;

            public override Size ScaledScreenSize => new Size(_pixels.Width / _density, _pixels.Height / _density);

            public override double ScalingFactor => _density;
        }

        private sealed class ResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary
                {
                    [Device.Styles.TitleStyleKey] = TextStyle(24),
                    [Device.Styles.SubtitleStyleKey] = TextStyle(16),
                    [Device.Styles.BodyStyleKey] = TextStyle(16),
                    [Device.Styles.CaptionStyleKey] = TextStyle(12),
                    [Device.Styles.ListItemTextStyleKey] = TextStyle(16),
                    [Device.Styles.ListItemDetailTextStyleKey] = TextStyle(14),
                };
            }

            private static Style TextStyle(double fontSize)
            {
                return new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } } };
            }
        }

        private sealed class IsolatedStorageFile : IIsolatedStorageFile
        {
            private readonly string _root;

            public IsolatedStorageFile(string root)
            {
                _root = root;
            }

            public Task CreateDirectoryAsync(string path)
            {
                Directory.CreateDirectory(Path.Combine(_root, path));
                return Task.CompletedTask;
            }

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(_root, path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Path.Combine(_root, path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Path.Combine(_root, path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Path.Combine(_root, path), mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Path.Combine(_root, path), mode, access, share));
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
