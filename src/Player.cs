using UnityEngine;

/// <summary>
/// The runner. Remembers where its character was while the game runs, so it can be put back after
/// a pause.
/// </summary>
public class Player : MonoBehaviour
{
	public static bool videoRecording = false;

	public bool isInvincible;
	float invincibleUntil;

	Vector3 positionBeforePause;
	Vector3 anglesBeforePause;

	void Update()
	{
		if (isInvincible && Time.time >= invincibleUntil)
			isInvincible = false;

		if (!UIPause.IS_PAUSE)
		{
			positionBeforePause = transform.localPosition;
			anglesBeforePause = transform.localEulerAngles;
		}
	}

	/// <summary>
	/// Back into the run after a continue, invincible for the restart.
	/// </summary>
	public void Retry()
	{
		Debug.Log("Player: retry");
		isInvincible = true;
		invincibleUntil = Time.time + Settings.RETRY_INVINCIBLE_TIME;
	}

	public void ResetCharacterAfterPause()
	{
		transform.localPosition = positionBeforePause;
		transform.localEulerAngles = anglesBeforePause;
	}
}
