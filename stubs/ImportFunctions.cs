// Stand-in for the driver package's native registry helper, a service that writes
// HKEY_LOCAL_MACHINE for the panel. Hive 0 is HKEY_LOCAL_MACHINE, kept here through
// Microsoft.Win32.Registry (under Mono, in /etc/mono/registry).
using System;
using Microsoft.Win32;

namespace TalraVex._8xx
{
	static class ImportFunctions
	{
		public static void rpc_write_reg_dw(int hive, string key, string name, int size, uint value)
		{
			using (RegistryKey rKey = Registry.LocalMachine.CreateSubKey(key))
				rKey.SetValue(name, unchecked((int)value), RegistryValueKind.DWord);
		}

		public static void rpc_write_reg_sz(int hive, string key, string name, int bufferChars, string text, ulong byteCount)
		{
			using (RegistryKey rKey = Registry.LocalMachine.CreateSubKey(key))
				rKey.SetValue(name, text.Substring(0, (int)(byteCount / sizeof(char))), RegistryValueKind.String);
		}

		/// <summary>
		/// Leaves value as the caller set it where the key or the value is missing.
		/// </summary>
		public static void rpc_read_reg_dw(int hive, string key, string name, int size, ref uint value, int defaultValue)
		{
			using (RegistryKey rKey = Registry.LocalMachine.OpenSubKey(key))
			{
				object stored = (rKey != null) ? rKey.GetValue(name) : null;
				if (stored != null)
					value = unchecked((uint)(int)stored);
			}
		}

		/// <summary>
		/// Fills the caller's buffer in place, as the native call fills the UTF-16 buffer it is
		/// handed: the stored text, or defaultText where the value is missing, then '\0', at most
		/// bufferChars chars in all.
		/// </summary>
		public static unsafe void rpc_read_reg_sz(int hive, string key, string name, ulong bufferChars, string buffer, ref ulong byteCount, string defaultText, ulong defaultChars)
		{
			string text;
			using (RegistryKey rKey = Registry.LocalMachine.OpenSubKey(key))
			{
				text = ((rKey != null) ? rKey.GetValue(name) : null) as string;
			}
			if (text == null)
				text = defaultText.Substring(0, (int)defaultChars);

			int count = (int)Math.Min((ulong)text.Length, Math.Min(bufferChars, (ulong)buffer.Length) - 1);
			fixed (char* chars = buffer)
			{
				for (int i = 0; i < count; i++)
					chars[i] = text[i];
				chars[count] = '\0';
			}
			byteCount = (ulong)(count + 1) * sizeof(char);
		}
	}
}
