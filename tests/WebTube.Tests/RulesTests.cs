/*
 * Tests rules that need no network: parsing the quality preference list and choosing a video file
 * by it, the extension for each format, the replacement of characters in file names, and the
 * directory check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WebTube.BLL;
using Xunit;

namespace WebTube.Tests
{
    public class RulesTests
    {
        [Fact]
        public void QualityPreferences_SkipBadEntries_AndChooseTheEarliestPreferredFormat()
        {
            VideoFormatManager manager = VideoFormatManager.GetInstance();
            // Entries are comma-separated format numbers; "abc" and the empty entry are skipped,
            // leaving 5 then 22 in that order.
            manager.SetQualityPreferences("5,abc,,22");

            Assert.Equal(new[] { VideoFormatType.FLV240, VideoFormatType.MP4720 }, VideoFormatManager.QualityPreference);

            // flv wins although mp4 comes first in the list, because FLV240 stands earlier in the
            // preferences.
            VideoFile mp4 = new VideoFile() { VideoFormat = VideoFormatType.MP4720 };
            VideoFile flv = new VideoFile() { VideoFormat = VideoFormatType.FLV240 };
            // A format listed twice gives its first file.
            Assert.Same(flv, manager.GetBestQualityVideo(new List<VideoFile>() { mp4, flv, new VideoFile() { VideoFormat = VideoFormatType.FLV240 } }));
            // A list with none of the preferred formats yields null, which QueueRobot treats as
            // nothing to download.
            Assert.Null(manager.GetBestQualityVideo(new List<VideoFile>() { new VideoFile() { VideoFormat = VideoFormatType.MP4360 } }));
        }

        [Theory]
        [InlineData(VideoFormatType.MP41080, ".mp4")]
        [InlineData(VideoFormatType.FLV480, ".flv")]
        [InlineData(VideoFormatType.Three3GP, ".3gp")]
        [InlineData(VideoFormatType.WebMMedium, ".webm")]
        [InlineData(VideoFormatType.Unknown, "")]
        public void GetFileExtension_GivesTheExtensionOfEachFormat(VideoFormatType format, string extension)
        {
            // Unknown maps to an empty extension.
            Assert.Equal(extension, VideoFormatManager.GetInstance().GetFileExtension(format));
        }

        [Fact]
        public void MakeWindowsSafe_ReplacesEveryCharacterWindowsRejects()
        {
            // Traced: backslash, slash, star, question mark and bar become '-', ':' becomes ';',
            // '"' becomes an apostrophe, and < and > become [ and ].
            Assert.Equal("a-b-c-d;e-f'g[h]i-j", FileSanitizer.MakeWindowsSafe("a\\b/c*d:e?f\"g<h>i|j"));
        }

        [Fact]
        public void IsValidDirectory_AcceptsExistingAndCreatableFolders_AndLeavesNoneBehind()
        {
            // A new Guid name under the temp folder names a folder that does not exist yet.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string file = Path.GetTempFileName();

            Assert.True(FileSanitizer.IsValidDirectory(Path.GetTempPath()));
            Assert.True(FileSanitizer.IsValidDirectory(missing));
            // A creatable folder passes, but the check must leave it uncreated.
            Assert.False(Directory.Exists(missing));
            // A path under an existing file can be neither found nor created, so it fails.
            Assert.False(FileSanitizer.IsValidDirectory(Path.Combine(file, "sub")));
        }
    }
}
