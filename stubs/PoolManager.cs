// Replacement for the PoolManager plugin: named spawn pools that reuse despawned instances.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
}

public class SpawnPool
{
	List<Transform> prefabs = new List<Transform>();
	List<Transform> instances = new List<Transform>();

	// Reuses a despawned instance of the prefab or makes a new one, puts it there active and sends OnSpawned.
	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
	{
		Transform instance = null;
		for (int i = 0; i < instances.Count && instance == null; i++)
			if (prefabs[i] == prefab && instances[i] != null && !instances[i].gameObject.activeSelf) instance = instances[i];
		if (instance == null)
		{
			instance = (Transform)Object.Instantiate(prefab);
			prefabs.Add(prefab);
			instances.Add(instance);
			instance.gameObject.name = prefab.gameObject.name + instances.Count;
		}
		instance.position = position;
		instance.rotation = rotation;
		instance.gameObject.SetActive(true);
		Engine.Send(instance.gameObject, "OnSpawned", null);
		return instance;
	}

	// Deactivates the instance, keeps it for reuse and sends OnDespawned.
	public void Despawn(Transform instance)
	{
		instance.gameObject.SetActive(false);
		Engine.Send(instance.gameObject, "OnDespawned", null);
	}
}
