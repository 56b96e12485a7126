namespace TalraVex._8xx
{
	/// <summary>
	/// What TPDevice's loaders fall back to when a value is missing.
	/// </summary>
	public static class TPDeviceDefaults
	{
		public const bool bShowTrayIcon = true;
		public const bool bEnableTouchpad = true;
		public const bool bEnablePTPMode = false;
		// A raw registry value: the middle of the speed slider, scaled.
		public const int nPointingSpeed = 5 * GPSettings.MotionSpeed_Base;
	}
}
