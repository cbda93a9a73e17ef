// Stand-in for the FFImageLoading.Forms package: an Image carrying the caching and placeholder settings.
using System;
using FFImageLoading.Cache;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// This stub derives from Image, unlike the package's CachedImage, which derives from View. The
    /// placeholder, downsampling and cache settings are only stored and change nothing shown, while
    /// the package uses them when it loads an image.
    /// </summary>
    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null);

        public static readonly BindableProperty ErrorPlaceholderProperty =
            BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage), null);

        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public static readonly BindableProperty CacheDurationProperty =
            BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage), null);

        public static readonly BindableProperty CacheTypeProperty =
            BindableProperty.Create(nameof(CacheType), typeof(CacheType?), typeof(CachedImage), null);

        public ImageSource LoadingPlaceholder
        {
            get { return (ImageSource)GetValue(LoadingPlaceholderProperty); }
            set { SetValue(LoadingPlaceholderProperty, value); }
        }

        public ImageSource ErrorPlaceholder
        {
            get { return (ImageSource)GetValue(ErrorPlaceholderProperty); }
            set { SetValue(ErrorPlaceholderProperty, value); }
        }

        public bool DownsampleToViewSize
        {
            get { return (bool)GetValue(DownsampleToViewSizeProperty); }
            set { SetValue(DownsampleToViewSizeProperty, value); }
        }

        public TimeSpan? CacheDuration
        {
            get { return (TimeSpan?)GetValue(CacheDurationProperty); }
            set { SetValue(CacheDurationProperty, value); }
        }

        public CacheType? CacheType
        {
            get { return (CacheType?)GetValue(CacheTypeProperty); }
            set { SetValue(CacheTypeProperty, value); }
        }
    }
}
