/*
 * Checks the updates and ads commands against feed files served over HTTP on the local machine.
 * The updates command prints only the entries it has not reported before. The ads command keeps
 * giving its cached banners while the feed's modification time is unchanged, even if the content
 * differs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static WebBuilder.Tests.Helpers;

namespace WebBuilder.Tests
{
    public class FeedTests
    {
        // Serves a copy of stubs/feeds on the port of the resources' URLs, with the cache cleared.
        static IDisposable ServeFeeds(string feeds)
        {
            // The cache folder is deleted first because both commands keep state there between
            // runs, and leftovers from an earlier test would change what they print.
            string cache = Path.Combine(Application.UserAppDataPath, "cache");
            if (Directory.Exists(cache))
            {
                Directory.Delete(cache, true);
            }
            return Serve("python3", "-m http.server 8765 --bind 127.0.0.1 --directory " + feeds, 8765);
        }

        [Fact]
        public void UpdatesGivesOnlyTheEntriesNewerThanTheLastCheck()
        {
            string feeds = CopyOf("stubs/feeds");
            string feed = Path.Combine(feeds, "updates.xml");
            using (ServeFeeds(feeds))
            {
                Assert.Equal("10/02/2026 2.0: FTP publishing http://example.com/2.0\n"
                    + "11/20/2026 2.1: Faster publish http://example.com/2.1", Run("updates"));
                // A second run right away prints nothing, because both entries were reported by
                // the first.
                Assert.Equal("", Run("updates"));

                File.WriteAllText(feed, File.ReadAllText(feed).Replace("</updates>",
                    "<date issued=\"12/10/2026\" updatename=\"2.2\" updatetext=\"Feeds\" getupdateurl=\"http://example.com/2.2\" />"
                    + "<date issued=\"12/10/2026\" updatename=\"2.2.1\" updatetext=\"Ads\" getupdateurl=\"http://example.com/2.2.1\" /></updates>"));
                // The rewrite's modification time is pushed forward a minute so the feed counts as
                // changed. Both new entries then print in feed order, even though they share an
                // issue date.
                File.SetLastWriteTime(feed, File.GetLastWriteTime(feed).AddMinutes(1));
                Assert.Equal("12/10/2026 2.2: Feeds http://example.com/2.2\n"
                    + "12/10/2026 2.2.1: Ads http://example.com/2.2.1", Run("updates"));
            }
        }

        [Fact]
        public void AdsComeFromTheCacheWhileTheFeedIsUnchanged()
        {
            string feeds = CopyOf("stubs/feeds");
            string feed = Path.Combine(feeds, "ads.xml");
            string banners = "http://localhost:8765/b1.png http://example.com/1\nhttp://localhost:8765/b2.png http://example.com/2";
            using (ServeFeeds(feeds))
            {
                Assert.Equal(banners, Run("ads"));

                DateTime modified = File.GetLastWriteTime(feed);
                // The content changes but the old modification time is put back, so the command
                // still prints the first banners from its cache.
                File.WriteAllText(feed, "<banners><banner image=\"http://localhost:8765/b3.png\" url=\"http://example.com/3\" /></banners>");
                File.SetLastWriteTime(feed, modified);
                Assert.Equal(banners, Run("ads"));
            }
        }
    }
}
