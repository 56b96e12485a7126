namespace TalraVex._8xx
{
	/// <summary>
	/// Debug output of the panel's read errors.
	/// </summary>
	public static class DbgOut
	{
		public static void WriteLineIf(bool condition, string message)
		{
			System.Diagnostics.Debug.WriteLineIf(condition, message);
		}
	}
}
