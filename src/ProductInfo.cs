using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The product file beside the program: name, version, copyright, the menu scene, the folder of the
/// documents, the levels and the robots. Read once.
/// </summary>
[XmlRoot("product")]
public class ProductInfo
{
	public static readonly ProductInfo current = Load(Path.Combine(AppContext.BaseDirectory, "product.xml"));

	[XmlAttribute]
	public string name;
	[XmlIgnore]
	public Version version;
	[XmlAttribute]
	public string copyright;
	[XmlAttribute]
	public string menuLevel;
	[XmlAttribute]
	public string documentbase;
	[XmlArrayItem("level")]
	public List<LevelInfo> levels;
	[XmlArrayItem("robot")]
	public List<RobotInfo> robots;

	[XmlAttribute("version")]
	public string versionText { get { return version.ToString(); } set { version = new Version(value); } }

	static ProductInfo Load(string path)
	{
		using (FileStream file = File.OpenRead(path))
			return (ProductInfo)new XmlSerializer(typeof(ProductInfo)).Deserialize(file);
	}
}
