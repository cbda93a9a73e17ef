// Stand-in for the Xamarin Media plugin (Plugin.Media): the phone's camera and photo picker. The
// camera can't be had here, so a taken photo is a blank placeholder image stored under
// $EXTERNAL_STORAGE/Pictures; a pick is the newest image in the device's storage ($EXTERNAL_STORAGE).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }

    class MediaImplementation : IMedia
    {
        const int PlaceholderSide = 64;

        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };

        public bool IsCameraAvailable => true;

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.Run(() =>
        {
            var folder = Path.Combine(Storage(), "Pictures", options.Directory ?? "");
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".png");
            File.WriteAllBytes(path, PlaceholderImage.WhitePng(PlaceholderSide, PlaceholderSide));
            return new MediaFile(path);
        });

        // null when the storage holds no image, as when the user backs out of the picker.
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.Run(() =>
        {
            var root = Storage();
            if (!Directory.Exists(root))
            {
                return null;
            }

            var newest = Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .Where(path => imageExtensions.Contains(Path.GetExtension(path).ToLowerInvariant()))
                .OrderByDescending(File.GetLastWriteTimeUtc)
                .FirstOrDefault();
            return newest == null ? null : new MediaFile(newest);
        });

        static string Storage() =>
            Environment.GetEnvironmentVariable("EXTERNAL_STORAGE")
            ?? throw new InvalidOperationException("EXTERNAL_STORAGE is not set.");
    }
}
