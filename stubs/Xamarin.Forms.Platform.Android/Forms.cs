// Stand-in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android: Init hooks Xamarin.Forms up to this phone.
using System;
using System.Threading;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        // The main thread's loop, where page code runs and awaits resume.
        internal static SynchronizationContext MainContext { get; private set; }

        internal static int MainThreadId { get; private set; }

        internal static bool IsMainThread => MainContext != null && Thread.CurrentThread.ManagedThreadId == MainThreadId;

        // Must be called on the main thread, which runs a SynchronizationContext loop.
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            if (activity == null)
            {
                throw new ArgumentNullException(nameof(activity));
            }
            MainContext = SynchronizationContext.Current
                ?? throw new InvalidOperationException("Forms.Init must be called on the main thread, which has a SynchronizationContext.");
            MainThreadId = Thread.CurrentThread.ManagedThreadId;

            // A ticker of an earlier launch would post to that launch's loop.
            Ticker.SetDefault(null);
            Device.PlatformServices = new AndroidPlatformServices(activity);
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(new string[0]);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertyStore>();
        }

        internal static void BeginInvokeOnMainThread(Action action)
        {
            MainContext.Post(state => action(), null);
        }
    }
}
