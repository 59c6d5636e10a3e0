using UnityEngine;

/// <summary>
/// The lane of the run: its colour type, whether it is a bonus level, and whether it takes input
/// and the logo has gone.
/// </summary>
public class Lane : MonoBehaviour
{
	public static int startTileAmount = Settings.START_TILE_AMOUNT;

	/// <summary>
	/// 1-based colour type; screens pick bgColors[laneType - 1].
	/// </summary>
	public int laneType = 1;
	public bool isBonusLevel;

	public bool inputActive;
	public bool logoGone;

	void Awake()
	{
		GameObject.Find("Score").GetComponent<UIScore>().Init(isBonusLevel);
	}

	public int GetLaneType()
	{
		return laneType;
	}

	public bool IsBonusLevel()
	{
		return isBonusLevel;
	}

	public void ActivateInput()
	{
		inputActive = true;
	}

	public void LogoGone()
	{
		logoGone = true;
	}
}
