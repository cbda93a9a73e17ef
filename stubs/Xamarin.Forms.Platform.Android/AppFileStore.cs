// Stand-in for the app's file store of Xamarin.Forms.Platform.Android: files under $ANDROID_DATA/files (UriImageSource keeps its cache there).
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AppFileStore : IIsolatedStorageFile
    {
        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(FullPath(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(FullPath(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(FullPath(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(FullPath(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(new FileStream(FullPath(path), mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(FullPath(path), mode, access, share));
        }

        // Read at each call: the launcher points ANDROID_DATA at the device's private folder.
        private static string FullPath(string path)
        {
            var data = Environment.GetEnvironmentVariable("ANDROID_DATA");
            if (string.IsNullOrEmpty(data))
            {
                throw new InvalidOperationException("ANDROID_DATA is not set: the app has no private folder.");
            }
            var root = Path.Combine(data, "files");
            Directory.CreateDirectory(root);
            return Path.Combine(root, path);
        }
    }
}
