using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace WebTube.BLL
{
    /// <summary>
    /// The background worker that downloads the queue's items one at a time, always the first.
    /// </summary>
    public class QueueRobot
    {
        static Thread worker = null;

        public static void Init()
        {
            // One worker for the whole process: a second call starts none.
            if (worker == null)
            {
                worker = new Thread(Run);
                worker.IsBackground = true;
                worker.Start();
            }
        }

        static void Run()
        {
            DownloadQueue queue = DownloadQueue.GetInstance();

            while (true)
            {
                DownloadItem item = queue.GetItem(0);

                if (item == null)
                {
                    Thread.Sleep(250);
                    continue;
                }

                try
                {
                    Download(queue, item);
                }
                catch
                {
                    // A failed download is taken off like a finished one, and the worker goes on.
                }

                queue.Remove(item);
            }
        }

        static void Download(DownloadQueue queue, DownloadItem item)
        {
            VideoFormatManager manager = VideoFormatManager.GetInstance();
            VideoFile file = manager.GetBestQualityVideo(GetVideoFiles(ReadPage(item.Url)));

            // A video with none of the preferred formats is not downloaded.
            if (file == null) return;

            string folder = Path.Combine(GlobalSettings.Properties["DownloadDIR"], item.Username);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, FileSanitizer.MakeWindowsSafe(item.Title) + manager.GetFileExtension(file.VideoFormat));

            using (WebResponse response = WebRequestFactory.Create(file.Url).GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(path))
            {
                byte[] buffer = new byte[8192];
                long received = 0;
                int read, reported = 0;

                queue.ReportProgress(item, 0);
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    received += read;

                    int percent = (int)(received * 100 / response.ContentLength);
                    if (percent != reported)
                    {
                        reported = percent;
                        queue.ReportProgress(item, percent);
                    }
                }
            }
        }

        static string ReadPage(string url)
        {
            using (WebResponse response = WebRequestFactory.Create(url).GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Reads a watch page's fmt_url_map: the URL-encoded, comma-separated "itag|address" list of
        /// the video's formats. A page without it (a video not available in your region) has none.
        /// </summary>
        static List<VideoFile> GetVideoFiles(string page)
        {
            List<VideoFile> files = new List<VideoFile>();
            int start = page.IndexOf("fmt_url_map=");

            if (start != -1)
            {
                start += "fmt_url_map=".Length;
                int end = page.IndexOfAny(new char[] { '&', '"' }, start);
                string map = WebUtility.UrlDecode(end == -1 ? page.Substring(start) : page.Substring(start, end - start));

                foreach (string format in map.Split(','))
                {
                    string[] parts = format.Split(new char[] { '|' }, 2);
                    files.Add(new VideoFile() { VideoFormat = (VideoFormatType)int.Parse(parts[0]), Url = parts[1] });
                }
            }

            return files;
        }
    }
}
