/*
 * Declares the property contract shared by menu entries (content, deeplink, location, name, type,
 * and a byte visibility flag) and the three menu item kinds.
 */
using System;
using System.Windows.Forms;
using System.Net.Mime;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Tar;

namespace WebBuilder.XmlDataClasses {
    interface IMenuItem {
        string content { get; set; }
        string deeplink { get; set; }
        string location { get; set; }
        string name { get; set; }
        string type { get; set; }
        Byte visible { get; set; }
    }
}

namespace WebBuilder {
    enum MenuItemType { page, menu, link }
}
