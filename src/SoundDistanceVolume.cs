/*
 * Maps a distance to a volume that falls linearly from 1 to 0 at 7.
 */
using UnityEngine;

public class SoundDistanceVolume : MonoBehaviour {


	public SoundDistanceVolume () {

	}

	public static float calc(float distance) {
		float v = 1f - distance/7f;
		v = Mathf.Max(0f, v);
		v = Mathf.Min(1, v);
		return v;
	}

}
