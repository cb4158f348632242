/*
 * Runs the Downloader against a one-shot HttpListener on loopback and checks what a caller sees
 * afterwards: the written file, the progress value, the callback count and the Error property. The
 * Download helper starts the server, starts the download and blocks until DownloadedCallback sets
 * Done, so each test only reads the results.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace XWoM.Tests
{
    public class DownloaderTests
    {
        class TestProgress : Downloader.IProgress
        {
            public double Progress { get; set; }
            /// <summary>
            /// Fixed at 250, so a full download is checked by Progress ending at exactly 250.
            /// </summary>
            public double ProgressMax { get { return 250; } }
            public int Callbacks;
            public ManualResetEvent Done = new ManualResetEvent(false);

            public void DownloadedCallback()
            {
                // Interlocked because the callback may run on another thread than the test; the
                // count lets the tests require exactly one call.
                Interlocked.Increment(ref Callbacks);
                Done.Set();
            }
        }

        // Downloads into fileName from a loopback server that serves the body, or a 404 when it is
        // null, and waits for the callback.
        static Downloader.Downloader Download(byte[] body, string fileName, TestProgress progress)
        {
            // Binding port 0 makes the system pick a free port; the listener is stopped again so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            Downloader.Downloader downloader = new Downloader.Downloader();
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(address);
                listener.Start();
                // Serves just one request, which is all a single download needs.
                listener.BeginGetContext(result =>
                {
                    HttpListenerResponse response = listener.EndGetContext(result).Response;
                    if (body == null)
                        response.StatusCode = 404;
                    else
                    {
                        // Set before the first write, since that write sends the headers.
                        response.ContentLength64 = body.Length;
                        response.OutputStream.Write(body, 0, body.Length);
                    }
                    response.Close();
                }, null);
                downloader.Download(address + "CoreFiles.zip", fileName, progress);
                // Waits up to 10 seconds inside the using block, so the server stays up until the
                // callback arrives.
                Assert.True(progress.Done.WaitOne(10000));
            }
            return downloader;
        }

        [Fact]
        public void DownloadWritesTheFileFillsTheProgressAndCallsBackOnce()
        {
            byte[] body = new byte[200000];
            // Seed 1 gives the same bytes on every run.
            new Random(1).NextBytes(body);
            string fileName = Path.GetTempFileName();
            TestProgress progress = new TestProgress();
            Downloader.Downloader downloader = Download(body, fileName, progress);
            Assert.Equal(body, File.ReadAllBytes(fileName));
            Assert.Equal(progress.ProgressMax, progress.Progress);
            Assert.Equal(1, progress.Callbacks);
            Assert.Null(downloader.Error);
            File.Delete(fileName);
        }

        [Fact]
        public void FailedDownloadKeepsTheErrorAndStillCallsBack()
        {
            string fileName = Path.GetTempFileName();
            TestProgress progress = new TestProgress();
            Downloader.Downloader downloader = Download(null, fileName, progress);
            Assert.IsType<WebException>(downloader.Error);
            Assert.Equal(1, progress.Callbacks);
            File.Delete(fileName);
        }
    }
}
