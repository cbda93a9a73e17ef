// Stand-in for Android.Content.Context of Mono.Android: starting another activity shows it on the screen.
using Android.Runtime;

namespace Android.Content
{
    public class Context
    {
        // A send intent, alone or in a chooser, opens the share sheet; any other intent names the activity it opens.
        public virtual void StartActivity(Intent intent)
        {
            var shown = intent.Action == Intent.ActionChooser && intent.Target != null ? intent.Target : intent;
            if (shown.Action == Intent.ActionSend)
            {
                ScreenOutput.Print("share: " + shown.GetStringExtra(Intent.ExtraText));
            }
            else
            {
                ScreenOutput.Print(("activity: " + shown.Action + " " + shown.Data).TrimEnd());
            }
        }
    }
}
