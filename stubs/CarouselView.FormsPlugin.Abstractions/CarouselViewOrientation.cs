// Stand-in for the CarouselView.FormsPlugin package: the direction pages are swiped in.
namespace CarouselView.FormsPlugin.Abstractions
{
    public enum CarouselViewOrientation
    {
        Horizontal,
        Vertical
    }
}
