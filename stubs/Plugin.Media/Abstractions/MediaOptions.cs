// Stand-in for the Xamarin Media plugin (Plugin.Media): the options of taking and picking a photo.
namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full,
        Custom,
        MaxWidthHeight
    }

    public enum CameraDevice
    {
        Rear,
        Front
    }

    public class StoreCameraMediaOptions
    {
        // The folder under the device's Pictures folder the photo is stored in.
        public string Directory { get; set; }

        public bool SaveToAlbum { get; set; }

        public int CompressionQuality { get; set; } = 100;

        public int CustomPhotoSize { get; set; } = 100;

        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;

        public int? MaxWidthHeight { get; set; }

        public CameraDevice DefaultCamera { get; set; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }
}
