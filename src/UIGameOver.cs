using UnityEngine;

/// <summary>
/// Game-over screen; keeps the idols unlocked in the run that just ended.
/// </summary>
public class UIGameOver : MonoBehaviour
{
	public bool[] justUnlockedIdols;

	public void Show(bool afterContinue, bool idol1, bool idol2, bool idol3, bool idol4, bool idol5)
	{
		justUnlockedIdols = new bool[] { idol1, idol2, idol3, idol4, idol5 };
		gameObject.SetActive(true);
	}
}
