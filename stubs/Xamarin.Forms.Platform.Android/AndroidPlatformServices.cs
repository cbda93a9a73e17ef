// Stand-in for the platform services of Xamarin.Forms.Platform.Android: threads, timers, sizes and files of this phone.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        private static readonly HttpClient http = new HttpClient();

        private readonly global::Android.Content.Context activity;

        public AndroidPlatformServices(global::Android.Content.Context activity)
        {
            this.activity = activity;
        }

        public bool IsInvokeRequired => !Forms.IsMainThread;

        /// <summary>
        /// This is fixed to Light, whereas the platform reads the device's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            Forms.BeginInvokeOnMainThread(action);
        }

        public Ticker CreateTicker()
        {
            return new MainThreadTicker();
        }

        // The app's own assembly first, so its [assembly: Dependency] classes are found.
        public Assembly[] GetAssemblies()
        {
            return new[] { activity.GetType().Assembly }
                .Concat(AppDomain.CurrentDomain.GetAssemblies())
                .Distinct()
                .ToArray();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        // Android's text sizes, in scaled pixels.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Title:
                    return 24;
                default:
                    return 17;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new AppFileStore();
        }

        // Opening an address starts the activity that views it.
        public void OpenUriAction(Uri uri)
        {
            activity.StartActivity(new global::Android.Content.Intent(global::Android.Content.Intent.ActionView,
                global::Android.Net.Uri.Parse(uri.OriginalString)));
        }

        // Calls back on the main thread after each interval while the callback returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(state =>
            {
                Forms.BeginInvokeOnMainThread(() =>
                {
                    if (callback())
                    {
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    }
                    else
                    {
                        timer.Dispose();
                    }
                });
            }, null, interval, Timeout.InfiniteTimeSpan);
        }

        // The app is quit as Android quits it: its activity finishes.
        public void QuitApplication()
        {
            if (activity is global::Android.App.Activity running)
            {
                if (Forms.IsMainThread)
                {
                    running.Finish();
                }
                else
                {
                    Forms.BeginInvokeOnMainThread(running.Finish);
                }
            }
        }

        // Nothing is drawn, so views take no room of their own.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(Size.Zero);
        }

        // Sends animation frames on the main thread about 60 times a second while enabled.
        private sealed class MainThreadTicker : Ticker
        {
            private Timer timer;

            protected override void EnableTimer()
            {
                timer = new Timer(state => Forms.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    // A phone screen of 1080 x 1920 pixels at density 3.
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        public AndroidDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        /// <summary>
        /// These sizes, the scale and the portrait orientation are fixed here, whereas the platform
        /// reads them from the device's display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }
}
