/*
 * Shows the splash screen with its background, banners and version label, a start button that
 * loads the menu level and, for an online RENMEREN session, an offer to update. OnGUI runs the
 * version check once per Splash instance. Its callbacks set the version text and, when the first
 * listed version is greater than the running one, fetch the download URL and then reveal the
 * update button. An online session also jumps straight to the menu, but only once per run because
 * that flag is static.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	public GUIStyle backgroundStyle;
	public GUIStyle startButtonStyle;
	public GUIStyle descriptionTextStyle;
	public GUIStyle versionTextStyle;
	public GUIStyle updateTextStyle;

	public GUIStyle updateButtonStyle;

	public Texture2D RVWBanner;
	public Texture2D gameNameBanner;
	public Texture2D splashImage;

	/// <summary>
	/// Static fields keep their value across scene loads, so coming back to this scene later does
	/// not jump to the menu a second time.
	/// </summary>
	static private bool bAutoKickedIntoMenuAlready = false;
	bool bShowUpdateButton;
	bool bVersionCheckAlreadyRun;

	void Awake() {
        if (PlatformInfo.current.id == TPlatformType.None)
            PlatformInfo.current = PlatformInfo.Find(TPlatformType.StandaloneWindows);

		bShowUpdateButton = false;
		bVersionCheckAlreadyRun = false;
	}

	void Update() {
        if (PlatformInfo.current.id != TPlatformType.StandaloneWindows) {
            Debug.LogError("Wrong platform");
            Application.Quit();
        }
	}

	string downloadURL = string.Empty;
	string updateVersion = string.Empty;

	void OnGUI() {
		if(Session.current is RENMEREN && !bVersionCheckAlreadyRun && Session.current.IsOnline()) {
			bVersionCheckAlreadyRun = true;
			RENMEREN session = (RENMEREN)Session.current;
			session.ListVersions((RENMEREN.Download[] downloads) => {
				// Only the first listed download is compared, and the update is offered only when
				// its version compares greater than the running version.
				updateVersion = downloads[0].version.ToString();
				if(downloads[0].version.CompareTo(ProductInfo.current.version) > 0) {
					session.GetDownloadUrl(downloads[0], (string url) => {
						downloadURL = url;
						bShowUpdateButton = true;
					});
				}
			});
		}

		//Main Area
		GUILayout.BeginArea(new Rect (0, 0, 800, 600), backgroundStyle);

		if (bShowUpdateButton)
		{
			GUILayout.BeginArea(new Rect (10, 10, 300, 200));
			GUILayout.BeginVertical();
			GUILayout.Label("NEW VERSION: " + updateVersion + " AVAILABLE!",updateTextStyle);
			if (GUILayout.Button(new GUIContent("DOWNLOAD NOW", string.Empty),updateButtonStyle)) {
                // If the service returned an empty URL, a fixed download page opens instead.
                if (downloadURL == string.Empty)
                    downloadURL = "http://www.download.example/activities/robot-virtual-worlds";
                Application.OpenURL(downloadURL);
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}

		//RENMEREN Logo Plus Title
		GUI.Label (new Rect (10, 10, 296, 291), RVWBanner, GUIStyle.none);
		GUI.Label (new Rect (0, 0, 800, 600), splashImage, GUIStyle.none);
		if (!Session.current.IsOnline()) {			
			GUI.Label (new Rect (10, 212, 380, 385), gameNameBanner);
		}

		//Display Robotics Virtual World version number
		GUILayout.Label("VERSION: " + ProductInfo.current.version, versionTextStyle);

		GUILayout.EndArea();

		// If the big menu button is clicked, or if we're logged in, go to the main menu.
		if (GUI.Button(new Rect (300, 350, 200, 35), GUIContent.none, startButtonStyle)) {
			Application.LoadLevel(ProductInfo.current.menuLevel);
		} else if (Session.current.IsOnline() && !bAutoKickedIntoMenuAlready) {
			bAutoKickedIntoMenuAlready = true;
			Application.LoadLevel(ProductInfo.current.menuLevel);
		}
	}
}
