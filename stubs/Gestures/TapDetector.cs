// Stand-in for the gesture package's tap detector (TapDetector) and its charge modes (_ChargeMode):
// the charge mode in force, read and set by ChargeModeSwitcher.
public enum _ChargeMode { PrecisionDistanceMode, PrecisionTimeMode, CoarseDistanceMode, CoarseTimeMode }

public static class TapDetector
{
	static _ChargeMode chargeMode;

	public static _ChargeMode GetChargeMode()
	{
		return chargeMode;
	}

	public static void SetChargeMode(_ChargeMode mode)
	{
		chargeMode = mode;
	}
}
