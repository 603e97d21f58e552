namespace WebTube.BLL
{
    /// <summary>
    /// One format of a video and the address of that format's file.
    /// </summary>
    public class VideoFile
    {
        public VideoFormatType VideoFormat
        {
            get; set;
        }

        public string Url
        {
            get; set;
        }
    }
}
