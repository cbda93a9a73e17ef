// Stand-in for Android.App.Application of Mono.Android: the context of the running app.
using Android.Content;

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }
}
