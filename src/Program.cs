/*
 * Runs one command picked by the argument count and the second argument: it lists the update or ad
 * feeds, prints a site's menu and files, sets the logo, adds a song, lists or renames gallery
 * pictures, or publishes by FTP. Any other argument list prints the usage text and sets exit code
 * 1. Each site command first loads a Project through Open. Commands that change the site write it
 * back through Project.Save, SavePlayList or XmlUtils.SetData.
 */
using System;
using System.Collections.Generic;
using WebBuilder.ContentEditors;
using WebBuilder.XmlDataClasses;

namespace WebBuilder
{
    static class Program
    {
        const string Usage = @"Usage:
  WebBuilder.exe <site>
  WebBuilder.exe <site> logo <image>
  WebBuilder.exe <site> addsong <sound file> <name>
  WebBuilder.exe <site> gallery <page location> [<index> <new name>]
  WebBuilder.exe <site> publish <ftp url> <login> <password>
  WebBuilder.exe updates
  WebBuilder.exe ads";

        public static void Main(string[] args)
        {
            // These two words are checked before the one-argument site case, so a site folder
            // named exactly "updates" or "ads" can't be opened as a site.
            if (args.Length == 1 && args[0] == "updates")
            {
                foreach (updatesDate update in UpdatesReader.GetUpdates())
                {
                    Console.WriteLine("{0} {1}: {2} {3}", update.issued, update.updatename, update.updatetext, update.getupdateurl);
                }
            }
            else if (args.Length == 1 && args[0] == "ads")
            {
                foreach (bannersBanner banner in UpdatesReader.GetAds().banner)
                {
                    Console.WriteLine("{0} {1}", banner.image, banner.url);
                }
            }
            else if (args.Length == 1)
            {
                Project project = Open(args[0]);
                // The menu is printed two levels deep; sub-items are indented four spaces, as in "
                // News: Page, News".
                foreach (dataMenuItem item in project.GlobalOptions.menu.item)
                {
                    PrintItem(item, "");
                    // A top-level item with no child elements has a null array here, as is usual
                    // for XmlSerializer, and submenus are the only items that hold children.
                    if (item.item != null)
                    {
                        foreach (dataMenuItemItem subitem in item.item)
                        {
                            PrintItem(subitem, "    ");
                        }
                    }
                }
                foreach (string file in project.GetFiles())
                {
                    Console.WriteLine(file);
                }
            }
            else if (args.Length == 3 && args[1] == "logo")
            {
                Project project = Open(args[0]);
                // AddImage copies the picture into the site and returns its site-relative path,
                // such as "images/logo/new.png", which Save then writes to the options.
                project.GlobalOptions.global.logo = project.AddImage(args[2], "logo");
                project.Save();
                Console.WriteLine(project.GlobalOptions.global.logo);
            }
            else if (args.Length == 4 && args[1] == "addsong")
            {
                Project project = Open(args[0]);
                playlist list = project.GetPlayList();
                playlistSng song = new playlistSng();
                // AddFile returns the site-relative path, such as "snds/tune.mp3", which becomes
                // the playlist entry; for a file already inside the site it returns the existing
                // path and copies nothing.
                song.src = project.AddFile(args[2], "snds", true);
                song.name = args[3];
                list.sngList.Add(song);
                // Without this call the sound file is copied but never listed in the playlist.
                project.SavePlayList(list);
                Console.WriteLine(song.src);
            }
            else if ((args.Length == 3 || args.Length == 5) && args[1] == "gallery")
            {
                string path = Open(args[0]).GetFullPath(args[2]);
                GaleryData gallery = XmlUtils.GetData<GaleryData>(path);
                List<GaleryItem> items = new List<GaleryItem>();
                // Each wrapper keeps its picture's index. The rename below must reach the
                // underlying dataItem, because SetData saves gallery, not this list.
                for (int i = 0; i < gallery.items.Length; i++)
                {
                    items.Add(new GaleryItem(gallery.items[i], i));
                }
                if (args.Length == 5)
                {
                    // A non-number or an index outside the list throws here, with no handling, so
                    // the file is not saved.
                    items[int.Parse(args[3])].Name = args[4];
                    XmlUtils.SetData(path, gallery);
                }
                foreach (GaleryItem item in items)
                {
                    Console.WriteLine("{0} {1}", item.Index, item.Name);
                }
            }
            else if (args.Length == 5 && args[1] == "publish")
            {
                // The callback gets each file with a percent; {0,3} pads it to three characters,
                // so 5 prints as "  5% " and 100 as "100% ".
                Open(args[0]).PublishFtp(new Uri(args[2]), args[3], args[4], delegate(string file, int percent)
                {
                    Console.WriteLine("{0,3}% {1}", percent, file);
                });
            }
            else
            {
                Console.WriteLine(Usage);
                // A nonzero exit code marks the arguments as not understood.
                Environment.ExitCode = 1;
            }
        }

        /// <summary>
        /// Creates and loads a project in one step; the tests use it too, to read back a site after
        /// a command.
        /// </summary>
        internal static Project Open(string path)
        {
            Project project = new Project();
            project.Load(path);
            return project;
        }

        static void PrintItem(IMenuItem item, string indent)
        {
            // Enum.Parse matches the attribute text to an enum member name and throws on an
            // unknown or null type. EnumWraper turns the value into a display name such as
            // "Submenu".
            string line = indent + item.name + ": " + new EnumWraper(Enum.Parse(typeof(MenuItemType), item.type));
            // Submenus and links have no content attribute, so their lines end after the type, as
            // in "Blog: Link".
            if (!string.IsNullOrEmpty(item.content))
            {
                line += ", " + new EnumWraper(Enum.Parse(typeof(ContentType), item.content));
            }
            Console.WriteLine(line);
        }
    }
}
