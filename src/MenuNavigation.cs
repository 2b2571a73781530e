/*
 * Runs the main menu: three tabs (robot, game mode, start point), a start button that launches the
 * chosen level, an optional back button and a settings window for graphics quality. Each tab shows
 * its page by enabling one of the ChooseRobot, ChooseGameMode or ChooseStartingPoint components on
 * this object and disabling the other two. The robot tab also enables the robot preview and its
 * camera. Awake opens the robot tab. While the settings window is open, the menu controls are
 * disabled.
 */
using System;

using UnityEngine;

public class MenuNavigation : MonoBehaviour {	

    /// <summary>
    /// When true, OnGUI draws a back button that replaces the session and loads scene 0.
    /// </summary>
    public bool hasLogin;

	public Texture2D gameLogo;
    public Rect logoRect;
    private GUIStyle logoStyle;

    public Rect rightsRect;
    public GUIStyle rightsStyle;

	public GUIStyle backgroundStyle;

	//Robot Select Button
	public GUIStyle chooseRobotButton;
	public GUIStyle chooseRobotButtonActive;
	public Rect chooseRobotButtonRect;
	
	//Game Mode Select Button
	public GUIStyle chooseGameModeButton;
	public GUIStyle chooseGameModeButtonActive;
	public Rect chooseGameModeButtonRect;
	
	//Start Point Select Button
	public GUIStyle chooseStartPointButton;
	public GUIStyle chooseStartPointButtonActive;
	public Rect chooseStartPointButtonRect;
	
	//Start Button
	public GUIStyle startButton;
	public Rect chooseStartButtonRect;

	//Back Button (Upper Left)
	public GUIStyle backButton;
	public Rect backButtonRect;

	//Settings Button
	public GUIStyle settingsButton;
	public Rect settingsButtonRect;

	public GUIStyle AchievementwindowStyle;
	
	//Settings Window
	public Rect SettingsWindowAreaRect;
	public GUIStyle settingsTitle;
	public GUIStyle lblStyle4Options;
	public GUIStyle checkboxStyle4Options;
	public GUIStyle BtnStyle4;
	public GUIStyle BtnStyle5;
	
	public GUIStyle closeButton;
	public GUIStyle settingRoll;
	
	public Rect settingContentRect;
	public Rect closeButton2Rect;

	/// <summary>
	/// Indexed by Options.graphicsQualityLevel, so that level must stay within 0 to 2 for the label
	/// lookup to work.
	/// </summary>
	private static readonly string[] qualityNames = new string[] { "LOW (FASTER)","MEDIUM","HIGH (SLOWER)" };
	
	string topRightTitle = string.Empty;
	
	/// <summary>
	/// While set, OnGUI disables the menu controls and draws the settings window on top of them.
	/// </summary>
	bool bDrawSettingsWindow;
	
	/// <summary>
	/// After Awake exactly one of these three flags is true, and each tab click sets its own flag
	/// and clears the other two.
	/// </summary>
	bool bRobotPageActive;
	bool bGameModePageActive;
	bool bStartPointPageActive;
	
	public GUIStyle topRightTitleStyle;
	public GUIStyle whiteLabelTextStyle;
	public Texture2D RVWBanner;
	GameObject RobotPreviewObject;
	GameObject PreviewCameraObject;
	
	/// <summary>
	/// Text under the start-point tab: the chosen point's desc in capitals, or a fixed label when
	/// no point is chosen.
	/// </summary>
	string startingPointLabel = string.Empty;
	
	void Awake() {
		Application.targetFrameRate = 60;
        
        // Falls back to the Windows standalone platform when none is set, because Update quits on
        // any other platform.
        if (PlatformInfo.current.id == TPlatformType.None)
            PlatformInfo.current = PlatformInfo.Find(TPlatformType.StandaloneWindows);

		bRobotPageActive = true;
		gameObject.GetComponent<ChooseRobot>().enabled = true;
		gameObject.GetComponent<ChooseStartingPoint>().enabled = false;
		gameObject.GetComponent<ChooseGameMode>().enabled = false;
		// Both objects are found by name once here and reused on every tab switch, so they must
		// exist in the scene when it loads.
		RobotPreviewObject = GameObject.Find("Robot Preview");
		RobotPreviewObject.GetComponent<RobotPreview>().enabled = true;
		PreviewCameraObject = GameObject.Find("Preview Camera");
		PreviewCameraObject.GetComponent<Camera>().enabled = true;
        
        showQualitySettings = false;

        logoStyle = new GUIStyle();
        logoStyle.normal.background = gameLogo;
	}  
	
	void Update() {
        // Checked every frame: any platform other than Windows standalone logs an error and quits.
        if (PlatformInfo.current.id != TPlatformType.StandaloneWindows) {
            Debug.LogError("Wrong platform");
            Application.Quit();
        }
	}  
	
	private bool showQualitySettings;
	
	/// <summary>
	/// Draws the settings panel with a quality picker and two close buttons. It is called at the
	/// end of OnGUI so that it draws over the menu.
	/// </summary>
	public void drawSettingsWindow() {
		
		GUI.enabled = true;
		
		GUILayout.BeginArea(SettingsWindowAreaRect,AchievementwindowStyle);
		
		GUILayout.BeginVertical();
		
		GUILayout.Label("SETTINGS:",settingsTitle);
		
		GUILayout.BeginArea(settingContentRect);
        
		GUILayout.BeginHorizontal();   
        
        GUILayout.Label("GRAPHICS QUALITY: ", lblStyle4Options);
        GUILayout.BeginVertical();
        // The toggle shows the current quality name and keeps its own open state. While it is
        // open, a one-column grid lists all three levels and writes the choice straight to
        // Options. For example, at level 1 the toggle reads MEDIUM, and picking the third entry
        // sets level 2.
        if (showQualitySettings = GUILayout.Toggle(showQualitySettings,qualityNames[Options.graphicsQualityLevel],BtnStyle4)) {
            Options.graphicsQualityLevel = GUILayout.SelectionGrid(Options.graphicsQualityLevel,qualityNames,1,BtnStyle5);
        }
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal();     

		GUILayout.EndVertical();	
		GUILayout.EndArea();
		
		GUILayout.EndArea();
		
		GUILayout.BeginArea(closeButton2Rect);
		if (GUILayout.Button(new GUIContent(string.Empty, string.Empty),closeButton)) {
		    bDrawSettingsWindow = false; // close the setting page.
		}
		GUILayout.EndArea();
		
		GUILayout.BeginArea(settingsButtonRect);
		// This button sits over the settings button's spot and also closes the window, because the
		// real settings button is drawn disabled while the window is open.
		if (GUILayout.Button(GUIContent.none, settingRoll)) {
			bDrawSettingsWindow = false;
		}
		GUILayout.EndArea();
		
	}
	
	void OnGUI() {
        GUILayout.BeginArea(
            logoRect,
            logoStyle
        );
        GUILayout.EndArea();

        GUILayout.BeginArea(
            rightsRect,
            rightsStyle
        );
        GUILayout.Label(
            "Version " + ProductInfo.current.version + " " + ProductInfo.current.copyright
        );
        GUILayout.EndArea();

		//Main Area
		GUILayout.BeginArea(new Rect (0, 0, 800, 600), backgroundStyle);

		//Top Right Page Title
		if (bRobotPageActive)
			topRightTitle = "CHOOSE ROBOT";
		else if (bGameModePageActive)
			topRightTitle = "CHOOSE GAME MODE";
		else if (bStartPointPageActive)
			topRightTitle = "CHOOSE START POINT";
		else
			topRightTitle = string.Empty;
		GUI.Label(new Rect(485,5,300,200),topRightTitle,topRightTitleStyle);
		
		// Turning GUI off here disables every control drawn after it, including the settings
		// button, until drawSettingsWindow turns it back on.
		if (bDrawSettingsWindow)
			GUI.enabled = false;
		else
			GUI.enabled = true;

		//Robot Select Button
		GUILayout.BeginArea(chooseRobotButtonRect);
		// Because of the short-circuit, only one of the two buttons is drawn: the clickable
		// inactive style, or the active style whose click does nothing. A click switches to the
		// robot page and turns the preview and its camera back on.
		if (!bRobotPageActive && GUILayout.Button(GUIContent.none, chooseRobotButton))
		{
			bRobotPageActive = true;
			bGameModePageActive = false;
			bStartPointPageActive = false;
			
			gameObject.GetComponent<ChooseRobot>().enabled = true;
			gameObject.GetComponent<ChooseStartingPoint>().enabled = false;
			gameObject.GetComponent<ChooseGameMode>().enabled = false;
			RobotPreviewObject.GetComponent<RobotPreview>().enabled = true;
			PreviewCameraObject.GetComponent<Camera>().enabled = true;
		}
		else if (bRobotPageActive && GUILayout.Button(GUIContent.none, chooseRobotButtonActive))
		{
		}
		GUI.Label(new Rect(0,0,197,44),RobotInfo.current.name.ToUpper(),whiteLabelTextStyle);
		GUILayout.EndArea();
		
		//Game Mode Select Button
		GUILayout.BeginArea(chooseGameModeButtonRect);
		if (!bGameModePageActive && GUILayout.Button(new GUIContent(string.Empty, string.Empty),chooseGameModeButton))
		{
			bRobotPageActive = false;
			bGameModePageActive = true;
			bStartPointPageActive = false;
			
			gameObject.GetComponent<ChooseRobot>().enabled = false;
			gameObject.GetComponent<ChooseStartingPoint>().enabled = false;
			gameObject.GetComponent<ChooseGameMode>().enabled = true;
			RobotPreviewObject.GetComponent<RobotPreview>().enabled = false;
			// The robot preview and its camera are turned off on every page except the robot page.
			PreviewCameraObject.GetComponent<Camera>().enabled = false;
		}
		else if (bGameModePageActive && GUILayout.Button(new GUIContent(string.Empty, string.Empty), chooseGameModeButtonActive))
		{
		}
		GUI.Label(new Rect(0,0,197,44),LevelInfo.current.name,whiteLabelTextStyle);
		GUILayout.EndArea();
		
		if (LevelInfo.currentStartingPoint == null)
			startingPointLabel = "O ZONE";
		else
			startingPointLabel = LevelInfo.currentStartingPoint.desc.ToUpper();
		
		//Start Point Select Button
		GUILayout.BeginArea(chooseStartPointButtonRect);
		if (!bStartPointPageActive && GUILayout.Button(new GUIContent(string.Empty, string.Empty),chooseStartPointButton))
		{
			bRobotPageActive = false;
			bGameModePageActive = false;
			bStartPointPageActive = true;
			
			gameObject.GetComponent<ChooseRobot>().enabled = false;
			gameObject.GetComponent<ChooseStartingPoint>().enabled = true;
			gameObject.GetComponent<ChooseGameMode>().enabled = false;
			RobotPreviewObject.GetComponent<RobotPreview>().enabled = false;
			PreviewCameraObject.GetComponent<Camera>().enabled = false;
		}
		else if (bStartPointPageActive && GUILayout.Button(new GUIContent(string.Empty, string.Empty),chooseStartPointButtonActive))
		{
		}
		GUI.Label(new Rect(0,0,197,44),startingPointLabel,whiteLabelTextStyle);
		GUILayout.EndArea();
		
		//Start Button
		GUILayout.BeginArea(chooseStartButtonRect);
		if (GUILayout.Button(new GUIContent(string.Empty, string.Empty), startButton))
		{
			// The tilt side becomes the RampLean session variable before loading: orange and any
			// unlisted value give 0, blue gives 1 and balanced gives 2.
			switch (VirtualWorldGlobalVars.tiltSide) {
			case VirtualWorldGlobalVars.StartingRamp.orange:
			default:
				Session.current.SetUserVariable ("RampLean", "0");
				break;
			case VirtualWorldGlobalVars.StartingRamp.blue:
				Session.current.SetUserVariable ("RampLean", "1");
				break;
			case VirtualWorldGlobalVars.StartingRamp.balanced:
				Session.current.SetUserVariable ("RampLean", "2");
				break;
			}
			
			// Launch the level.
			LevelInfo.current.scene.Load();
		}
		GUILayout.EndArea();

        if (hasLogin) {
            //Back Button
            GUILayout.BeginArea(backButtonRect);
            if (GUILayout.Button(new GUIContent(string.Empty, string.Empty),backButton))
            {
               	Session.current = new NullSession();
            	Application.LoadLevel(0);
            }
            GUILayout.EndArea();
        }

        // Closes the full-screen main area. The settings button and window are drawn outside it.
        GUILayout.EndArea();

		
		//Settings Button
		GUILayout.BeginArea(settingsButtonRect);
		if (GUILayout.Button(GUIContent.none, settingsButton))
		{
			bDrawSettingsWindow = true;
		}
		GUILayout.EndArea();
		
		
		// The window is drawn last so it sits on top of the menu, and its own buttons are enabled
		// because it turns GUI back on.
		if (bDrawSettingsWindow) {
			drawSettingsWindow();
		}
	}
}
