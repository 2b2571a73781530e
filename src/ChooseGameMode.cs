/*
 * Lists each level of the current product with its description, one button per document and a
 * toggle that makes that level current. Document buttons use the RBC style for .rbc files and the
 * PDF style otherwise, and open the file through Application.OpenURL.
 */
using System.IO;
using UnityEngine;

public class ChooseGameMode : MonoBehaviour {
	public GUIStyle buttonStyle;
	public GUIStyle buttonStyleDisabled;
	public GUIStyle PDFbuttonStyle;
	public GUIStyle RBCbuttonStyle;
	public GUIStyle descriptionTextStyle;
	public GUIStyle competitionAvailableTextStyle;

	public Rect robotSkillsRect;
	public Rect programSkillsRect;
	
	void OnGUI() {
		
		GUILayout.BeginArea(new Rect(100, 60, 685, 470));
		foreach (LevelInfo l in ProductInfo.current.levels) {
			GUILayout.BeginVertical();
			
			GUILayout.Label(l.description,	descriptionTextStyle);

			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();


			foreach(var d in l.documents) {
				GUIStyle s = Path.GetExtension(d.href) == ".rbc" ? RBCbuttonStyle: PDFbuttonStyle;
				if (GUILayout.Button(GUIContent.none, s)) {
					var appPath = Path.GetDirectoryName(Application.dataPath);
					// The path is the folder holding the data folder, then the product's document
					// base, then the document's href.
					var path = Path.Combine(Path.Combine(appPath, ProductInfo.current.documentbase), d.href);
					Debug.Log ("Opening document " + path);
					Application.OpenURL (path);
				}
			}
			
			// The toggle is on only for the current level, so clicking the already current level
			// leaves the selection unchanged.
			if (GUILayout.Toggle(LevelInfo.current == l, l.name, buttonStyle)) {
				LevelInfo.current = l;
			}
				
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			GUILayout.FlexibleSpace();
		}
		GUILayout.EndArea();

	}
}
