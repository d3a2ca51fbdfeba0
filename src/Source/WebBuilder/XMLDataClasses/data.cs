/*
 * Maps the site options: the background and logo paths, the theme, the playlist file's location
 * and the menu. The menu nests two levels: top items are dataMenuItem, which may hold
 * dataMenuItemItem children, and both implement IMenuItem so Program.PrintItem prints either. Item
 * values are attributes; type and content hold enum member names that PrintItem parses.
 */
using System.Xml.Serialization;
using WebBuilder.XmlDataClasses;

/// <remarks>options/globalOptions.xml</remarks>
[XmlRoot(Namespace="", IsNullable=false)]
public class data {

    public dataGlobal global { get; set; }

    public dataGraphicslib graphicslib { get; set; }

    public dataPlaylist playlist { get; set; }

    public dataMenu menu { get; set; }
}

public class dataGlobal {

    [XmlAttribute]
    public string bg { get; set; }

    [XmlAttribute]
    public string logo { get; set; }
}

public class dataGraphicslib {

    [XmlAttribute]
    public string theme { get; set; }
}

public class dataPlaylist {

    [XmlAttribute]
    public string src { get; set; }
}

public class dataMenu {

    [XmlElement("item")]
    public dataMenuItem[] item { get; set; }
}

/// <remarks>A menu item that may hold sub-items.</remarks>
public class dataMenuItem : dataMenuItemItem {

    [XmlElement("item")]
    public dataMenuItemItem[] item { get; set; }
}

public class dataMenuItemItem : IMenuItem {

    [XmlAttribute]
    public string content { get; set; }

    [XmlAttribute]
    public string deeplink { get; set; }

    [XmlAttribute]
    public string location { get; set; }

    [XmlAttribute]
    public string name { get; set; }

    [XmlAttribute]
    public string type { get; set; }

    /// <summary>
    /// As a byte this only accepts an integer from 0 to 255 in the XML; any other text makes
    /// reading the options fail.
    /// </summary>
    [XmlAttribute]
    public byte visible { get; set; }
}
