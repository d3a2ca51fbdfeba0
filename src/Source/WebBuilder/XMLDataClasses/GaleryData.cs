using System.Xml.Serialization;

/// <remarks>A gallery page.</remarks>
[XmlRoot("data", Namespace="", IsNullable=false)]
public class GaleryData {

    [XmlElement("item")]
    public dataItem[] items { get; set; }
}

public class dataItem {

    [XmlAttribute]
    public string src { get; set; }

    [XmlAttribute]
    public string thumb { get; set; }

    [XmlAttribute]
    public string name { get; set; }
}
