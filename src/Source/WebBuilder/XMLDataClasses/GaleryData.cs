using System.Xml.Serialization;

/// <remarks>A gallery page.</remarks>
[XmlRoot("data", Namespace="", IsNullable=false)]
public class GaleryData {

    private dataItem[] itemsField;

    /// <remarks>Empty, not null, when the page has no items: XmlSerializer leaves it null.</remarks>
    [XmlElement("item")]
    public dataItem[] items {
        // Gives a new empty array on each read while unset; nothing is stored back.
        get { return itemsField ?? new dataItem[0]; }
        set { itemsField = value; }
    }
}

public class dataItem {

    [XmlAttribute]
    public string src { get; set; }

    [XmlAttribute]
    public string thumb { get; set; }

    [XmlAttribute]
    public string name { get; set; }
}
