/*
 * Enumerations shared by the download logic; VideoFormatManager parses the numeric VideoFormatType
 * values from its comma-separated preference string.
 */
namespace WebTube.BLL
{
    public enum VideoRestriction
    {
        None,
        VideoNotAvailableInYourRegion
    };

    public enum VideoFormatType
    {
        /// <summary>
        /// Implicitly 0, and GetFileExtension gives it no extension.
        /// </summary>
        Unknown,
        FLV240 = 5,
        FLV360 = 34,
        FLV480 = 35,
        MP4360 = 18,
        MP4720 = 22,
        MP41080 = 37,
        MP4HighRes = 38,
        WebMLow = 43,
        WebMMedium = 44,
        WebMHigh = 45,
        Three3GP = 17


    }; //end VideoFormat

    public enum ConnectionState
    {
        Unknown,
        Successful,
        NoInternet,
        InvalidUsername
    };
}
