namespace WebTube.BLL
{
    /// <summary>
    /// One video of a user: its title, its watch page and the user it belongs to.
    /// </summary>
    public class DownloadItem
    {
        public string Title
        {
            get; set;
        }

        public string Url
        {
            get; set;
        }

        public string Username
        {
            get; set;
        }

        // Both list views show their items through ToString.
        public override string ToString()
        {
            return this.Title;
        }
    }
}
