using System.Xml;
using System.Xml.Serialization;

public interface NamedEntity
{
    /// <summary>
    /// Serialized as an XML attribute rather than a child element.
    /// </summary>
    [XmlAttribute]
    string name { get; }
}
