// Stand-in for the FFImageLoading package: which cache an image is kept in.
namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All
    }
}
