using System;
using System.Net;

namespace WebTube.BLL
{
    public class WebRequestFactory
    {
        /// <summary>
        /// Builds every web request of the library: the timeout and proxy come from GlobalSettings.
        /// </summary>
        public static HttpWebRequest Create(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = int.Parse(GlobalSettings.Properties["DownloadRequestTimeoutSecs"]) * 1000;

            if (Convert.ToBoolean(GlobalSettings.Properties["ProxyUse"]))
            {
                request.Proxy = new WebProxy(GlobalSettings.Properties["ProxyIP"], int.Parse(GlobalSettings.Properties["ProxyPort"]));
            }

            return request;
        }
    }
}
