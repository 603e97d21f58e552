using System.Collections.Generic;

namespace WebTube.BLL
{
    public class DownloadUserCollection
    {
        static DownloadUserCollection instance = null;
        Dictionary<string, DownloadUser> users = new Dictionary<string, DownloadUser>();

        //singleton design pattern
        public static DownloadUserCollection GetInstance()
        {
            if (instance == null)
            {
                instance = new DownloadUserCollection();
            }

            return instance;
        }

        public void AddUser(DownloadUser user)
        {
            // A user fetched again replaces the earlier entry, so Download All queues the newest list.
            this.users[user.Username] = user;
        }

        /// <summary>
        /// Returns null for a user who has not been added.
        /// </summary>
        public DownloadUser GetUser(string username)
        {
            DownloadUser user = null;
            this.users.TryGetValue(username, out user);

            return user;
        }
    }
}
