/*
 * Drives the main menu's stage, level and settings panels and starts play through a separate
 * loading scene. Shared state lives in GameManager.Instance: Awake loads saved data, Start sets
 * the music button and AudioSource from the musicStoppped flag, and the handlers write
 * currentlevel or currentstage. A SetLevelNN handler stores the chosen level and slides in the
 * stage panel through MoveLevels. A LoadLevelNN handler then stores the stage and calls LoadLevel,
 * which saves the target scene name before opening "loading". Each Move method plays its panel
 * clips forward from 0, and the matching Back method plays the same clips backward from their end.
 */
using UnityEngine;

public class GameNavigation : MonoBehaviour
{
	public Animation menuStagesPanel;
	public Animation menuLevelsPanel;
	public Animation menuSettingsPanel; 

	public UISprite musicSprite;
	public GameObject settingsButton;
	public GameObject musicSpriteButton;
	public GameObject twitterButton;
	public GameObject faceboookButton;

	
	/// <summary>
	/// Taken from this same GameObject in Start. ResetSaved and MoveLevels call it without a null
	/// check, so an NGUIStagesDisplay must be attached here.
	/// </summary>
	private NGUIStagesDisplay starscontrolscript;
	/// <summary>
	/// Set only when an object named "Label(totalComplete)" exists. Otherwise it stays null, and
	/// the CountStars calls in ResetSaved and MoveLevels would throw.
	/// </summary>
	private NGUICompletedLevels starscountingscript;

	
	/// <summary>
	/// Rows are indexed by currentlevel and columns by currentstage, so the table is 9 by 9. The
	/// last three rows repeat the lvl07 scene names, so levels 6, 7 and 8 all open the same scenes,
	/// and LoadLevel opens the last row's scenes for the levels past it.
	/// </summary>
	private string[,] sceneNames = new string[,]
	{
		{"Soda lvl01-01",
		"Soda lvl01-02",
		"Soda lvl01-03",
		"Soda lvl01-04",
		"Soda lvl01-05",
		"Soda lvl01-06",
		"Soda lvl01-07",
		"Soda lvl01-08",
		"Soda lvl01-09"},
		
		{"Soda lvl02-01",
		"Soda lvl02-02",
		"Soda lvl02-03",
		"Soda lvl02-04",
		"Soda lvl02-05",
		"Soda lvl02-06",
		"Soda lvl02-07",
		"Soda lvl02-08",
		"Soda lvl02-09"},
			
		{"Soda lvl03-01",
		"Soda lvl03-02",
		"Soda lvl03-03",
		"Soda lvl03-04",
		"Soda lvl03-05",
		"Soda lvl03-06",
		"Soda lvl03-07",
		"Soda lvl03-08",
		"Soda lvl03-09"},
		
		{"Soda lvl04-01",
		"Soda lvl04-02",
		"Soda lvl04-03",
		"Soda lvl04-04",
		"Soda lvl04-05",
		"Soda lvl04-06",
		"Soda lvl04-07",
		"Soda lvl04-08",
		"Soda lvl04-09"},
		
		{"Soda lvl05-01",
		"Soda lvl05-02",
		"Soda lvl05-03",
		"Soda lvl05-04",
		"Soda lvl05-05",
		"Soda lvl05-06",
		"Soda lvl05-07",
		"Soda lvl05-08",
		"Soda lvl05-09"},
		
		{"Soda lvl06-01",
		"Soda lvl06-02",
		"Soda lvl06-03",
		"Soda lvl06-04",
		"Soda lvl06-05",
		"Soda lvl06-06",
		"Soda lvl06-07",
		"Soda lvl06-08",
		"Soda lvl06-09"},
		
		{"Soda lvl07-01",
		"Soda lvl07-02",
		"Soda lvl07-03",
		"Soda lvl07-04",
		"Soda lvl07-05",
		"Soda lvl07-06",
		"Soda lvl07-07",
		"Soda lvl07-08",
		"Soda lvl07-09"},
		
		{"Soda lvl07-01",
		"Soda lvl07-02",
		"Soda lvl07-03",
		"Soda lvl07-04",
		"Soda lvl07-05",
		"Soda lvl07-06",
		"Soda lvl07-07",
		"Soda lvl07-08",
		"Soda lvl07-09"},
		
		{"Soda lvl07-01",
		"Soda lvl07-02",
		"Soda lvl07-03",
		"Soda lvl07-04",
		"Soda lvl07-05",
		"Soda lvl07-06",
		"Soda lvl07-07",
		"Soda lvl07-08",
		"Soda lvl07-09"}
	};
	

	
	/// <summary>
	/// Awake runs before Start, so the saved musicStoppped flag is already loaded when Start reads
	/// it.
	/// </summary>
	void Awake()
	{
		GameManager.Instance.LoadData (); 
	}

	
	void Start ()
	{
		if(settingsButton != null)
		{
		   NGUITools.SetActive( settingsButton, true);
		}

		// The sprite and the AudioSource on this GameObject follow the stored flag. An unmuted
		// game plays at half volume.
		if(musicSprite != null)
		{
			if ( GameManager.Instance.musicStoppped == false)
			{
				musicSprite.spriteName = "button_sound";
				// MarkAsChanged makes NGUI redraw the widget with the new sprite name.
				musicSprite.MarkAsChanged();
				
				audio.volume = 0.5f;
				audio.Play();
			}
			else
			{
				musicSprite.spriteName = "button_soundoff";
				musicSprite.MarkAsChanged();
				
				audio.Stop();
			}
		}

		starscontrolscript = gameObject.GetComponent <NGUIStagesDisplay>();    
		
		if(GameObject.Find("Label(totalComplete)") != null)
		{
			GameObject countstars=GameObject.Find("Label(totalComplete)");
			starscountingscript = countstars.GetComponent <NGUICompletedLevels>(); 
		}
		
	}

	
	
	
	/// <summary>
	/// The saved game is reset and then reloaded, so the in-memory values match the cleared save.
	/// Only after that do the star display and the count refresh, so they read the reset values.
	/// </summary>
	private void ResetSaved()
	{
		GameManager.Instance.ResetGame ();
		GameManager.Instance.LoadData (); 
		
		starscontrolscript.ResetStars(); 
	
		starscountingscript.CountStars(); 
		
	}
	
	
	
	
	private void OnStartClicked()
	{
	
		// Opens the level selection scene directly, not through the "loading" scene as
		// LvlFromStart does.
		Application.LoadLevel("LevelSelectionMenu"); 
	}
	
	private void OpenWebpage()
	{
		Application.OpenURL("http://www.solreno.com");
	}
	
	/// <summary>
	/// Opens a prefilled mailto link in the device's default mail client.
	/// </summary>
	private void SendEmail() 
	{
		
		Application.OpenURL("mailto:support%40solreno.com?subject=I'm%20playing%20Soda%20Star%20v1.0%20on%20Android&cc=contact%40solreno.com&body=Hi%20SolreNo%2C%0A");

	}
	
	/// <summary>
	/// Plays the MoveLevels clips backward to return both panels, then shows the four buttons that
	/// MoveLevels hid. If any of the three checked references is null, nothing happens.
	/// </summary>
	private void BackLevels()
	{
		
		if(menuStagesPanel != null &&  menuLevelsPanel != null && settingsButton != null)															
		{
			
			
			// The clip starts at its end and runs at speed -1. For example, a 0.5 s clip is set to
			// time 0.5 and plays back to 0, so the panel ends where it stood before MoveLevels.
			menuStagesPanel["StagesInAnimation"].time = menuStagesPanel["StagesInAnimation"].length;
			menuStagesPanel["StagesInAnimation"].speed = -1; 
			
			menuStagesPanel.Play("StagesInAnimation"); 
			
			
			menuLevelsPanel["LevelsOutAnimation"].time = menuLevelsPanel["LevelsOutAnimation"].length;
			menuLevelsPanel["LevelsOutAnimation"].speed = -1; 
			
			menuLevelsPanel.Play("LevelsOutAnimation"); 
			
			NGUITools.SetActive( settingsButton, true);
			NGUITools.SetActive( musicSpriteButton, true);
			
			NGUITools.SetActive( twitterButton, true);
			NGUITools.SetActive( faceboookButton, true);
		}
	}
	
	
	/// <summary>
	/// Mirrors BackLevels for the settings panel, reversing the clips that MoveSettings played
	/// forward.
	/// </summary>
	private void BackSettings()
	{
		
		if(menuSettingsPanel != null &&  menuLevelsPanel != null && settingsButton != null)															
		{
			
			menuSettingsPanel["SettingsInAnimation"].time = menuSettingsPanel["SettingsInAnimation"].length;
			menuSettingsPanel["SettingsInAnimation"].speed = -1; 
			
			menuSettingsPanel.Play("SettingsInAnimation"); 
			
			
			menuLevelsPanel["LevelsOutAnimation"].time = menuLevelsPanel["LevelsOutAnimation"].length;
			menuLevelsPanel["LevelsOutAnimation"].speed = -1; 
			
			menuLevelsPanel.Play("LevelsOutAnimation"); 
			
			NGUITools.SetActive( settingsButton, true);
			NGUITools.SetActive( musicSpriteButton, true);
			
			NGUITools.SetActive( twitterButton, true);
			NGUITools.SetActive( faceboookButton, true);
			
			
		}
	}
	
	
	
	
	/// <summary>
	/// Plays both clips forward from their start. The stars are refreshed here because SetLevelNN
	/// has just changed currentlevel, and the display should show that level. If the guard fails,
	/// currentlevel is still changed but the panels stay put.
	/// </summary>
	private void MoveLevels()
	{
		
		if(menuStagesPanel != null &&  menuLevelsPanel != null && settingsButton != null)										
		{
			menuStagesPanel["StagesInAnimation"].time = 0;
			menuStagesPanel["StagesInAnimation"].speed = 1; 
			
			menuStagesPanel.Play("StagesInAnimation"); 
			
			starscontrolscript.ResetStars(); 
			
			starscountingscript.CountStars(); 
			
			
			menuLevelsPanel["LevelsOutAnimation"].time = 0;
			menuLevelsPanel["LevelsOutAnimation"].speed = 1; 
			
			menuLevelsPanel.Play("LevelsOutAnimation"); 
			
			NGUITools.SetActive( settingsButton, false);
			NGUITools.SetActive( musicSpriteButton, false);
			
			NGUITools.SetActive( twitterButton, false);
			NGUITools.SetActive( faceboookButton, false);
		}
	}
	
	
	/// <summary>
	/// Same as MoveLevels but for the settings panel. It does not refresh the stars.
	/// </summary>
	private void MoveSettings()
	{
		
		if(menuSettingsPanel != null &&  menuLevelsPanel != null && settingsButton != null)
		{
			
			menuSettingsPanel["SettingsInAnimation"].time = 0;
			menuSettingsPanel["SettingsInAnimation"].speed = 1; 
			
			menuSettingsPanel.Play("SettingsInAnimation"); 
			
			
			menuLevelsPanel["LevelsOutAnimation"].time = 0;
			menuLevelsPanel["LevelsOutAnimation"].speed = 1; 
			
			menuLevelsPanel.Play("LevelsOutAnimation"); 
			
			NGUITools.SetActive( settingsButton, false);
			NGUITools.SetActive( musicSpriteButton, false);
			
			NGUITools.SetActive( twitterButton, false);
			NGUITools.SetActive( faceboookButton, false);
		
		}
	}
	
	
	
	private void SetSettings()
	{
		// currentlevel is reset to 0 whenever settings open, so a later stage load without a
		// SetLevelNN call uses level 0.
		GameManager.Instance.currentlevel = 0;  
		MoveSettings();
	}
	
	
	
	/// <summary>
	/// The handlers SetLevel01 to SetLevel12 store zero-based indexes 0 to 11. Indexes 9 to 11 are
	/// past the table's last row, and LoadLevel clamps them. For example, SetLevel12 stores 11, and
	/// Mathf.Min(11, 8) gives row 8.
	/// </summary>
	private void SetLevel01()
	{
		GameManager.Instance.currentlevel = 0;  
		MoveLevels();
	}
	
	
	private void SetLevel02()
	{
		GameManager.Instance.currentlevel = 1;  
		MoveLevels();
	}
	
	
	private void SetLevel03()
	{
		GameManager.Instance.currentlevel = 2;  
		MoveLevels();
	}
	
	
	private void SetLevel04()
	{
		GameManager.Instance.currentlevel = 3;  
		MoveLevels();
	}
	
	
	private void SetLevel05()
	{
		GameManager.Instance.currentlevel = 4;  
		MoveLevels();
	}
	
	
	private void SetLevel06()
	{
		GameManager.Instance.currentlevel = 5;  
		MoveLevels();
	}
	
	
	private void SetLevel07()
	{
		GameManager.Instance.currentlevel = 6;  
		MoveLevels();
	}
	
	
	private void SetLevel08()
	{
		GameManager.Instance.currentlevel = 7;  
		MoveLevels();
	}
	
	
	private void SetLevel09()
	{
		GameManager.Instance.currentlevel = 8;  
		MoveLevels();
	}
	
	
	private void SetLevel10()
	{
		GameManager.Instance.currentlevel = 9;  
		MoveLevels();
	}
	
	
	private void SetLevel11()
	{
		GameManager.Instance.currentlevel = 10;  
		MoveLevels();
	}
	
	
	private void SetLevel12()
	{
		GameManager.Instance.currentlevel = 11;  
		MoveLevels();
	}
	
	
	
	/// <summary>
	/// Goes back to level selection through the "loading" scene. Saving first writes loadScene so
	/// the loading scene can open "LevelSelectionMenu".
	/// </summary>
	private void LvlFromStart()
	{
		GameManager.Instance.loadScene = "LevelSelectionMenu";
		
		GameManager.Instance.SaveData ();
		
		Application.LoadLevel ("loading");
	}
	
	
	
	/// <summary>
	/// stage must be in 0..8, or the array index throws. The target scene is
	/// stored in loadScene and saved before the "loading" scene is opened, which is what lets that
	/// scene find it.
	/// </summary>
	private void LoadLevel(int level, int stage)
	{
		// Worked example: level 3, stage 4 gives row 3, column 4, which is "Soda lvl04-05". Level
		// 10, stage 0 is clamped to row 8, which is "Soda lvl07-01".
		GameManager.Instance.loadScene = sceneNames[Mathf.Min(level, sceneNames.GetLength(0) - 1), stage];   
		
		GameManager.Instance.SaveData ();
		
		Application.LoadLevel ("loading");
	}
	
	
	/// <summary>
	/// The handlers LoadLevel01 to LoadLevel09 store stages 0 to 8, all within the table's columns.
	/// They pair each stage with the currentlevel set earlier. Because currentstage is written to
	/// GameManager before LoadLevel saves, the chosen stage is saved too.
	/// </summary>
	private void LoadLevel01()
	{
		GameManager.Instance.currentstage = 0;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel02()
	{
		GameManager.Instance.currentstage = 1;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel03()
	{
		GameManager.Instance.currentstage = 2;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel04()
	{
		GameManager.Instance.currentstage = 3;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel05()
	{
		GameManager.Instance.currentstage = 4;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel06()
	{
		GameManager.Instance.currentstage = 5;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel07()
	{
		GameManager.Instance.currentstage = 6;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel08()
	{
		GameManager.Instance.currentstage = 7;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	private void LoadLevel09()
	{
		GameManager.Instance.currentstage = 8;
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
	
	
	/// <summary>
	/// Toggles between muted and playing, and updates the sprite, the AudioSource and the
	/// GameManager flag. This method does not call SaveData, so the new flag is kept across
	/// sessions only once some later SaveData runs.
	/// </summary>
	private void MusicStopSettings()
	{
		if(GameManager.Instance.musicStoppped == false)
		{
			musicSprite.spriteName = "button_soundoff";
			musicSprite.MarkAsChanged();
			
			audio.Stop();
			
			GameManager.Instance.musicStoppped = true; 
		}
		else
		{
			musicSprite.spriteName = "button_sound";
			musicSprite.MarkAsChanged();
			
			audio.volume = 0.5f;
			audio.Play();
			audio.loop = true;
			
			GameManager.Instance.musicStoppped = false; 
		}
		
		
	}
	
	

	
}
