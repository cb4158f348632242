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
            public double ProgressMax { get { return 250; } }
            public int Callbacks;
            public ManualResetEvent Done = new ManualResetEvent(false);

            public void DownloadedCallback()
            {
                Interlocked.Increment(ref Callbacks);
                Done.Set();
            }
        }

        // Serves one request on a free loopback port: the body, or a 404 when it is null.
        static HttpListener Serve(byte[] body, out string address)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            listener.BeginGetContext(result =>
            {
                HttpListenerResponse response = listener.EndGetContext(result).Response;
                if (body == null)
                    response.StatusCode = 404;
                else
                {
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                response.Close();
            }, null);
            return listener;
        }

        [Fact]
        public void DownloadWritesTheFileFillsTheProgressAndCallsBackOnce()
        {
            byte[] body = new byte[200000];
            new Random(1).NextBytes(body);
            string address, fileName = Path.GetTempFileName();
            TestProgress progress = new TestProgress();
            Downloader.Downloader downloader = new Downloader.Downloader();
            using (Serve(body, out address))
            {
                downloader.Download(address + "CoreFiles.zip", fileName, progress);
                Assert.True(progress.Done.WaitOne(10000));
            }
            Assert.Equal(body, File.ReadAllBytes(fileName));
            Assert.Equal(progress.ProgressMax, progress.Progress);
            Assert.Equal(1, progress.Callbacks);
            Assert.Null(downloader.Error);
            File.Delete(fileName);
        }

        [Fact]
        public void FailedDownloadKeepsTheErrorAndStillCallsBack()
        {
            string address, fileName = Path.GetTempFileName();
            TestProgress progress = new TestProgress();
            Downloader.Downloader downloader = new Downloader.Downloader();
            using (Serve(null, out address))
            {
                downloader.Download(address + "SoundFiles.zip", fileName, progress);
                Assert.True(progress.Done.WaitOne(10000));
            }
            Assert.IsType<WebException>(downloader.Error);
            Assert.Equal(1, progress.Callbacks);
            File.Delete(fileName);
        }
    }
}
