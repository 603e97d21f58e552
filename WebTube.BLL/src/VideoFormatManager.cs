/*
 * Holds an ordered list of preferred video formats, filled from a comma-separated string, and uses
 * it to pick the file to download and to give a format its extension. The list is static and is
 * created only by the first GetInstance call. GetInstance is the only way to get an instance,
 * because the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebTube.BLL
{
    public class VideoFormatManager
    {
        static VideoFormatManager instance;
        
        public static List<VideoFormatType> QualityPreference
        {
            get; set;
        }


        //singleton design pattern
        public static VideoFormatManager GetInstance()
        {
            if (instance == null)
            {
                instance = new VideoFormatManager();
                QualityPreference = new List<VideoFormatType>();
            }

            return instance;
        }

        private VideoFormatManager()
        {
        }
        

        
        /// <summary>
        /// Clears the list first, then keeps, in order, only the entries int.Parse accepts, so "22,
        /// 18,x" gives MP4720 then MP4360. Numbers outside the enum and duplicates are kept, and a
        /// null string throws after the list has been cleared.
        /// </summary>
        public void SetQualityPreferences(string qualityList)
        {
            QualityPreference.Clear();

            string[] list = qualityList.Split(new char[]{','});

            foreach (string item in list)
            {
                try
                {
                    int itemValue = int.Parse(item);
                    QualityPreference.Add((VideoFormatType)itemValue);
                }
                catch { }
            }
        }

        /// <summary>
        /// Unknown and unnamed values match no case and return an empty string.
        /// </summary>
        public string GetFileExtension(VideoFormatType format)
        {
            string extension = string.Empty;

            switch (format)
            {
                case VideoFormatType.MP4360:
                case VideoFormatType.MP4720:
                case VideoFormatType.MP41080:
                case VideoFormatType.MP4HighRes:
                    extension = ".mp4";
                    break;

                case VideoFormatType.FLV240:
                case VideoFormatType.FLV360:
                case VideoFormatType.FLV480:
                    extension = ".flv";
                    break;

                case VideoFormatType.Three3GP:
                    extension = ".3gp";
                    break;

                case VideoFormatType.WebMLow:
                case VideoFormatType.WebMMedium:
                case VideoFormatType.WebMHigh:
                    extension = ".webm";
                    break;

            }

            return extension;
        }

        /// <summary>
        /// Earlier preferences win: with preferences 22,18 and files in formats 18 and 43, the
        /// format 18 file is returned. An empty preference list or no match gives null.
        /// </summary>
        public VideoFile GetBestQualityVideo(List<VideoFile> files)
        {
            VideoFile file = null;

            //we'll loop through the quality preferences until we find one that exists
            foreach (VideoFormatType format in QualityPreference)
            {
                //do a linq query on the files to get one that matches the format we want
                file = (from f in files where f.VideoFormat == format select f).FirstOrDefault();

                //if the file is not null, then we found one in our preferences that exists.
                if (file != null) break;
            }

            return file;
        }

    }
}
