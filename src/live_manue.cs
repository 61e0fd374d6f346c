/*
 * Runs a main menu drawn each frame with Unity's immediate-mode GUI, laid out on an 800x480 design
 * grid that GetWidth and GetHeight scale to the real screen. Start loads every button and screen
 * image from Resources and computes the fixed rects once. OnGUI paints the background and then
 * shows exactly one screen: the quit dialog if Isdialog is set, otherwise the level grid if
 * levelshow is set, otherwise the main buttons. Level buttons unlock from PlayerPrefs keys named
 * LockedLevel plus the level number, and the static IsSound flag is also read by the animal during
 * play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class live_manue : MonoBehaviour
{
	/// <summary>
	/// Start replaces these styles' backgrounds from Resources, so images set in the Inspector are
	/// overwritten; buttons get separate hover and active images so they highlight while touched.
	/// </summary>
	public GUIStyle playStyle;
	public GUIStyle moreStyle;
	public GUIStyle soundon;
	public GUIStyle soundoff;
	public GUIStyle backStyle;
	public Texture2D title;
	public Texture2D aboutUs;
	public Texture2D dialogframe;
	public Texture2D bgtex;
	public GUIStyle yes;
	public GUIStyle no;
	public GUIStyle ShareStyle;
	/// <summary>
	/// Rect fields hold pixel positions computed once in Start, so they follow the screen size at
	/// that moment.
	/// </summary>
	public Rect playPos;
	[NonSerialized()]
	public static bool IsSound = true;
	/// <summary>
	/// Isdialog outranks levelshow in OnGUI, so the quit dialog covers either screen.
	/// </summary>
	public bool Isdialog = false;
	public bool helpdialog = false;
	public bool levelshow = false;
	public Rect morePos;
	public Rect titlePos;
	public Rect Sharepos;
	public Rect soundpos;
	public Rect aboutCPos;
	public Rect backPos;
	public Rect levelFramePos;
	public Rect backPos1;
	[NonSerialized()]
	public static bool isMenuAds = true;
	/// <summary>
	/// Set when an unlocked level is chosen; MapMenu reads it to start Load.
	/// </summary>
	private bool isLoadingLevel = false;
	public GUIStyle buttonStyle;
	public GUIStyle backStyle1;
	public GUIStyle level1Texture;
	public GUIStyle level2Texture;
	public GUIStyle level3Texture;
	public GUIStyle level4Texture;
	public GUIStyle level5Texture;
	public GUIStyle level6Texture;
	public Texture2D levelFrame;
	public Texture LevelLockedTexture;

	public virtual void  Start (){
		bgtex = Resources.Load("MainMenu/MenuBG") as Texture2D;
		playStyle.normal.background = (Texture2D) Resources.Load("MainMenu/Play_n");
		playStyle.hover.background = (Texture2D) Resources.Load("MainMenu/Play_h");
		playStyle.active.background = (Texture2D) Resources.Load("MainMenu/Play_h");
		title = (Texture2D) Resources.Load("MainMenu/Title");
		dialogframe = (Texture2D) Resources.Load("MainMenu/Exit_Dialog");
		yes.normal.background = (Texture2D) Resources.Load("MainMenu/Yes_n");
		yes.hover.background = (Texture2D) Resources.Load("MainMenu/Yes_h");
		yes.active.background = (Texture2D) Resources.Load("MainMenu/Yes_h");
		no.normal.background = (Texture2D) Resources.Load("MainMenu/No_n");
		no.hover.background = (Texture2D) Resources.Load("MainMenu/No_h");
		no.active.background = (Texture2D) Resources.Load("MainMenu/No_h");
		moreStyle.normal.background = (Texture2D) Resources.Load("MainMenu/More_n");
		moreStyle.hover.background = (Texture2D) Resources.Load("MainMenu/More_h");
		moreStyle.active.background = (Texture2D) Resources.Load("MainMenu/More_h");
		soundon.normal.background = (Texture2D) Resources.Load("MainMenu/Sound_ON");
		soundon.hover.background = (Texture2D) Resources.Load("MainMenu/Sound_ON");
		soundon.active.background = (Texture2D) Resources.Load("MainMenu/Sound_ON");
		soundoff.normal.background = (Texture2D) Resources.Load("MainMenu/Sound_OFF");
		soundoff.hover.background = (Texture2D) Resources.Load("MainMenu/Sound_OFF");
		soundoff.active.background = (Texture2D) Resources.Load("MainMenu/Sound_OFF");
		ShareStyle.normal.background = (Texture2D) Resources.Load("MainMenu/Share_n");
		ShareStyle.hover.background = (Texture2D) Resources.Load("MainMenu/Share_h");
		ShareStyle.active.background = (Texture2D) Resources.Load("MainMenu/Share_h");
		// Worked case on a 1600x960 screen: GetWidth(500) gives 62.5 percent of 1600, which is
		// 1000 pixels, and GetHeight(375) gives 78.125 percent of 960, which is 750.
		playPos = new Rect(GetWidth(500), GetHeight(375), GetWidth(280), GetHeight(125));
		morePos = new Rect(GetWidth(25), GetHeight(300), GetWidth(200), GetHeight(60));
		titlePos = new Rect(GetWidth(25), GetHeight(50), GetWidth(550), GetHeight(80));
		Sharepos = new Rect(GetWidth(25), GetHeight(375), GetWidth(200), GetHeight(60));
		soundpos = new Rect(GetWidth(700), GetHeight(10), GetWidth(60), GetWidth(60));
		levelFramePos = new Rect(GetWidth(50), GetHeight(60), GetWidth(670), GetHeight(400));
		backPos1 = new Rect(GetWidth(6), GetHeight(438), GetWidth(104), GetHeight(40));
		LevelLockedTexture = (Texture) Resources.Load("LevelsMenu/Lock");
		levelFrame = (Texture2D) Resources.Load("LevelsMenu/Level screen ");
		backStyle1.normal.background = (Texture2D) Resources.Load("LevelsMenu/Back_n");
		backStyle1.hover.background = (Texture2D) Resources.Load("LevelsMenu/Back_h ");
		backStyle1.active.background = (Texture2D) Resources.Load("LevelsMenu/Back_h ");
		level1Texture.normal.background = (Texture2D) Resources.Load("LevelsMenu/Level-1");
		level1Texture.hover.background = (Texture2D) Resources.Load("LevelsMenu/Level-1");
		level1Texture.active.background = (Texture2D) Resources.Load("LevelsMenu/Level-1");
		level2Texture.normal.background = (Texture2D) Resources.Load("LevelsMenu/level-2");
		level2Texture.hover.background = (Texture2D) Resources.Load("LevelsMenu/level-2");
		level2Texture.active.background = (Texture2D) Resources.Load("LevelsMenu/level-2");
		level3Texture.normal.background = (Texture2D) Resources.Load("LevelsMenu/level-3");
		level3Texture.hover.background = (Texture2D) Resources.Load("LevelsMenu/level-3");
		level3Texture.active.background = (Texture2D) Resources.Load("LevelsMenu/level-3");
		level4Texture.normal.background = (Texture2D) Resources.Load("LevelsMenu/level-4");
		level4Texture.hover.background = (Texture2D) Resources.Load("LevelsMenu/level-4");
		level4Texture.active.background = (Texture2D) Resources.Load("LevelsMenu/level-4");
		level5Texture.normal.background = (Texture2D) Resources.Load("LevelsMenu/level-5");
		level5Texture.hover.background = (Texture2D) Resources.Load("LevelsMenu/level-5");
		level5Texture.active.background = (Texture2D) Resources.Load("LevelsMenu/level-5");
		level6Texture.normal.background = (Texture2D) Resources.Load("LevelsMenu/level-6");
		level6Texture.hover.background = (Texture2D) Resources.Load("LevelsMenu/level-6");
		level6Texture.active.background = (Texture2D) Resources.Load("LevelsMenu/level-6");
		// Marks level 1 unlocked on every menu start, so at least one level button always works;
		// Save writes the preference out at once.
		PlayerPrefs.SetInt("LockedLevel1", 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Escape, which Unity also reports for the Android back button, only opens the dialog; closing
	/// it is left to the No button.
	/// </summary>
	public virtual void  Update (){
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Isdialog = true;
		}
	}

	public virtual void  OnGUI (){
		// The background goes first in every GUI pass so that the controls drawn after it sit on
		// top.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgtex);
		if(Isdialog)
		{
			quitdialog();
		}
		else
		{
			if (levelshow)
			{
				MapMenu();
			}
			else
			{
				showgui();
			}
		}
	}

	public virtual void  showgui (){
		GUI.DrawTexture(titlePos, title);
		if (GUI.Button(playPos, string.Empty, playStyle))
		{
			levelshow = true;
		}
		if (GUI.Button(morePos, string.Empty, moreStyle))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
		}
		if (GUI.Button(Sharepos, string.Empty, ShareStyle))
		{
			SocialNetworks.ShareURL("Lion Sniper Hunter", "https://play.google.com/store/apps/details?id=com.example.lion.sniper.hunter");
		}
		// IsSound selects which of the two styles is drawn at the same rect. It stops or plays this
		// object's AudioSource, and the hunt reads it for the roar; nothing here saves the choice.
		if (IsSound && GUI.Button(soundpos, string.Empty, soundon))
		{
			IsSound = false;
			audio.Stop();
		}
		if (!IsSound && GUI.Button(soundpos, string.Empty, soundoff))
		{
			IsSound = true;
			audio.Play();
		}
	}

	public virtual void  quitdialog (){
		// The dialog frame sits at 130,75 on the design grid, with Yes and No side by side inside
		// it.
		GUI.DrawTexture(new Rect(GetWidth(130), GetHeight(75), GetWidth(550), GetHeight(350)), dialogframe);
		if (GUI.Button(new Rect(GetWidth(270), GetHeight(245), GetWidth(80), GetHeight(60)), string.Empty, yes))
		{
			Application.Quit();
		}
		if (GUI.Button(new Rect(GetWidth(460), GetHeight(245), GetWidth(80), GetHeight(60)), string.Empty, no))
		{
			// Clearing the flag returns to whichever screen levelshow selects.
			Isdialog = false;
		}
	}

	/// <summary>
	/// Converts a y value on the 480-high design grid to pixels: on a 720-pixel screen, 240 becomes
	/// 50 percent, which is 360; the cast drops any fraction.
	/// </summary>
	public virtual int  GetHeight (float value){
		float percent = value * 100 / 480;
		return (int)(Screen.height * percent / 100);
	}

	/// <summary>
	/// Same conversion across an 800-wide design grid: on a 1280-pixel screen, 400 becomes 640.
	/// </summary>
	public virtual int  GetWidth (float value){
		float percent = value * 100 / 800;
		return (int)(Screen.width * percent / 100);
	}

	public virtual void  MapMenu (){
		GUI.DrawTexture(levelFramePos, levelFrame);
		if (GUI.Button(backPos1, string.Empty, backStyle1))
		{
			// Clearing levelshow makes the next OnGUI pass draw the main buttons again.
			levelshow = false;
		}
		// Load shows the handheld activity indicator while the chosen scene loads.
		if (isLoadingLevel)
		{
			StartCoroutine(Load());
		}
		// Six level buttons in two rows of three; each level number is also the build index that
		// createLevelItem loads.
		createLevelItem(1, GetWidth(170), GetHeight(200), GetWidth(100), GetHeight(70), level1Texture);
		createLevelItem(2, GetWidth(330), GetHeight(200), GetWidth(100), GetHeight(70), level2Texture);
		createLevelItem(3, GetWidth(500), GetHeight(200), GetWidth(100), GetHeight(70), level3Texture);
		createLevelItem(4, GetWidth(170), GetHeight(300), GetWidth(100), GetHeight(70), level4Texture);
		createLevelItem(5, GetWidth(330), GetHeight(300), GetWidth(100), GetHeight(70), level5Texture);
		createLevelItem(6, GetWidth(500), GetHeight(300), GetWidth(100), GetHeight(70), level6Texture);
	}

	public virtual void  createLevelItem (int level, float x, float y, float w, float h, GUIStyle levelStyle){
		// A missing key reads as 0 through GetInt's default, so every level except the one Start
		// unlocks stays locked until some code stores a nonzero value.
		bool LockedSetting;
		if(PlayerPrefs.GetInt("LockedLevel" + level) == 0)
		{
			LockedSetting = true;
		}
		else
		{
			LockedSetting = false;
		}
		Rect r = new Rect(x, y, w, h);
		// The button is drawn even when locked so the level image stays visible, but a click then
		// does nothing.
		if (GUI.Button(r, string.Empty, levelStyle) && !LockedSetting)
		{
			isLoadingLevel = true;
			Application.LoadLevel(level);
		}
		if (LockedSetting)
		{
			// The lock icon is placed at design offset 65,40 from the level button, over its lower
			// right corner.
			buttonStyle.normal.background = (Texture2D) LevelLockedTexture;
			if (GUI.Button(new Rect(x + GetWidth(65), y + GetHeight(40), GetWidth(40), GetHeight(40)), string.Empty, buttonStyle))
			{
			}
		}
	}

	public virtual IEnumerator  Load (){
		// Sets the large indicator style before starting it, then yields a single zero-length
		// wait.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}

	public virtual void  Main (){
	}

}
