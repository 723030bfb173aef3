/*
 * Destroys its GameObject destroyTime seconds after an OnSpawned message; without that message it
 * is never destroyed.
 */
using UnityEngine;
using System.Collections;

public class destroyThisTimed_nonPM : MonoBehaviour {

	public float destroyTime = 2f;
	
	void Start () {
	
	}

	void OnSpawned ()
	{
		StartCoroutine (WaitToDestory ());
	}

	IEnumerator WaitToDestory ()
	{
		yield return new WaitForSeconds (destroyTime);
		DestoryThis ();
	}
	
	void DestoryThis ()
	{
		Destroy (this.gameObject);
	}
	
	void OnDespawned ()
	{
	
	}
}
