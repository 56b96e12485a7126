namespace TalraVex._8xx
{
	/// <summary>
	/// Scale and flag bits of the values that TPDevice keeps in the registry.
	/// </summary>
	public static class GPSettings
	{
		// The registry keeps the pointing speed scaled by this base.
		public const int MotionSpeed_Base = 10;

		// Bits of "EnableWheel".
		public const int ENABLE_1FSCROLL = 0x1;
		public const int ENABLE_1FSCROLL_INERTIAL = 0x2;

		// Bits of "InvertScrollFlag".
		public const int ENABLE_1FSCROLL_INVERT = 0x1;
		public const int ENABLE_2FSCROLL_INVERT = 0x2;

		// The bit stored in "Enable2Flick".
		public const int ENABLE_2FSCROLL_INERTIAL = 0x1;
	}
}
