// Stand-in for Android.OS.Bundle of Mono.Android: the saved state handed to OnCreate (none here).
namespace Android.OS
{
    public class Bundle
    {
    }
}
