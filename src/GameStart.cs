using UnityEngine;
using System.Collections;

public class GameStart : MonoBehaviour {
	
	//Declaring  our buttons

	public GameObject startButton;
	
	public GameObject gamecenterButton;
	

	//Declaring loading squence
	public GameObject resetButton;
	public UILabel loadingTxt;

	public GameObject loadingSprite;

	public GameObject mechButton;

	public AudioClip musicSound;
	


	// Use this for initialization
	void Start () {
		TestPiracy();
		// Saved data is loaded before the title sequence so GameManager is filled before any scene
		// change.
		GameManager.Instance.LoadData ();
		NGUITools.SetActive( startButton, true);
		NGUITools.SetActive( gamecenterButton, false);

		
		//Remove loading screen at creation
		NGUITools.SetActive(loadingSprite, false);

		NGUITools.SetActive(resetButton, true); 


		NGUITools.SetActive(mechButton, false); 

		loadingTxt.text = string.Empty; //Set the text to empty
        
		
		StartCoroutine(PlayTitles()); 
	

	}
	
	//Button press function for start
	void OnStartClicked()
	{  
		 Debug.Log("Start button Clicked!");
		GameManager.Instance.SaveData();

		 Application.LoadLevel("characterscene"); 
	}

	
	//Coroutine to allow loading screen on start
	IEnumerator PlayTitles()
    {
		//wait a sec so everything is loaded in 
		yield return new WaitForSeconds(1);

		audio.clip = musicSound;
		audio.Play(); 
		audio.loop = true; 

		yield return new WaitForSeconds(5);

		NGUITools.SetActive(mechButton, true); 

       yield return new WaitForSeconds(2);

        NGUITools.SetActive(loadingSprite, true);
		loadingTxt.text = "LOADING...";
		
		StartCoroutine(LoadLevelWithProgress());
	    print ("Loading...next level");
	}




	IEnumerator LoadLevelWithProgress()
	{
		AsyncOperation async = Application.LoadLevelAsync("characterscene");
		
		while (!async.isDone)
		{
			
			print ("%: " + async.progress);
			NGUITools.SetActive(loadingSprite, true);
			// Yielding the AsyncOperation resumes only when it finishes, so the loop body usually
			// runs once.
			yield return async;
		}
			
		Debug.Log ("Loading complete");
	}
		

	
	
		


	/// <summary>
	/// This writes default values for every saved key and then reloads GameManager so the in-memory
	/// state matches.
	/// </summary>
	public void ResetData()
	{


		// Reset everything that might be saved on the game
		PlayerPrefs.SetInt("nameSavedValue", 0);
		PlayerPrefs.SetFloat("curenergy", 30.0f);
		PlayerPrefs.SetFloat("curxp", 12.0f);
		PlayerPrefs.SetFloat("curMana", 12.0f);
		PlayerPrefs.SetFloat("curhp", 55.0f);
		PlayerPrefs.SetFloat("cash", 1800.0f);
		PlayerPrefs.SetInt("wins", 0);
		PlayerPrefs.SetInt("losses", 0);
		PlayerPrefs.SetInt("level", 1);
		PlayerPrefs.SetInt("diamonds", 12);
		PlayerPrefs.SetInt("tutorialStage", 12);
		PlayerPrefs.SetInt("missionStage", 0);
		PlayerPrefs.SetInt("currentweaponVal", 0);

		PlayerPrefs.SetString("mechname", string.Empty);

		PlayerPrefs.SetInt("tutorialCompleteValue", 0);
		
		
		
		for (int i=0;  i< 7; i++)
		{
			PlayerPrefs.SetString("myEquippedHolder" + i, "empty");
			PlayerPrefs.SetInt("myEquippedValue" + i, 0);
		}
		
		// Keys are formed by plain concatenation, so for example i=1 with r=11 and i=11 with r=1
		// both give "...111".
		for (int i=0;  i< 2; i++)
		{
			for (int r=0;  r< 17; r++)
			{
				PlayerPrefs.SetFloat("curMissionScore"+ i + r, 0.0f);					
				
			}
		}
		
		for (int i=0;  i< 7; i++)
		{
			for (int r=0;  r< 17; r++)
			{
				PlayerPrefs.SetInt("ItemBoughtArray"+ i + r, 0);
				PlayerPrefs.SetInt("ItemWasPlacedArray"+ i + r, 0);
				PlayerPrefs.SetInt("missionCompleteArray" + i + r, 0);
				PlayerPrefs.SetInt("isSlotEquipped" + i, 0);
				PlayerPrefs.SetString("myItemSlotHolder" + i + r, "empty");
				PlayerPrefs.SetInt("myItemSlotValue" + i + r, 0);  
				PlayerPrefs.SetInt("curmission" + r, 0); 
				PlayerPrefs.SetInt("boostItemAmount" + r, 0);
				
				PlayerPrefs.SetInt("weaponHolderVal" + r, 0);
				
			}
		}

		GameManager.Instance.LoadData ();
	}


	/// <summary>
	/// The check applies only to web player builds. It redirects when the page URL does not start
	/// with correctURL.
	/// </summary>
	void TestPiracy()
	{
		string correctURLdomain = "solreno.com";
		string correctURL = "http://www." + correctURLdomain + "/";

		// we will only check for the web player builds
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			// if we're not on the correct web page, it means the user is not playing the correct version
			// of the game. We can pop up a warning message about piracy, warning the user to download the game
			// from the correct site and then open the correct URL.

			
			// piracy check
			if (Application.absoluteURL.IndexOf(correctURL) != 0)
			{
				// redirect to correct site
				Application.OpenURL(correctURL + "?g");
				return;
			}
		}
	}
}
