/*
 * Returns this object to the "ExplosionPool" pool destroyTime seconds after an OnSpawned message
 * starts the countdown coroutine.
 */
using UnityEngine;
using System.Collections;

public class destroyThisTimed_PM : MonoBehaviour {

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
		PoolManager.Pools ["ExplosionPool"].Despawn (this.gameObject.transform);
	}
	
	void OnDespawned ()
	{
	
	}
}
