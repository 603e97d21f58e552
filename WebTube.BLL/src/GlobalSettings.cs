using System.Collections.Generic;

namespace WebTube.BLL
{
    /// <summary>
    /// The user settings of the running session, filled by Window1 when it loads and read by the
    /// library's web requests and downloads.
    /// </summary>
    public static class GlobalSettings
    {
        public static Dictionary<string, string> Properties
        {
            get; set;
        }
    }
}
