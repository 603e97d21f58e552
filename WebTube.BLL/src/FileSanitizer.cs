/*
 * Static helpers that turn a title into a usable Windows file name and check whether a directory
 * path exists or can be created.
 */
using System;
using System.IO;

namespace WebTube.BLL
{
    public class FileSanitizer
    {
        /// <summary>
        /// Swaps characters Windows rejects in file names for look-alike ones; other characters pass
        /// through unchanged.
        /// </summary>
        public static string MakeWindowsSafe(string fileName)
        {
            // Each Replace maps one character, so "a:b?" becomes "a;b-"; a null fileName throws on
            // this first call.
            fileName = fileName.Replace('\\', '-');
            fileName = fileName.Replace('/', '-');
            fileName = fileName.Replace('*', '-');
            fileName = fileName.Replace(':', ';');
            fileName = fileName.Replace('?', '-');
            fileName = fileName.Replace('"', '\'');
            fileName = fileName.Replace('<', '[');
            fileName = fileName.Replace('>', ']');
            fileName = fileName.Replace('|', '-');

            return fileName;
        }

        public static bool IsValidDirectory(string directory)
        {
            bool isValid = false;
            try
            {
                // A missing directory is tested by creating it and then deleting it. isValid is
                // set before the delete, so only a failing create or a bad path such as null, both
                // swallowed by the catch, gives false.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    isValid = true;
                    Directory.Delete(directory);
                }
                else
                {
                    isValid = true;
                }

            }
            catch
            {
            }

            return isValid;
        }
    }
}
