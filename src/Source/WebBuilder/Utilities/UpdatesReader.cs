/*
 * Fetches advertisement banners and update notices from URLs held in resources, caching each as
 * XML in a folder under the user's application-data path. Each call first sends a HEAD request for
 * the server's Last-Modified time and compares it with the cache file's write time, downloading
 * only when the server is newer. GetUpdates also keeps a sorted in-memory log shared across calls
 * and returns only entries newer than any it has already seen.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Globalization;

namespace WebBuilder {
    static class UpdatesReader {
        static string cachePath = Path.Combine(Application.UserAppDataPath, "cache");

        /// <summary>
        /// Newest issue date known so far; its default is the earliest DateTime, so with no cache
        /// every downloaded entry counts as new.
        /// </summary>
        static DateTime lastUpdate = new DateTime();
        private static readonly object _lock = new object();

        /// <summary>
        /// Delegate type with the same signature as GetAds, so it can be bound to that method.
        /// </summary>
        public delegate banners GetAdsDelegate();
        public static banners GetAds() {
            const string cacheFileName = "ads.xml";
            var cacheFilePath = Path.Combine(cachePath, cacheFileName);

            // Without a cache file the default DateTime is used, so any server date is newer and
            // forces a download.
            var cacheWriteTime = File.Exists(cacheFilePath) ? new FileInfo(cacheFilePath).LastWriteTime : new DateTime();
            var lastModified = GetLastModified(Properties.Resources.adsUrl);

            if (lastModified <= cacheWriteTime)
                return XmlUtils.GetData<banners>(cacheFilePath);

            using (var reader = XmlReader.Create(Properties.Resources.adsUrl)) {
                var value = XmlUtils.GetData<banners>(reader);
                // The lock covers only the directory check-and-create; the file write that follows
                // runs outside it.
                lock(_lock) {
                    if (!Directory.Exists(cachePath))
                        Directory.CreateDirectory(cachePath);
                }
                XmlUtils.SetData(Path.Combine(cachePath, cacheFileName), value);
                // Stamping the cache with the server's date makes the next comparison at the check
                // above hold (equal times), so the cached copy is read until the server reports a
                // newer one.
                File.SetLastWriteTime(Path.Combine(cachePath, cacheFileName), lastModified);
                return value;
            }
        }

        public delegate updatesDate[] GetUpdatesDelegate();
        public static updatesDate[] GetUpdates() {
            List<updatesDate> updateList = new List<updatesDate>();
            string cacheFileName = Path.Combine(cachePath, "updates.xml");
            bool changed = false;
            DateTime cacheWriteTime = File.Exists(cacheFileName) ? File.GetLastWriteTime(cacheFileName) : new DateTime();
            DateTime lastModified = GetLastModified(Properties.Resources.newsUrl);
            // When the server is not newer, nothing is read and an empty array is returned.
            if(lastModified > cacheWriteTime) {
                // The log is seeded from the cache file once per process; the last key of the
                // ascending SortedList is the newest cached date.
                if(updateLog == null) {
                    updateLog = new SortedList<DateTime, updatesDate>();
                    if(File.Exists(cacheFileName)) {
                        updates updates = XmlUtils.GetData<updates>(cacheFileName);
                        foreach(updatesDate update in updates.Items) {
                            // Parsing with a fixed en-US culture makes the issued text read the
                            // same whatever the user's locale is.
                            updateLog.Add(DateTime.Parse(update.issued, new CultureInfo("en-us")), update);
                        }
                        lastUpdate = updateLog.Keys[updateLog.Keys.Count - 1];
                    }
                }
                using(XmlReader reader = XmlReader.Create(Properties.Resources.newsUrl)) {
                    updates updates = XmlUtils.GetData<updates>(reader);

                    foreach(updatesDate update in updates.Items) {
                        DateTime issueDate = DateTime.Parse(update.issued, new CultureInfo("en-us"));
                        // Entries issued on or before the newest known date are skipped, so a date
                        // equal to lastUpdate is not returned again.
                        if(lastUpdate >= issueDate)
                            continue;
                        // The indexer replaces an entry with the same date rather than adding a
                        // duplicate.
                        updateLog[issueDate] = update;
                        updateList.Add(update);
                        changed = true;
                    }
                    lastUpdate = updateLog.Keys[updateLog.Keys.Count - 1];
                }
                // The cache is rewritten, with the whole log oldest first, only when new entries
                // arrived; otherwise its timestamp stays as it was.
                if(changed) {
                    updates result = new updates();
                    result.Items = new List<updatesDate>(updateLog.Values).ToArray();
                    lock(_lock) {
                        if(!Directory.Exists(cachePath))
                            Directory.CreateDirectory(cachePath);
                    }
                    XmlUtils.SetData(Path.Combine(cachePath, "updates.xml"), result);
                    File.SetLastWriteTime(Path.Combine(cachePath, "updates.xml"), lastModified);
                }
            }
            return updateList.ToArray();
        }
        static DateTime GetLastModified(String url) {
            var request = (HttpWebRequest)WebRequest.Create(url);
            // HEAD asks for headers only, so the body is not transferred just to read
            // Last-Modified.
            request.Method = "HEAD";
            using (var response = (HttpWebResponse)request.GetResponse()) {
                return response.LastModified;
            }
        }
        /// <summary>
        /// Null until GetUpdates first sees a newer server date; then it holds every known entry
        /// keyed by parsed issue date.
        /// </summary>
        static SortedList<DateTime, updatesDate> updateLog;


    }
}
