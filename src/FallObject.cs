using UnityEngine;

/// <summary>
/// A placed object of the lane; model is its visible child.
/// </summary>
public class FallObject : MonoBehaviour
{
	public GameObject model;
}
