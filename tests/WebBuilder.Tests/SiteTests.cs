/*
 * Runs commands against temp copies of the tests/site folder and checks what they print and what
 * they write to the site. They cover the menu and file listing, the default playlist and skipped
 * menu items, display names for every enum value, the logo, addsong, playlist fallback, AddFile
 * inside the site and gallery renaming.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static WebBuilder.Tests.Helpers;

namespace WebBuilder.Tests
{
    public class SiteTests
    {
        [Fact]
        public void SitePrintsMenuAndEveryFileAPublishUploads()
        {
            // Menu lines come first, then the files in GetFiles order: the fixed program files
            // with backslashes, then the background, logo and theme, the playlist and its song,
            // then each page's XML followed by the files it refers to.
            Assert.Equal(string.Join("\n",
                "Home: Page, Text",
                "Photos: Page, Gallery",
                "More: Submenu",
                "    News: Page, News",
                "    Contact: Page, Contact form",
                "Blog: Link",
                "core.swf", "index.html", "preloader.swf", @"options\globalOptions.xml",
                @"swfobject\expressinstall.swf", @"swfobject\swfobject.js",
                "images/bg.jpg", "images/logo.png", "themes/default.swf",
                "options/playlist.xml", "snds/intro.mp3",
                "pages/home.xml", "images/home/hi.jpg",
                "pages/gallery.xml", "images/photos/1.jpg", "images/photos/1s.jpg", "images/photos/2.jpg", "images/photos/2s.jpg",
                "pages/news.xml", "images/news/n1.jpg", "images/news/in.jpg",
                "pages/contact.xml", "cform/send.php", "images/contact/map.png"),
                Run(CopyOf("tests/site")));
        }

        [Fact]
        public void FilesTakeTheDefaultPlaylistAndSkipSubmenuItemsWithNoLocalPageAndEmptyLists()
        {
            string site = CopyOf("tests/site");
            string options = Path.Combine(site, "options/globalOptions.xml");
            // Removes the playlist element and adds a link with an outside location and a page
            // with no location before Contact.
            File.WriteAllText(options, File.ReadAllText(options).Replace("<playlist src=\"options/playlist.xml\" />", "")
                .Replace("<item name=\"Contact\"", "<item name=\"Shop\" type=\"link\" location=\"http://shop.example.com/\" /><item name=\"Soon\" type=\"page\" /><item name=\"Contact\""));
            File.WriteAllText(Path.Combine(site, "pages/gallery.xml"), "<data />");
            File.WriteAllText(Path.Combine(site, "pages/news.xml"), "<data />");

            // Skip(9) passes the six fixed program files plus the background, logo and theme. The
            // playlist still appears under its default path, Shop and Soon add nothing, and the
            // emptied gallery and news pages give just their XML.
            Assert.Equal(new[] { "options/playlist.xml", "snds/intro.mp3", "pages/home.xml", "images/home/hi.jpg",
                "pages/gallery.xml", "pages/news.xml", "pages/contact.xml", "cform/send.php", "images/contact/map.png" },
                Program.Open(site).GetFiles().Skip(9));
        }

        [Fact]
        public void EveryContentAndMenuItemTypeHasADisplayName()
        {
            foreach (Type type in new[] { typeof(ContentType), typeof(MenuItemType) })
            {
                foreach (object value in Enum.GetValues(type))
                {
                    // The enum value's name is the failure message, so a failing case names the
                    // member without a display name.
                    Assert.False(string.IsNullOrEmpty(new EnumWraper(value).ToString()), value.ToString());
                }
            }
        }

        [Fact]
        public void LogoCopiesThePictureAndSavesItInTheOptions()
        {
            string site = CopyOf("tests/site");
            string picture = Path.Combine(TempDir(), "new.png");
            File.WriteAllText(picture, "picture");

            Run(site, "logo", picture);

            // The picture lands in images/logo under its own file name.
            Assert.Equal("picture", File.ReadAllText(Path.Combine(site, "images/logo/new.png")));
            Assert.Equal("images/logo/new.png", Program.Open(site).GlobalOptions.global.logo);
        }

        [Fact]
        public void AddsongCopiesTheSongAndAppendsItToThePlaylist()
        {
            string site = CopyOf("tests/site");
            string song = Path.Combine(TempDir(), "tune.mp3");
            File.WriteAllText(song, "song");

            Run(site, "addsong", song, "Tune");

            playlistSng[] songs = Program.Open(site).GetPlayList().sng;
            // The new song comes after the existing one.
            Assert.Equal(new[] { "snds/intro.mp3", "snds/tune.mp3" }, songs.Select(s => s.src));
            Assert.Equal("Tune", songs[1].name);
            Assert.Equal("song", File.ReadAllText(Path.Combine(site, "snds/tune.mp3")));
        }

        [Fact]
        public void MissingOrUnreadablePlaylistGivesAnEmptyOne()
        {
            string site = CopyOf("tests/site");
            Project project = Program.Open(site);
            // Truncated XML; the project was loaded before, so GetPlayList reads the file again on
            // this call.
            File.WriteAllText(Path.Combine(site, "options/playlist.xml"), "<playlist><sng");
            Assert.Empty(project.GetPlayList().sng);

            File.Delete(Path.Combine(site, "options/playlist.xml"));
            // With neither file nor playlist element, GetPlayList still gives an empty list and
            // fills in the default src.
            project.GlobalOptions.playlist = null;
            Assert.Empty(project.GetPlayList().sng);
            Assert.Equal("options/playlist.xml", project.GlobalOptions.playlist.src);
        }

        [Fact]
        public void AddFileOfAFileInsideTheSiteCopiesNothing()
        {
            string site = CopyOf("tests/site");

            // A file already inside the site keeps its own path; the "snds" folder is ignored.
            Assert.Equal("images/bg.jpg", Program.Open(site).AddFile(Path.Combine(site, "images/bg.jpg"), "snds", true));
            Assert.False(File.Exists(Path.Combine(site, "snds/bg.jpg")));
        }

        [Fact]
        public void GalleryListsPicturesAndRenamesOne()
        {
            string site = CopyOf("tests/site");
            // Each line is a picture's index and name, in file order.
            Assert.Equal("0 Lake\n1 Hills", Run(site, "gallery", "pages/gallery.xml"));

            Assert.Equal("0 Lake\n1 Green hills", Run(site, "gallery", "pages/gallery.xml", "1", "Green hills"));

            dataItem[] items = XmlUtils.GetData<GaleryData>(Path.Combine(site, "pages/gallery.xml")).items;
            Assert.Equal(new[] { "Lake", "Green hills" }, items.Select(i => i.name));
            // Renaming leaves src unchanged.
            Assert.Equal("images/photos/2.jpg", items[1].src);

            File.WriteAllText(Path.Combine(site, "pages/gallery.xml"), "<data />");
            // A page with no items prints nothing, because items is empty rather than null.
            Assert.Equal("", Run(site, "gallery", "pages/gallery.xml"));
        }
    }
}
