// Stand-in for the phone: it keeps the device in a folder and launches the app's main activity on its main thread.
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    public static class Phone
    {
        private static MainLoop mainLoop;

        // Launches the app on the device in deviceFolder, with an invite link as the launch intent's data if given.
        public static Screen Launch(string deviceFolder, string link = null)
        {
            var device = Path.GetFullPath(deviceFolder);
            var storage = Path.Combine(device, "sdcard");
            var data = Path.Combine(device, "data");
            foreach (var folder in new[] { "Pictures", "DCIM", "Movies", "Download" })
            {
                Directory.CreateDirectory(Path.Combine(storage, folder));
            }
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
            Environment.SetEnvironmentVariable("ANDROID_DATA", data);

            mainLoop?.Stop();
            mainLoop = new MainLoop();

            var intent = link == null
                ? new Intent(Intent.ActionMain)
                : new Intent(Intent.ActionView, Android.Net.Uri.Parse(link));
            var before = Screen.Current;
            ExceptionDispatchInfo error = null;
            var created = new ManualResetEventSlim();
            mainLoop.Post(state =>
            {
                try
                {
                    var activity = new BrilaDex.Droid.MainActivity { Intent = intent };
                    // Only the create step runs, with no saved state, unlike a real Android
                    // launch, which goes on to start and resume the activity.
                    activity.PerformCreate(null);
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    created.Set();
                }
            }, null);
            created.Wait();
            error?.Throw();

            if (Screen.Current == null || Screen.Current == before)
            {
                throw new InvalidOperationException("The main activity did not load an application.");
            }
            return Screen.Current;
        }
    }
}
