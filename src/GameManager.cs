using UnityEngine;

/// <summary>
/// The game's state for the current scene: progress saved to PlayerPrefs and the round's counters.
/// Instance finds or makes the "GameManager" object of the current scene, so every scene starts
/// from what SaveData last wrote and the round counters start at zero.
/// </summary>
public class GameManager : MonoBehaviour
{
	public bool musicStoppped;
	public int currentlevel;
	public int currentstage;
	public string loadScene;
	public int shiftsclear;
	
	// SetLevel01 to SetLevel12 choose one of twelve levels, and each level has nine stages.
	public int[,] levelStarsArray = new int[12, 9];
	public int[,] levelPointsArray = new int[12, 9];
	
	public int Money;
	public float MoneyCounter;
	public int BottlesDropped;
	public int BottlesPacked;
	public int BottlesRemain;
	public int totalBottles;
	public int BottlesDestroyed;
	public int CratesPacked;
	
	static GameManager instance;
	
	public static GameManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject managerObject = GameObject.Find("GameManager");
				if (managerObject == null)
				{
					managerObject = new GameObject("GameManager");
				}
				instance = managerObject.GetComponent<GameManager>();
				if (instance == null)
				{
					instance = managerObject.AddComponent<GameManager>();
				}
			}
			return instance;
		}
	}
	
	// The saved key of one stage's value, such as "levelStars1_2".
	static string StageKey(string name, int level, int stage)
	{
		return name + level + "_" + stage;
	}
	
	public void SaveData()
	{
		PlayerPrefs.SetInt("musicStoppped", musicStoppped ? 1 : 0);
		PlayerPrefs.SetInt("currentlevel", currentlevel);
		PlayerPrefs.SetInt("currentstage", currentstage);
		PlayerPrefs.SetString("loadScene", loadScene);
		PlayerPrefs.SetInt("shiftsclear", shiftsclear);
		
		for (int level = 0; level < 12; level++)
		{
			for (int stage = 0; stage < 9; stage++)
			{
				PlayerPrefs.SetInt(StageKey("levelStars", level, stage), levelStarsArray[level, stage]);
				PlayerPrefs.SetInt(StageKey("levelPoints", level, stage), levelPointsArray[level, stage]);
			}
		}
	}
	
	public void LoadData()
	{
		musicStoppped = PlayerPrefs.GetInt("musicStoppped", 0) == 1;
		currentlevel = PlayerPrefs.GetInt("currentlevel", 0);
		currentstage = PlayerPrefs.GetInt("currentstage", 0);
		loadScene = PlayerPrefs.GetString("loadScene", "");
		shiftsclear = PlayerPrefs.GetInt("shiftsclear", 0);
		
		for (int level = 0; level < 12; level++)
		{
			for (int stage = 0; stage < 9; stage++)
			{
				levelStarsArray[level, stage] = PlayerPrefs.GetInt(StageKey("levelStars", level, stage), 0);
				levelPointsArray[level, stage] = PlayerPrefs.GetInt(StageKey("levelPoints", level, stage), 0);
			}
		}
	}
	
	/// <summary>
	/// Writes zero for every stage's stars and points and for the days count; the music flag stays.
	/// LoadData is called after it to read the cleared values.
	/// </summary>
	public void ResetGame()
	{
		for (int level = 0; level < 12; level++)
		{
			for (int stage = 0; stage < 9; stage++)
			{
				PlayerPrefs.SetInt(StageKey("levelStars", level, stage), 0);
				PlayerPrefs.SetInt(StageKey("levelPoints", level, stage), 0);
			}
		}
		PlayerPrefs.SetInt("shiftsclear", 0);
	}
}
