using Android.App;
using Android.Content;
using BrilaDex.Droid;
using BrilaDex.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(EventInvite))]
namespace BrilaDex.Droid
{
    /// <summary>
    /// Shares an invite to an event. The link opens the app (see MainActivity's intent filter)
    /// and reads as EventPage parses it: segment 3 is ReferralCode=..., segment 4 EventID=....
    /// </summary>
    public class EventInvite : IEventInvite
    {
        public const string InviteScheme = "sharememories";
        public const string InviteHost = "invite";

        public void SendInvitationID(string ReferralID, string EventID, string eventName, string createdBy)
        {
            string link = InviteScheme + "://" + InviteHost + "/ReferralCode=" + ReferralID + "/EventID=" + EventID;
            string text = createdBy + " invites you to the event \"" + eventName + "\" on Share Memories: " + link;

            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraSubject, eventName);
            intent.PutExtra(Intent.ExtraText, text);

            var chooser = Intent.CreateChooser(intent, "Send Invite");
            chooser.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(chooser);
        }
    }
}
