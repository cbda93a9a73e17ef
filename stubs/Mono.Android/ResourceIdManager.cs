// Stand-in for Android.Runtime.ResourceIdManager of Mono.Android: the generated Resource classes call it.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Resource ids are fixed in the generated classes here; there is no library to update them from.
        public static void UpdateIdValues()
        {
        }
    }
}
