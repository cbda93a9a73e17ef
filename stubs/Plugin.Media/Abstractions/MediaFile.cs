// Stand-in for the Xamarin Media plugin (Plugin.Media): a taken or picked photo file.
using System;
using System.IO;

namespace Plugin.Media.Abstractions
{
    public class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        // Holds nothing open: each GetStream opens its own stream for the caller to close.
        public void Dispose()
        {
        }
    }
}
