using System.Collections.Generic;
using System.Linq;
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

public static class NamedEntityExtensions
{
    /// <summary>
    /// The entity of that name, or null.
    /// </summary>
    public static T Lookup<T>(this IEnumerable<T> entities, string name) where T : NamedEntity
    {
        return entities.FirstOrDefault(e => e.name == name);
    }
}
