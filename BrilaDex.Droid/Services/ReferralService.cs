/*
 * Shares a link by building a plain-text send intent with the link as its text and opening the
 * system chooser titled "Share".
 */
using Android.App;
using Android.Content;
using BrilaDex.Droid;
using BrilaDex.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(ReferralService))]
namespace BrilaDex.Droid
{
    /// <summary>
    /// Shares a link (an event item's address) through the share sheet.
    /// </summary>
    public class ReferralService : IReferralService
    {
        public void SendReferral(string url)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, url);

            var chooser = Intent.CreateChooser(intent, "Share");
            // NewTask is needed because the chooser starts from the application context, not from
            // an activity.
            chooser.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(chooser);
        }
    }
}
