/*
 * Maps a text page's XML: a data root with any number of repeated field elements holding text.
 */
using System.Xml.Serialization;

/// <remarks>A text page.</remarks>
[XmlRoot("data", Namespace="", IsNullable=false)]
public class TextData {

    [XmlElement("field")]
    public dataField[] field { get; set; }
}

public class dataField {

    public string text { get; set; }
}
