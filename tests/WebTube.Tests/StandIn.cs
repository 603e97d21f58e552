using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using WebTube.BLL;
using Xunit;
using YouTubeStub;

// The queue, its events, the worker and GlobalSettings are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebTube.Tests
{
    /// <summary>
    /// Starts the YouTube stand-in once, and fills GlobalSettings as Window1.Window_Loaded does.
    /// </summary>
    static class StandIn
    {
        /// <summary>
        /// Zero means the server has not been started.
        /// </summary>
        static int port = 0;

        public static int Port
        {
            get
            {
                if (port == 0)
                {
                    port = FreePort();
                    // The server reads videos.txt from the test output folder.
                    new YouTubeServer(port, Path.Combine(AppContext.BaseDirectory, "videos.txt")).Start();
                }
                return port;
            }
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system choose an unused port, which is read back and then
            // released.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return free;
        }

        public static void FillSettings()
        {
            // DownloadDIR points at a new Guid-named folder on every call, so earlier downloads
            // are not seen.
            GlobalSettings.Properties = new Dictionary<string, string>() {
                {"DownloadDIR", Path.Combine(Path.GetTempPath(), "WebTube.Tests", Guid.NewGuid().ToString())},
                {"DownloadRequestTimeoutSecs", "120"},
                {"ProxyIP", "127.0.0.1"},
                {"ProxyPort", "80"},
                {"ProxyUse", "False"},
                {"RSSFeedPrefix", string.Format("http://127.0.0.1:{0}/feeds/api/users/", Port)},
                {"QualityPreference", "38,37,22,18,45,44,43,35,34,5,17"}
            };
            // VideoFormatManager keeps its own parsed list, which is refreshed from the string
            // here.
            VideoFormatManager.GetInstance().SetQualityPreferences(GlobalSettings.Properties["QualityPreference"]);
        }
    }
}
