// Stand-in for the touchpad's filter driver, which these machines lack: it keeps what each call
// sends and answers the two queries that IOCtl makes from the fields below. No Windows call.
using System;
using System.Collections.Generic;
using System.Text;

namespace TalraVex._9xx
{
	class vhid
	{
		/// <summary>The input of the last call for each control code.</summary>
		public static Dictionary<uint, byte[]> SentInputs = new Dictionary<uint, byte[]>();

		public static string DriverVersion = "8.2206.1717.901";
		public static byte FirmwareVersion0 = 0;
		public static byte FirmwareVersion1 = 1;
		public static byte FirmwareVersion2 = 0;

		public static void CallVxHid(uint ioctlCode, byte[] inputBuffer, uint inputLength, byte[] outputBuffer, uint outputLength)
		{
			byte[] input = new byte[inputLength];
			if (inputLength > 0)
				Array.Copy(inputBuffer, input, inputLength);
			SentInputs[ioctlCode] = input;

			if (ioctlCode == 0xD826248C) // IOCTL_GET_DRIVER_VERSION
			{
				byte[] text = Encoding.ASCII.GetBytes(DriverVersion + "\0");
				Array.Copy(text, outputBuffer, Math.Min(text.Length, (int)outputLength));
			}
			else if (ioctlCode == 0xD8262AB0) // IOCTL_MOUSE_GET_DEVCAPS
			{
				outputBuffer[IOCtl.nDevStruc_FWVerIndex_0] = FirmwareVersion0;
				outputBuffer[IOCtl.nDevStruc_FWVerIndex_1] = FirmwareVersion1;
				outputBuffer[IOCtl.nDevStruc_FWVerIndex_2] = FirmwareVersion2;
			}
		}
	}
}
