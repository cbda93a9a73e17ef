/*
 * Walks the external storage tree depth-first and gathers, for each folder, the full paths of the
 * files whose names end in one of the given extensions. Photo and video lists differ only in that
 * extension set. A folder with no match is left out but its subfolders are still searched, and
 * subfolders go in name order, so a parent comes before its children.
 */
using System.Collections.Generic;
using System.Linq;
using BrilaDex.Droid;
using BrilaDex.Interfaces;
using BrilaDex.Models;

[assembly: Xamarin.Forms.Dependency(typeof(PhotoGallery))]
namespace BrilaDex.Droid
{
    /// <summary>
    /// Lists the folders of the device's external storage that hold images or videos, each with
    /// the paths of those files.
    /// </summary>
    public class PhotoGallery : IPhotoGallery
    {
        static readonly string[] imageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
        static readonly string[] videoExtensions = { ".mp4", ".3gp", ".mkv", ".webm" };

        public List<Fold> GetAllPhotoList()
        {
            return GetFolders(imageExtensions);
        }

        public List<Fold> GetAllVideoList()
        {
            return GetFolders(videoExtensions);
        }

        List<Fold> GetFolders(string[] extensions)
        {
            var folders = new List<Fold>();
            AddFolders(Android.OS.Environment.ExternalStorageDirectory, extensions, folders);
            return folders;
        }

        void AddFolders(Java.IO.File directory, string[] extensions, List<Fold> folders)
        {
            var files = directory.ListFiles();
            // ListFiles gives null for a folder that cannot be read, and the scan then skips that
            // branch instead of failing.
            if (files == null)
                return;

            // The name is lowercased first, so "IMG.JPG" matches ".jpg". The paths are sorted as
            // plain strings.
            var items = files.Where(f => f.IsFile && extensions.Any(x => f.Name.ToLower().EndsWith(x)))
                             .Select(f => f.AbsolutePath)
                             .OrderBy(p => p)
                             .ToList();
            // Only the folder's own name is kept, so two folders named alike in different places
            // give two entries with the same Name.
            if (items.Count > 0)
                folders.Add(new Fold { Name = directory.Name, items = items });

            foreach (var subDirectory in files.Where(f => f.IsDirectory).OrderBy(f => f.Name))
                AddFolders(subDirectory, extensions, folders);
        }
    }
}
