/*
 * Implements IMessage on Android as a toast on the application context, long or short, found by
 * the shared code through the dependency attribute.
 */
using Android.App;
using Android.Widget;
using BrilaDex.CustomControls;
using BrilaDex.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(MessageAndroid))]
namespace BrilaDex.Droid
{
    /// <summary>
    /// Shows the shared app's messages as toasts.
    /// </summary>
    public class MessageAndroid : IMessage
    {
        public void LongAlert(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }
    }
}
