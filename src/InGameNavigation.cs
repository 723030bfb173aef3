/*
 * Handles navigation from inside a level. Awake reloads the saved data. OnStartClicked and
 * LoadLevel hand a scene name to the "loading" scene through GameManager.loadScene, after saving.
 * LoadNextLevel uses the number of bottles dropped to decide whether to move to the next stage or
 * replay the current one. It then picks the scene from the same level-by-stage table, with the
 * same clamping to the last row, as the menu.
 */
using UnityEngine;
using System.Collections;

public class InGameNavigation : MonoBehaviour
{
	/// <summary>
	/// Nine levels by nine stages. Rows 7 and 8 repeat row 6, so every level index from 6 upward
	/// opens "lvl07" scenes.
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

	void Awake()
	{
		GameManager.Instance.LoadData();
	}
	
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	void OnStartClicked()
	{
		GameManager.Instance.loadScene = "LevelSelectionMenu";
		
		GameManager.Instance.SaveData ();
		
		Application.LoadLevel ("loading");
	}
	
	
	void ResetLoading()
	{
		StartCoroutine(LoadLevelWithProgress());
	}

	
	
	/// <summary>
	/// Loads "loading" without setting loadScene, so the loading scene opens whatever loadScene was
	/// last saved. Yielding the AsyncOperation resumes the coroutine only once the load is done.
	/// </summary>
	IEnumerator LoadLevelWithProgress()
	{
		AsyncOperation async = Application.LoadLevelAsync("loading");
		
		while (!async.isDone)
		{
			print ("%: " + async.progress);
			yield return async;
		}
	}
	

		
	
	
	
	private void LoadLevel(int level, int stage)
	{
		GameManager.Instance.loadScene = sceneNames[Mathf.Min(level, sceneNames.GetLength(0) - 1), stage];   
		
		GameManager.Instance.SaveData ();
		
		Application.LoadLevel ("loading");
	}
	
	
	private void LoadNextLevel()
	{
		// The division by 20.0 is done in floating point, so there is no integer truncation. For
		// example, 2 bottles gives 0.1 and the stage advances, while 3 gives 0.15 and the same
		// stage is loaded again.
		double currentprogress = (GameManager.Instance.BottlesDropped / 20.0);
		
		if(currentprogress <= 0.1)
		{
			GameManager.Instance.currentstage = GameManager.Instance.currentstage + 1;
			
			// After stage 8 the game moves to the next level at stage 0; after the last of the twelve
			// levels it starts that level again.
			if( GameManager.Instance.currentstage > 8)
			{
				// Worked example: level 11, stage 8 becomes stage 9. That is past 8, so the level
				// becomes Mathf.Min(12, 11) = 11 and the stage becomes 0.
				GameManager.Instance.currentlevel = Mathf.Min(GameManager.Instance.currentlevel + 1, 11);
				GameManager.Instance.currentstage = 0;
			}
		}
		
		LoadLevel(GameManager.Instance.currentlevel, GameManager.Instance.currentstage);
	}
}
