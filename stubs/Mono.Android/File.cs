// Stand-in for Java.IO.File of Mono.Android: a path on the device's file system.
using System.IO;
using System.Linq;

namespace Java.IO
{
    public class File
    {
        private readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        public File(File parent, string child)
        {
            path = parent == null ? child : Path.Combine(parent.path, child);
        }

        public string AbsolutePath => Path.GetFullPath(path);

        public string Name => Path.GetFileName(path.TrimEnd('/'));

        public bool IsDirectory => Directory.Exists(path);

        public bool IsFile => System.IO.File.Exists(path);

        public bool Exists()
        {
            return IsDirectory || IsFile;
        }

        // The folder's entries by name, or null when this is not a folder.
        public File[] ListFiles()
        {
            if (!IsDirectory)
            {
                return null;
            }
            return Directory.GetFileSystemEntries(path)
                .OrderBy(entry => entry, System.StringComparer.Ordinal)
                .Select(entry => new File(entry))
                .ToArray();
        }

        // True when the folder was made, false when it already existed or could not be made.
        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return path;
        }
    }
}
