// Stand-in for the Xamarin DownloadManager plugin (Plugin.DownloadManager): downloads over HTTP in
// the background into the device's Download folder ($EXTERNAL_STORAGE/Download).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Plugin.DownloadManager.Abstractions;

namespace Plugin.DownloadManager
{
    public static class CrossDownloadManager
    {
        public static IDownloadManager Current { get; } = new DownloadManagerImplementation();
    }

    class DownloadFile : IDownloadFile
    {
        volatile DownloadFileStatus status = DownloadFileStatus.INITIALIZED;

        public DownloadFile(string url)
        {
            Url = url;
        }

        public string Url { get; }

        public DownloadFileStatus Status
        {
            get => status;
            set => status = value;
        }

        public string DestinationPathName { get; set; }

        public CancellationTokenSource Cancel { get; } = new CancellationTokenSource();
    }

    class DownloadManagerImplementation : IDownloadManager
    {
        static readonly HttpClient client = new HttpClient();

        public IDownloadFile CreateDownloadFile(string url) => new DownloadFile(url);

        // Every network counts: this machine has no mobile network to avoid.
        public void Start(IDownloadFile file, bool mobileNetworkAllowed = true)
        {
            var download = (DownloadFile)file;
            download.Status = DownloadFileStatus.RUNNING;
            Task.Run(() => DownloadAsync(download));
        }

        public void Abort(IDownloadFile file)
        {
            var download = (DownloadFile)file;
            download.Status = DownloadFileStatus.CANCELED;
            download.Cancel.Cancel();
        }

        static async Task DownloadAsync(DownloadFile download)
        {
            try
            {
                var uri = new Uri(download.Url);
                var folder = Path.Combine(Environment.GetEnvironmentVariable("EXTERNAL_STORAGE"), "Download");
                Directory.CreateDirectory(folder);
                download.DestinationPathName = Path.Combine(folder, Uri.UnescapeDataString(uri.Segments.Last()));

                using (var response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, download.Cancel.Token))
                {
                    response.EnsureSuccessStatusCode();
                    using (var source = await response.Content.ReadAsStreamAsync())
                    using (var target = File.Create(download.DestinationPathName))
                    {
                        await source.CopyToAsync(target, 81920, download.Cancel.Token);
                    }
                }
                download.Status = DownloadFileStatus.COMPLETED;
            }
            catch (Exception)
            {
                if (File.Exists(download.DestinationPathName))
                {
                    File.Delete(download.DestinationPathName);
                }
                download.Status = download.Cancel.IsCancellationRequested
                    ? DownloadFileStatus.CANCELED
                    : DownloadFileStatus.FAILED;
            }
        }
    }
}
