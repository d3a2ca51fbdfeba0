/*
 * Maps the ads feed: a banners root with repeated banner elements, each having an image and a url
 * attribute.
 */
using System.Xml.Serialization;

/// <remarks>The ads feed.</remarks>
[XmlRoot(Namespace="", IsNullable=false)]
public class banners {

    [XmlElement("banner")]
    public bannersBanner[] banner { get; set; }
}

public class bannersBanner {

    [XmlAttribute]
    public string image { get; set; }

    [XmlAttribute]
    public string url { get; set; }
}
