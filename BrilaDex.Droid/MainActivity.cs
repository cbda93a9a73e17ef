using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace BrilaDex.Droid
{
    /// <summary>
    /// The start: an invite link the app was opened with is handed to the shared app, whose
    /// events page joins the event.
    /// </summary>
    [Activity(Label = "Share Memories", MainLauncher = true)]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = EventInvite.InviteScheme,
        DataHost = EventInvite.InviteHost)]
    public class MainActivity : FormsAppCompatActivity
    {
        internal static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Instance = this;

            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            if (Intent?.Data != null)
            {
                App.strDeepLink = Intent.Data.ToString();
            }

            LoadApplication(new App());
        }
    }
}
