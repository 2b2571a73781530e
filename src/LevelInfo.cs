using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A level of the product file: its description, documents, scene, schematic and start points.
/// </summary>
public class LevelInfo : NamedEntity
{
	public static LevelInfo current = ProductInfo.current.levels[0];
	/// <summary>
	/// Null until a start point is chosen.
	/// </summary>
	public static StartingPoint currentStartingPoint;

	[XmlAttribute]
	public string name { get; set; }
	public string description;
	[XmlArrayItem("document")]
	public List<Document> documents;
	public Scene scene;
	public Schematic schematic;
	[XmlArrayItem("startpoint")]
	public List<StartingPoint> startpoints;

	public class Document
	{
		[XmlAttribute]
		public string href;
	}

	public class Scene
	{
		[XmlAttribute]
		public string name;

		public void Load()
		{
			Application.LoadLevel(name);
		}
	}

	public class Schematic
	{
		public Image image;
	}

	public class Image
	{
		[XmlAttribute]
		public string path;

		public Texture2D GetImage()
		{
			return Resources.Load<Texture2D>(path);
		}
	}

	public class StartingPoint : NamedEntity
	{
		[XmlAttribute]
		public string name { get; set; }
		[XmlAttribute]
		public string desc;
		[XmlAttribute]
		public AllianceColor color;
	}
}
