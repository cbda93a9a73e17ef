// Stand-in for Android.OS.Environment of Mono.Android: the shared storage is the folder named by EXTERNAL_STORAGE.
using System;

namespace Android.OS
{
    public class Environment
    {
        public const string DirectoryPictures = "Pictures";
        public const string DirectoryDcim = "DCIM";
        public const string DirectoryMovies = "Movies";
        public const string DirectoryDownloads = "Download";

        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
                // Android's getter returns a storage path rather than throwing, but here an unset
                // or empty EXTERNAL_STORAGE throws InvalidOperationException.
                if (string.IsNullOrEmpty(path))
                {
                    throw new InvalidOperationException("EXTERNAL_STORAGE is not set: the device has no shared storage.");
                }
                return new Java.IO.File(path);
            }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(ExternalStorageDirectory, type);
        }
    }
}
