// Stand-in for Android.Widget.Toast of Mono.Android: a shown toast is a line on the screen.
using Android.Content;
using Android.Runtime;

namespace Android.Widget
{
    public class Toast
    {
        private readonly string text;

        private Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            ScreenOutput.Print("toast: " + text);
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }
}
