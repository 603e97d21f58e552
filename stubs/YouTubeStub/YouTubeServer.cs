// Stand-in for the YouTube Data API feeds, watch pages and video files, which no longer exist: it
// serves the users and videos of a data file, one video a line, "username|videoId|title|itag,...".
// A line with a username alone is a user with no uploads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace YouTubeStub
{
    public class YouTubeServer
    {
        static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        HttpListener listener = new HttpListener();
        // Each user's videos in file order, as the fields { username, videoId, title, itags }.
        Dictionary<string, List<string[]>> users = new Dictionary<string, List<string[]>>();

        public YouTubeServer(int port, string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile).Where(l => l.Trim().Length > 0))
            {
                string[] fields = line.Split('|');

                if (!this.users.ContainsKey(fields[0]))
                {
                    this.users[fields[0]] = new List<string[]>();
                }
                if (fields.Length == 4)
                {
                    this.users[fields[0]].Add(fields);
                }
            }

            this.listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public void Start()
        {
            this.listener.Start();

            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    this.Handle(this.listener.GetContext());
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        void Handle(HttpListenerContext context)
        {
            string host = context.Request.Headers["Host"];
            string path = context.Request.Url.AbsolutePath;
            string[] video = this.FindVideo(context.Request.QueryString["v"] ?? context.Request.QueryString["id"]);
            byte[] body = null;

            if (path.StartsWith("/feeds/api/users/") && path.EndsWith("/uploads"))
            {
                string username = Uri.UnescapeDataString(path.Substring(17, path.Length - 17 - "/uploads".Length));

                if (this.users.ContainsKey(username))
                {
                    body = Encoding.UTF8.GetBytes(Feed(this.users[username], host).ToString());
                }
            }
            else if (path == "/watch" && video != null)
            {
                body = Encoding.UTF8.GetBytes(WatchPage(video, host));
            }
            else if (path == "/videoplayback" && video != null && video[3].Split(',').Contains(context.Request.QueryString["itag"]))
            {
                // The bytes of a video in one format: "{videoId}:{itag}" repeated to a few hundred KB.
                string unit = video[1] + ":" + context.Request.QueryString["itag"] + "\n";
                body = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat(unit, 300000 / unit.Length)));
            }

            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null)
            {
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }

        string[] FindVideo(string videoId)
        {
            return this.users.Values.SelectMany(v => v).FirstOrDefault(v => v[1] == videoId);
        }

        static XDocument Feed(List<string[]> videos, string host)
        {
            return new XDocument(new XElement(Atom + "feed",
                from v in videos
                select new XElement(Atom + "entry",
                    new XElement(Atom + "title", v[2]),
                    new XElement(Atom + "link", new XAttribute("rel", "alternate"), new XAttribute("href", string.Format("http://{0}/watch?v={1}", host, v[1]))))));
        }

        /// <summary>
        /// A watch page whose fmt_url_map is the URL-encoded, comma-separated "itag|address" list
        /// of the video's formats; a video with no formats (not available in your region) has none.
        /// </summary>
        static string WatchPage(string[] video, string host)
        {
            if (video[3].Length == 0)
            {
                return "<html><body><p>This video is not available in your region.</p></body></html>";
            }

            string map = string.Join(",", video[3].Split(',').Select(itag => string.Format("{0}|http://{1}/videoplayback?id={2}&itag={0}", itag, host, video[1])));
            return string.Format("<html><body><embed src=\"/player.swf\" flashvars=\"fmt_url_map={0}&video_id={1}\" /></body></html>", WebUtility.UrlEncode(map), video[1]);
        }
    }
}
