using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive copies of one prefab under this object and hands them out for reuse.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
	public GameObject pooledObject;
	public int pooledAmount;

	List<GameObject> pooledObjects = new List<GameObject>();

	void Awake()
	{
		for (int i = 0; i < pooledAmount; i++)
			AddPooledObject();
	}

	/// <summary>
	/// An inactive copy; when every copy is in use, one more is made.
	/// </summary>
	public GameObject GetPooledObject()
	{
		foreach (GameObject obj in pooledObjects)
		{
			if (!obj.activeSelf)
				return obj;
		}
		return AddPooledObject();
	}

	GameObject AddPooledObject()
	{
		GameObject obj = Instantiate(pooledObject);
		obj.SetActive(false);
		obj.transform.SetParent(transform, false);
		pooledObjects.Add(obj);
		return obj;
	}
}
