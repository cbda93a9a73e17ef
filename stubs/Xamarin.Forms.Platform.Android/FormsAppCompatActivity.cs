// Stand-in for FormsAppCompatActivity of Xamarin.Forms.Platform.Android: the activity that runs a Xamarin.Forms app.
using Rg.Plugins.Popup.Services;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        // Starts the app as Android's platform does: after OnCreate the app starts and its main page appears.
        protected void LoadApplication(Application application)
        {
            if (application == null)
            {
                throw new System.ArgumentNullException(nameof(application));
            }

            // Popups of an earlier launch in this process are gone with that launch's window.
            PopupNavigation.Reset();
            var platform = new AppPlatform(this, application);
            new Screen(platform);
            Forms.BeginInvokeOnMainThread(platform.Start);
        }
    }
}
