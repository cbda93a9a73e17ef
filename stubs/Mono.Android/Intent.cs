// Stand-in for Android.Content.Intent of Mono.Android: an action, its data and string extras.
using System.Collections.Generic;

namespace Android.Content
{
    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        private const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        internal string Type { get; private set; }

        internal ActivityFlags Flags { get; private set; }

        // The intent a chooser lets the user send on.
        internal Intent Target { get; private set; }

        public static Intent CreateChooser(Intent target, string title)
        {
            // Android keeps the target as the chooser's EXTRA_INTENT extra, but here it is held in
            // Target, since extras here hold only strings and GetStringExtra cannot reach it.
            var chooser = new Intent(ActionChooser) { Target = target };
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            return extras.TryGetValue(name, out var value) ? value : null;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    /// <summary>
    /// NewTask is the only one of Android's activity flags declared here, and its value matches
    /// FLAG_ACTIVITY_NEW_TASK.
    /// </summary>
    [System.Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }
}
