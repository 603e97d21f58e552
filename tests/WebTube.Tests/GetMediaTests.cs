using System.Linq;
using WebTube.BLL;
using Xunit;

namespace WebTube.Tests
{
    public class GetMediaTests
    {
        public GetMediaTests()
        {
            StandIn.FillSettings();
        }

        [Fact]
        public void GetMedia_ListsTheUsersUploadsInFeedOrder()
        {
            // As Window1.GetMediaForUser does.
            DownloadUser user = new DownloadUser("welvidor");
            Assert.Equal(ConnectionState.Successful, user.TestUserConnectivity().State);
            user.SetMediaData();
            DownloadUserCollection.GetInstance().AddUser(user);

            // The titles are read through ToString, and the first keeps its colon and question
            // mark because nothing here sanitizes them.
            Assert.Equal(new[] { "Intro: What is WebTube?", "Second Video", "Region Locked" }, user.Media.AllMedia.Select(m => m.ToString()));
            Assert.All(user.Media.AllMedia, m => Assert.Equal("welvidor", m.Username));
            Assert.EndsWith("/watch?v=vid002", user.Media.AllMedia[1].Url);

            // Fetched again, the user replaces the earlier entry.
            DownloadUser again = new DownloadUser("welvidor");
            DownloadUserCollection.GetInstance().AddUser(again);
            // AddUser overwrites by username, so the empty new object replaces the one holding
            // media.
            Assert.Same(again, DownloadUserCollection.GetInstance().GetUser("welvidor"));
        }

        [Fact]
        public void GetMedia_UserWithNoUploads_HasNoMedia()
        {
            DownloadUser user = new DownloadUser("quietuser");
            Assert.Equal(ConnectionState.Successful, user.TestUserConnectivity().State);
            user.SetMediaData();

            Assert.Empty(user.Media.AllMedia);
        }

        [Fact]
        public void TestUserConnectivity_GivesTheStateOfEachFailure()
        {
            Assert.Equal(ConnectionState.InvalidUsername, StateOf("nobody"));

            // The feed is up: only the proxy named in the settings is unreachable.
            GlobalSettings.Properties["ProxyUse"] = "True";
            // FreePort gives a port that was just released, so nothing listens there and the proxy
            // connection fails with no response.
            GlobalSettings.Properties["ProxyPort"] = StandIn.FreePort().ToString();
            Assert.Equal(ConnectionState.NoInternet, StateOf("welvidor"));

            GlobalSettings.Properties["ProxyUse"] = "False";
            // A feed address on a port with nothing listening likewise fails with no response.
            GlobalSettings.Properties["RSSFeedPrefix"] = string.Format("http://127.0.0.1:{0}/feeds/api/users/", StandIn.FreePort());
            Assert.Equal(ConnectionState.NoInternet, StateOf("welvidor"));

            // Without a scheme the address is relative, and the request factory rejects it with an
            // exception other than WebException.
            GlobalSettings.Properties["RSSFeedPrefix"] = "nowhere/";
            Assert.Equal(ConnectionState.Unknown, StateOf("welvidor"));
        }

        static ConnectionState StateOf(string username)
        {
            ConnectionStatus status = new DownloadUser(username).TestUserConnectivity();
            // Every failure must carry its exception message.
            Assert.False(string.IsNullOrEmpty(status.StateExceptionMessage));

            return status.State;
        }
    }
}
