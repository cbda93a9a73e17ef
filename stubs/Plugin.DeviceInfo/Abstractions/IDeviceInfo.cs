// Stand-in for the Xamarin DeviceInfo plugin (Plugin.DeviceInfo): the device-info interface and platforms.
namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Id { get; }

        Platform Platform { get; }
    }

    public enum Platform
    {
        Unknown,
        Android,
        iOS
    }
}
