using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using WebTube.BLL;
using Xunit;

namespace WebTube.Tests
{
    public class DownloadTests
    {
        [Fact]
        public void DownloadAll_WritesEachVideoInItsBestFormat_AndEmptiesTheQueue()
        {
            StandIn.FillSettings();
            List<DownloadItem> removed = new List<DownloadItem>();
            Dictionary<DownloadItem, List<int>> progress = new Dictionary<DownloadItem, List<int>>();

            DownloadUser user = new DownloadUser("welvidor");
            user.SetMediaData();
            DownloadUserCollection.GetInstance().AddUser(user);

            // A video whose watch page is gone fails, is taken off, and the worker goes on. It is
            // added before any handler is attached, and is queued all the same.
            DownloadItem gone = new DownloadItem() { Title = "Gone", Url = user.Media.AllMedia[0].Url.Replace("vid001", "gone"), Username = "welvidor" };
            DownloadQueue.GetInstance().Add(gone);

            // As Window1's constructor does.
            DownloadQueue.OnDownloadAdded += (sender, e) => progress[e] = new List<int>();
            DownloadQueue.OnDownloadRemoved += (sender, e) => removed.Add(e);
            DownloadQueue.OnDownloadProgress += (sender, e, percent) => progress[e].Add(percent);
            QueueRobot.Init();

            // As cmdDownloadAll_Click does.
            foreach (DownloadItem downloadItem in DownloadUserCollection.GetInstance().GetUser("welvidor").Media.AllMedia)
            {
                DownloadQueue.GetInstance().Add(downloadItem);
            }

            Stopwatch clock = Stopwatch.StartNew();
            while (DownloadQueue.GetInstance().Count > 0 && clock.Elapsed.TotalSeconds < 60)
            {
                Thread.Sleep(100);
            }

            Assert.Equal(new[] { gone }.Concat(user.Media.AllMedia), removed);

            // The most preferred format that each video has: MP4720 before MP4360, FLV360 before FLV240;
            // the region-locked video has no formats and leaves no file.
            string folder = Path.Combine(GlobalSettings.Properties["DownloadDIR"], "welvidor");
            Assert.Equal(new[] { "Intro; What is WebTube-.mp4", "Second Video.flv" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal("", File.ReadAllText(Path.Combine(folder, "Intro; What is WebTube-.mp4")).Replace("vid001:22\n", ""));
            Assert.Equal("", File.ReadAllText(Path.Combine(folder, "Second Video.flv")).Replace("vid002:34\n", ""));

            foreach (DownloadItem downloaded in user.Media.AllMedia.Take(2))
            {
                List<int> percents = progress[downloaded];
                Assert.Equal(0, percents.First());
                Assert.Equal(100, percents.Last());
                Assert.True(percents.Count > 2);
                Assert.Equal(percents.OrderBy(p => p), percents);
            }
        }
    }
}
