using System;
using System.Net;

namespace XWoM.Downloader
{
    /// <summary>
    /// Downloads a file in the background, reports its percentage to an IProgress and calls its
    /// DownloadedCallback when done; Error then holds what made the download fail, or null.
    /// </summary>
    class Downloader
    {
        public Exception Error { get; private set; }

        public void Download(string address, string fileName, IProgress progress)
        {
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (sender, e) =>
            {
                progress.Progress = e.ProgressPercentage * progress.ProgressMax / 100;
            };
            client.DownloadFileCompleted += (sender, e) =>
            {
                Error = e.Error;
                client.Dispose();
                progress.DownloadedCallback();
            };
            client.DownloadFileAsync(new Uri(address), fileName);
        }
    }
}
