/*
 * Maps a contact page's XML: a data root holding a form with an action attribute, plus text.
 */
using System.Xml.Serialization;

/// <remarks>A contact form page.</remarks>
[XmlRoot("data", Namespace="", IsNullable=false)]
public class ContactData {

    public dataForm form { get; set; }

    public string text { get; set; }
}

public class dataForm {

    [XmlAttribute]
    public string action { get; set; }
}
