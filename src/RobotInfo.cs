using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A robot of the product file and the name of its model.
/// </summary>
public class RobotInfo : NamedEntity
{
	public static List<RobotInfo> List = ProductInfo.current.robots;
	public static RobotInfo current = List[0];

	[XmlAttribute]
	public string name { get; set; }
	[XmlAttribute]
	public string model;
}
