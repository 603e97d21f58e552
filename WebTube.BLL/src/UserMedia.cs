using System.Collections.Generic;

namespace WebTube.BLL
{
    /// <summary>
    /// The uploaded videos of one user, in the feed's order.
    /// </summary>
    public class UserMedia
    {
        public UserMedia()
        {
            this.AllMedia = new List<DownloadItem>();
        }

        public List<DownloadItem> AllMedia
        {
            get; set;
        }
    }
}
