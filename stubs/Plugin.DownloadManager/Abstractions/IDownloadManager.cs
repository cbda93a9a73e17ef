// Stand-in for the Xamarin DownloadManager plugin (Plugin.DownloadManager): the download manager
// interface, a download and its states.
namespace Plugin.DownloadManager.Abstractions
{
    public interface IDownloadManager
    {
        IDownloadFile CreateDownloadFile(string url);

        void Start(IDownloadFile file, bool mobileNetworkAllowed = true);

        void Abort(IDownloadFile file);
    }

    public interface IDownloadFile
    {
        string Url { get; }

        DownloadFileStatus Status { get; }

        string DestinationPathName { get; }
    }

    public enum DownloadFileStatus
    {
        INITIALIZED,
        PENDING,
        RUNNING,
        PAUSED,
        COMPLETED,
        CANCELED,
        FAILED
    }
}
