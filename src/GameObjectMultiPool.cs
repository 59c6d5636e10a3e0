using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pool per prefab; ids are 1-based.
/// </summary>
public class GameObjectMultiPool : MonoBehaviour
{
	public GameObject[] pooledObjects;
	public int pooledAmount;

	List<GameObject>[] pools;

	/// <summary>
	/// pooledObjects and pooledAmount must be set before Awake. Each prefab gets pooledAmount
	/// inactive copies.
	/// </summary>
	void Awake()
	{
		pools = new List<GameObject>[pooledObjects.Length];
		for (int id = 1; id <= pooledObjects.Length; id++)
		{
			pools[id - 1] = new List<GameObject>();
			for (int i = 0; i < pooledAmount; i++)
				AddPooledObject(id);
		}
	}

	/// <summary>
	/// An inactive copy of a random prefab.
	/// </summary>
	public GameObject GetPooledObject()
	{
		// The int Random.Range excludes its max, so + 1 allows the last prefab's id.
		return GetPooledObject(Random.Range(1, pooledObjects.Length + 1));
	}

	public GameObject GetPooledObject(int id)
	{
		foreach (GameObject obj in pools[id - 1])
		{
			if (!obj.activeSelf)
				return obj;
		}
		// The pool grows when every copy is active. The copy returned is inactive, and the caller
		// activates it.
		return AddPooledObject(id);
	}

	GameObject AddPooledObject(int id)
	{
		GameObject obj = Instantiate(pooledObjects[id - 1]);
		obj.SetActive(false);
		obj.transform.SetParent(transform, false);
		pools[id - 1].Add(obj);
		return obj;
	}
}
