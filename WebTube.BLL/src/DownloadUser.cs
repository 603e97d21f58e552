/*
 * Ties one username to its uploads feed, whose address is the RSSFeedPrefix setting followed by
 * the username and "/uploads". TestUserConnectivity requests that address and maps the outcome to
 * a ConnectionStatus. SetMediaData parses the same Atom feed and appends one item per entry to
 * Media. Both build their requests through WebRequestFactory and read GlobalSettings, so the
 * settings must be filled before either is called.
 */
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace WebTube.BLL
{
    public class DownloadUser
    {
        /// <summary>
        /// Atom elements live in this namespace, so a name without it would match no entry.
        /// </summary>
        static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";

        public DownloadUser(string username)
        {
            this.Username = username;
            this.Media = new UserMedia();
        }

        public string Username
        {
            get; set;
        }

        public UserMedia Media
        {
            get; set;
        }

        string FeedUrl
        {
            get { return GlobalSettings.Properties["RSSFeedPrefix"] + this.Username + "/uploads"; }
        }

        public ConnectionStatus TestUserConnectivity()
        {
            ConnectionStatus status = new ConnectionStatus();

            try
            {
                // The response is only opened and closed, and its body is never read: getting it
                // without an exception counts as success.
                using (WebResponse response = WebRequestFactory.Create(this.FeedUrl).GetResponse())
                {
                    status.State = ConnectionState.Successful;
                }
            }
            catch (WebException ex)
            {
                // An HTTP error response means the feed was reached but does not know the user;
                // no response at all means the feed could not be reached.
                status.State = ex.Response != null ? ConnectionState.InvalidUsername : ConnectionState.NoInternet;
                status.StateExceptionMessage = ex.Message;
            }
            catch (Exception ex)
            {
                // Any other failure, such as an address the request factory cannot parse, is
                // reported as Unknown.
                status.State = ConnectionState.Unknown;
                status.StateExceptionMessage = ex.Message;
            }

            return status;
        }

        /// <summary>
        /// Reads the user's uploads feed into Media, one DownloadItem an entry.
        /// </summary>
        public void SetMediaData()
        {
            // Nothing is caught here, so a failed request or bad XML reaches the caller.
            using (WebResponse response = WebRequestFactory.Create(this.FeedUrl).GetResponse())
            {
                XDocument feed = XDocument.Load(response.GetResponseStream());

                foreach (XElement entry in feed.Root.Elements(Atom + "entry"))
                {
                    DownloadItem item = new DownloadItem();
                    // Casting a missing element to string gives null instead of throwing.
                    item.Title = (string)entry.Element(Atom + "title");
                    // Url is the href of the first link whose rel is "alternate", or null when the
                    // entry has none.
                    item.Url = (from l in entry.Elements(Atom + "link") where (string)l.Attribute("rel") == "alternate" select (string)l.Attribute("href")).FirstOrDefault();
                    item.Username = this.Username;

                    // Items are appended, not replaced, so calling this twice on one user lists
                    // each entry twice.
                    this.Media.AllMedia.Add(item);
                }
            }
        }
    }
}
