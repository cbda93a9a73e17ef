// Stand-in for the Xamarin DeviceInfo plugin (Plugin.DeviceInfo): this device is an Android phone
// whose id is made once and kept in the app's data folder ($ANDROID_DATA/device_id).
using System;
using System.IO;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
    }

    class DeviceInfoImplementation : IDeviceInfo
    {
        public string Id => ReadOrMakeId();

        public Platform Platform => Platform.Android;

        static string ReadOrMakeId()
        {
            var folder = Environment.GetEnvironmentVariable("ANDROID_DATA");
            var path = string.IsNullOrEmpty(folder)
                ? Path.Combine(Path.GetTempPath(), "Plugin.DeviceInfo.device_id")
                : Path.Combine(folder, "device_id");
            if (File.Exists(path))
            {
                return File.ReadAllText(path).Trim();
            }

            var newId = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, newId);
            return newId;
        }
    }
}
