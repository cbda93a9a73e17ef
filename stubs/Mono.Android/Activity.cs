// Stand-in for Android.App.Activity of Mono.Android: created by the launcher, finished by the app or the back button.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        // Raised once, when the activity starts finishing.
        internal event EventHandler Finishing;

        public void Finish()
        {
            if (IsFinishing)
            {
                return;
            }
            IsFinishing = true;
            Finishing?.Invoke(this, EventArgs.Empty);
        }

        // The app has one activity, so finishing the task's activities is finishing this one.
        public void FinishAffinity()
        {
            Finish();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        // What the system does on launch: the activity becomes the app's context, then is created.
        internal void PerformCreate(Bundle savedInstanceState)
        {
            ScreenOutput.MarkLaunch();
            Application.Context = this;
            OnCreate(savedInstanceState);
        }
    }
}
