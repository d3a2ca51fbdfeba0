using System.Xml;
using System.Xml.Serialization;
using WebBuilder;

/// <remarks>A news page.</remarks>
[XmlRoot("data", Namespace="", IsNullable=false)]
public class NewsData {

    private NewsDataItem[] itemsField;

    /// <remarks>Empty, not null, when the page has no items: XmlSerializer leaves it null.</remarks>
    [XmlElement("item")]
    public NewsDataItem[] items {
        get { return itemsField ?? new NewsDataItem[0]; }
        set { itemsField = value; }
    }
}

/// <remarks>Its text is a CDATA section, which XmlUtils puts into cdata_value while reading.</remarks>
public class NewsDataItem : IHasCDataValue {

    [XmlAttribute]
    public string image { get; set; }

    /// <summary>
    /// XmlSerializer skips this property; the CDATA text reaches it only through XmlUtils.
    /// </summary>
    [XmlIgnore]
    public XmlCDataSection cdata_value { get; set; }

    public string Value {
        // Throws NullReferenceException when cdata_value was never set, such as for an item with
        // no CDATA.
        get { return cdata_value.Value; }
    }
}
