/*
 * Manages a website project stored in a folder: it loads and saves the global options XML, gathers
 * the files the site needs, and uploads them over FTP. Load must run first, because it sets the
 * root path and the options data that every other member reads. GetFiles starts from a fixed core
 * list and adds assets named in the options, the playlist songs and the menu pages. It then reads
 * each local menu page by its content type to pick up the files that page references. PublishFtp
 * uploads that list, and AddFile/AddImage bring outside files into the project and return
 * root-relative paths with forward slashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Text.RegularExpressions;

namespace WebBuilder
{
    class Project
    {
        /// <summary>
        /// Project root folder set by Load; relative paths from the options are resolved against
        /// it.
        /// </summary>
        private string m_fsPath;
        private string m_imagesLocation;
        private data m_data;

        public data GlobalOptions
        {
            get { return m_data; }
        }
        
        public string ImagesLocation
        {
            get { return m_imagesLocation; }
        }

        public string SoundLocation
        {
            get
            {
                return Path.Combine(m_fsPath, "snds");
            }
        }
        
        /// <summary>
        /// Gives a path relative to the root, e.g. deeplink "home" gives "images/home", which
        /// AddFile then resolves through GetFullPath.
        /// </summary>
        private string ImagesLocationForItem(string deeplink)
        {
            return string.Format("images/{0}", deeplink);
        }

        public string FsPath
        {
            get { return m_fsPath; }
        }

        public void Save()
        {
            // Writes to the same file that Load reads, so changes made through GlobalOptions
            // (including playlist defaults set by GetPlayList) persist.
            XmlUtils.SetData<data>(Path.Combine(m_fsPath, @"options\globalOptions.xml"), m_data);
        }

        public void Load(string path)
        {
            m_fsPath = path;
            m_imagesLocation = Path.Combine(m_fsPath, "images");
            // Until Load runs, m_data and m_fsPath are null, so every other member depends on this
            // call.
            m_data = XmlUtils.GetData<data>(Path.Combine(path, @"options\globalOptions.xml"));
        }

        /// <summary>
        /// Reads the menu page's XML as the data type matching its content kind and adds every file
        /// it references as a key; the dictionary serves as a set, so repeats just overwrite.
        /// Unrecognised content kinds add nothing.
        /// </summary>
        private void FillMenuItem(Dictionary<string, object> dict, string content, string path)
        {
            switch (content)
            {
                case "gallery":
                case "gallery2":
                    foreach (dataItem item in XmlUtils.GetData<GaleryData>(path).items)
                    {
                        dict[item.src] = null;
                        dict[item.thumb] = null;
                    }
                    break;
                case "news":
                    foreach (NewsDataItem item in XmlUtils.GetData<NewsData>(path).items)
                    {
                        dict[item.image] = null;
                        foreach (string link in ParseTextForImgRef(item.Value))
                        {
                            dict[link] = null;
                        }
                    }
                    break;
                case "cform":
                case "cform2":
                    ContactData cdata = XmlUtils.GetData<ContactData>(path);
                    // The contact form's action target is treated as a site file to publish.
                    dict[cdata.form.action] = null;
                    foreach (string link in ParseTextForImgRef(cdata.text))
                    {
                        dict[link] = null;
                    }
                    break;
                case "txt1":
                case "txt2":
                case "txt2a":
                    foreach (dataField field in XmlUtils.GetData<TextData>(path).field)
                    {
                        foreach (string link in ParseTextForImgRef(field.text))
                        {
                            dict[link] = null;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only matches a double-quoted src that comes first after "&lt;img"; the lazy group stops
        /// at the first closing quote, e.g. &lt;img src="images/a.jpg" alt="x"&gt; yields
        /// images/a.jpg, while &lt;img alt="x" src="..."&gt; is not found.
        /// </summary>
        static IEnumerable<string> ParseTextForImgRef(string text)
        {
            Regex rx = new Regex(@"<img[\s]+src[\s]*=[\s]*\""(.+?)\""", 
                RegexOptions.Compiled | RegexOptions.Multiline | RegexOptions.IgnoreCase);
            foreach (Match m in rx.Matches(text))
            {
                yield return m.Groups[1].Value;
            }
        }

        /// <summary>
        /// Published with every project, relative to the root and written with backslashes.
        /// </summary>
        private readonly string[] m_coreFiles = 
        {
            @"core.swf",
            @"index.html",
            @"preloader.swf",
            @"options\globalOptions.xml",
            @"swfobject\expressinstall.swf",
            @"swfobject\swfobject.js"
        };

        public IEnumerable<string> GetFiles()
        {
            Dictionary<string, object> files = new Dictionary<string, object>();
            foreach (string file in m_coreFiles)
            {
                files[file] = null;
            }
            files[m_data.global.bg] = null;
            files[m_data.global.logo] = null;
            files[m_data.graphicslib.theme] = null;
            // Must run before reading m_data.playlist.src, because GetPlayList fills in a default
            // playlist entry and src when they are missing.
            playlist list = GetPlayList();
            files[m_data.playlist.src] = null;
            foreach(playlistSng sng in list.sng)
	        {
		        files[sng.src]=null;
	        }
            foreach (dataMenuItem item in m_data.menu.item)
            {
                if (!string.IsNullOrEmpty(item.location) 
                    && !item.location.Contains("http://") 
                    && !files.ContainsKey(item.location))
                {
                    files[item.location] = null;
                    FillMenuItem(files, item.content, GetFullPath(item.location));
                }
                if (item.item != null)
                {
                    foreach (dataMenuItemItem subitem in item.item)
                    {
                        if (!string.IsNullOrEmpty(subitem.location) && !subitem.location.Contains("http://"))
                        {
                            files[subitem.location] = null;
                            FillMenuItem(files, subitem.content, GetFullPath(subitem.location));
                        }
                    }
                }
            }
            return files.Keys;
        }

        public string GetFullPath(string file)
        {
            // Turns '/' from option paths into the platform separator, e.g. "options/playlist.xml"
            // becomes root\options\playlist.xml on Windows.
            return Path.Combine(m_fsPath, file.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar));
        }

        public delegate void PublishProgress(string curFile, int percent);
        public void PublishFtp(Uri url, string login, string password, PublishProgress progress)
        {
            List<string> files = new List<string>(GetFiles());
            // Ensures exactly one trailing slash, so "/site" and "/site/" both give "/site/".
            string root = url.AbsolutePath.TrimEnd('/') + "/";
            FTPLib.FTP ftp = new FTPLib.FTP(url.Host, login, password);

            try
            {
                ftp.Connect();
                for (int i = 0; i < files.Count; i++)
                {
                    string folder = Path.GetDirectoryName(files[i].Replace('\\', '/'));
                    string path = Path.GetFileName(files[i]);
                    // Files at the project root have no folder and go to the URL's own path.
                    if (!string.IsNullOrEmpty(folder))
                    {
                        try
                        {
                            // A failed change is taken to mean the folder is missing, so it is
                            // created and entered again.
                            ftp.ChangeDir(root + folder);
                        }
                        catch (Exception)
                        {
                            ftp.MakeDir(root + folder);
                            ftp.ChangeDir(root + folder);
                        }
                    }
                    else
                    {
                        ftp.ChangeDir(url.AbsolutePath);
                    }
                    ftp.OpenUpload(GetFullPath(files[i]), path);
                    while (ftp.DoUpload() > 0) ;
                    if (progress != null)
                    {
                        // Percent counts files, not bytes, e.g. the 3rd of 12 files reports 25.
                        progress(files[i], (i + 1) * 100 / files.Count);
                    }
                }
            }
            finally
            {
                // Runs even when an upload throws, so the connection is closed on failure.
                if (ftp.IsConnected)
                {
                    ftp.Disconnect();
                }
            }
        }

        /// <summary>
        /// Fills in defaults on the options object itself, creates the playlist's folder if needed,
        /// and returns an empty playlist when the file is missing or cannot be read; the returned
        /// sng array is never null.
        /// </summary>
        public playlist GetPlayList()
        {
            if (m_data.playlist == null)
            {
                m_data.playlist = new dataPlaylist();
            }
            if (string.IsNullOrEmpty(m_data.playlist.src))
            {
                m_data.playlist.src = "options/playlist.xml";
            }
            playlist data;
            string pathToPlaylist = GetFullPath(m_data.playlist.src);
            if (!File.Exists(pathToPlaylist))
            {
                if (!Directory.Exists(Path.GetDirectoryName(pathToPlaylist)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(pathToPlaylist));
                }
                data = new playlist();
            }
            else
            {
                try
                {
                    data = XmlUtils.GetData<playlist>(pathToPlaylist);
                }
                catch
                {
                    data = new playlist();
                }
            }
            if (data.sng == null)
            {
                data.sng = new playlistSng[0];
            }
            return data;
        }

        /// <summary>
        /// Relies on GetPlayList having run, since it sets m_data.playlist and its src.
        /// </summary>
        public void SavePlayList(playlist data)
        {
            XmlUtils.SetData<playlist>(GetFullPath(m_data.playlist.src), data);
        }
        
        public string AddImage(string fsLocation, string deeplink)
        {
            string path = ImagesLocationForItem(deeplink);
            return AddFile(fsLocation, path, true);
        }

        /// <summary>
        /// Files outside the root are copied into relativePath, e.g. D:\pics\b.png with
        /// "images/home" goes to root\images\home\b.png and returns "images/home/b.png". Files
        /// already under the root are not copied; the root prefix is stripped, so root\images\a.jpg
        /// returns "images/a.jpg".
        /// </summary>
        public string AddFile(string fileLocation, string relativePath, bool overwrite)
        {
            string path;
            if (!fileLocation.StartsWith(m_fsPath, StringComparison.CurrentCultureIgnoreCase))
            {
                string filename = Path.GetFileName(fileLocation);
                string destFolder = GetFullPath(relativePath);
                string result = Path.Combine(destFolder, filename);
                if (!fileLocation.Equals(result, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (!Directory.Exists(destFolder))
                    {
                        Directory.CreateDirectory(destFolder);
                    }
                    // With overwrite false, File.Copy throws if the destination already exists.
                    File.Copy(fileLocation, result, overwrite);
                }
                path = Path.Combine(relativePath, filename);
            }
            else
            {
                path = fileLocation.Remove(0, m_fsPath.Length);
            }
            return path.Replace('\\', '/').Trim('/');
        }
    }
}
