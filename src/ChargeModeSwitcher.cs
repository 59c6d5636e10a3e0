/*
 * Shows a button labelled with TapDetector's current charge mode; each click steps to the next of
 * four modes and wraps from the last back to the first.
 */
using UnityEngine;

/** Make player change on the fly and see the affects instantly
 */
public class ChargeModeSwitcher : MonoBehaviour {
	
	/// <summary>
	/// Index 0 to 3 in the order of Start's switch, seeded from the live mode so the first click
	/// moves on from it; a mode outside the four leaves it at 0.
	/// </summary>
	int type;

	// Use this for initialization
	void Start () {
		switch(TapDetector.GetChargeMode())
		{
			case _ChargeMode.PrecisionDistanceMode:
				type = 0;
				break;
			case _ChargeMode.PrecisionTimeMode:
				type = 1;
				break;
			case _ChargeMode.CoarseDistanceMode:
				type = 2;
				break;
			case _ChargeMode.CoarseTimeMode:
				type = 3;
				break;
		}
	}
	
	void OnGUI () {
		if(GUI.Button (new Rect(Screen.width-150, 40, 130, 40),TapDetector.GetChargeMode().ToString()))
		{
			type++;
			if(type>3)
				type = 0;	
			
			if(type == 0)
				TapDetector.SetChargeMode(_ChargeMode.PrecisionDistanceMode);
			else if(type == 1)
				TapDetector.SetChargeMode(_ChargeMode.PrecisionTimeMode);
			else if(type == 2)
				TapDetector.SetChargeMode(_ChargeMode.CoarseDistanceMode);
			else if(type == 3)
				TapDetector.SetChargeMode(_ChargeMode.CoarseTimeMode);
		}
	}
}
