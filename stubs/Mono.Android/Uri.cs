// Stand-in for Android.Net.Uri of Mono.Android: a parsed address that gives its text back.
using System;

namespace Android.Net
{
    public class Uri
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            if (uriString == null)
            {
                throw new ArgumentNullException(nameof(uriString));
            }
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }
}
