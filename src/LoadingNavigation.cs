/*
 * Loads saved data in Awake, then asynchronously loads the scene named in GameManager.loadScene
 * and shows the loading sprite while it loads.
 */
using UnityEngine;
using System.Collections;

public class LoadingNavigation : MonoBehaviour {
	private string loadScene;
	public GameObject loadingSprite;
	
	void Awake()
	{
		GameManager.Instance.LoadData();	
	}
	
	void Start () {
		loadScene = GameManager.Instance.loadScene;
		
		StartCoroutine(LoadLevelWithProgress());
	}
	
	IEnumerator LoadLevelWithProgress()
	{
 		AsyncOperation async = Application.LoadLevelAsync(loadScene);
  		while (!async.isDone)
		{
  			print("%: " + async.progress);
			NGUITools.SetActive(loadingSprite, true);
			// Yielding the AsyncOperation resumes the coroutine only after the load has finished.
			yield return async;
		}
	}
}
