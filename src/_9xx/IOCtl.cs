/*
 * Packs settings into byte buffers and passes them, with a fixed control code, to vhid.CallVxHid,
 * and reads firmware and driver version text back from output buffers given to the same call.
 * Multi-value inputs are consecutive 32-bit unsigned values from BitConverter in machine byte
 * order, so on little-endian Windows each takes four bytes, low byte first. Each method is one
 * independent call, and no state is kept between calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TalraVex._9xx
{
	class IOCtl
	{
		const uint METHOD_BUFFERED = 0;
		const uint METHOD_IN_DIRECT = 1;
		const uint METHOD_OUT_DIRECT = 2;
		const uint METHOD_NEITHER = 3;
		const uint FILE_ANY_ACCESS = 0;

		const uint IOCTL_BASE_NUM = 0x900;
		const uint FILE_DEVICE_MOUFILTER = 0x0000D826;		//MOUSE DEVICE id
		
		//codes
		const uint IOCTL_GET_DRIVER_VERSION = 0xD826248C;		//= CTL_CODE( MOUSE_DEV , IOCTL_GET_DRIVER_VERSION , METHOD_BUFFERED , FILE_ANY_ACCESS ) vhid	
		
		const uint IOCTL_MOUSE_SET_SP_HW_TAPPING= 0xD82625C0;	//= CTL_CODE( MOUSE_DEV , IOCTL_MOUSE_SET_SP_HW_TAPPING , METHOD_BUFFERED , FILE_ANY_ACCESS ) vhid
		const uint IOCTL_MOUSE_SET_SP_TAP_SETTINGS = 0xD82625C4;//= CTL_CODE( MOUSE_DEV , IOCTL_MOUSE_SET_SP_TAP_SETTINGS , METHOD_BUFFERED , FILE_ANY_ACCESS ) vhid
		const uint IOCTL_MOUSE_SET_SPEED = 0xD8262A5C;			//= CTL_CODE( MOUSE_DEV , IOCTL_MOUSE_SET_SPEED            , METHOD_BUFFERED , FILE_ANY_ACCESS ) vhid
		const uint IOCTL_MOUSE_SET_SP_BTNFUNC_EX = 0xD8262A64;	//= CTL_CODE( MOUSE_DEV , IOCTL_MOUSE_SET_SP_BTNFUNC_EX    , METHOD_BUFFERED , FILE_ANY_ACCESS ) vhid
		const uint IOCTL_MOUSE_GET_DEVCAPS = 0xD8262AB0;		//= CTL_CODE( MOUSE_DEV , IOCTL_MOUSE_GET_DEVCAPS          , METHOD_BUFFERED , FILE_ANY_ACCESS ) vhid

		/// <summary>
		/// Size of the capabilities output buffer, 0x5C = 92 bytes; the version indexes below are
		/// offsets into it.
		/// </summary>
		public const int nDevStructSize = 0x5C;
		public const int nDevStruc_FWVerIndex_0 = 28;
		public const int nDevStruc_FWVerIndex_1 = 29;
		public const int nDevStruc_FWVerIndex_2 = 30;

		const uint IOCTL_MOUSE_SPEED_DEVICE_GP = 0;
		const uint IOCTL_MOUSE_SPEED_DEVICE_SP = 1;

		/// <summary>
		/// Sends three values, 0, 1 and the speed; for speed 5 the 12-byte input is 00 00 00 00 01
		/// 00 00 00 05 00 00 00 on a little-endian machine.
		/// </summary>
		public static void ioctl_set_speed(uint value)
		{
			System.Collections.Generic.List<byte> inputBytes = new System.Collections.Generic.List<byte>();
			inputBytes.Clear();
			uint[] values = new uint[] { 0, 1, value };

			for (int i=0;i< values.Length;i++)
			{
				var value_bytes = BitConverter.GetBytes(values[i]);
				for (int index = 0; index < value_bytes.Length; index++)
				{
					inputBytes.Add(value_bytes[index]);
				}
			}

			Byte[] inputBuffer = inputBytes.ToArray();

			vhid.CallVxHid(IOCTL_MOUSE_SET_SPEED, inputBuffer, (UInt32)inputBuffer.Length, null, 0);
		}


		/// <summary>
		/// Input is 8 bytes, drag_enable first and tap_level second, so callers pass both current
		/// values even when only one changed.
		/// </summary>
		public static void ioctl_set_sp_tap_settings(uint drag_enable, uint tap_level)
		{
			System.Collections.Generic.List<byte> inputBytes = new System.Collections.Generic.List<byte>();
			inputBytes.Clear();
			uint[] values = new uint[] { drag_enable, tap_level };

			for (int i = 0; i < values.Length; i++)
			{
				var value_bytes = BitConverter.GetBytes(values[i]);
				for (int index = 0; index < value_bytes.Length; index++)
				{
					inputBytes.Add(value_bytes[index]);
				}
			}

			Byte[] inputBuffer = inputBytes.ToArray();

			vhid.CallVxHid(IOCTL_MOUSE_SET_SP_TAP_SETTINGS, inputBuffer, (UInt32)inputBuffer.Length, null, 0);
		}
		public static void ioctl_set_sp_tapping(uint enable)
		{
			Byte[] inputBuffer = BitConverter.GetBytes(enable);
			vhid.CallVxHid(IOCTL_MOUSE_SET_SP_HW_TAPPING, inputBuffer, (UInt32)inputBuffer.Length, null, 0);
		}
		/// <summary>
		/// Input is 12 bytes in left, middle, right order; all three codes go in every call.
		/// </summary>
		public static void ioctl_set_sp_button_function_ex(uint fun_left, uint fun_middle, uint fun_right)
		{
			System.Collections.Generic.List<byte> inputBytes = new System.Collections.Generic.List<byte>();
			inputBytes.Clear();
			uint[] values = new uint[] { fun_left, fun_middle, fun_right };

			for (int i = 0; i < values.Length; i++)
			{
				var value_bytes = BitConverter.GetBytes(values[i]);
				for (int index = 0; index < value_bytes.Length; index++)
				{
					inputBytes.Add(value_bytes[index]);
				}
			}

			Byte[] inputBuffer = inputBytes.ToArray();

			vhid.CallVxHid(IOCTL_MOUSE_SET_SP_BTNFUNC_EX, inputBuffer, (UInt32)inputBuffer.Length, null, 0);
		}


		// DRIVER_CAPS
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		private struct DRIVER_CAPS
		{
			public ushort major;    //00-01
			public ushort minor;    //02-03
			public ushort build;    //04-05
			public ushort revision; //06-07
		}

		public static void ioctl_get_device_cap(ref string fw_version)
		{
			// The ref target is reset before the call and then overwritten from bytes 29 and 30
			// whatever the call does; an untouched zeroed buffer gives "0.0".
			fw_version = "0.0";

			Byte[] outputBuffer = new Byte[nDevStructSize];

			Array.Clear(outputBuffer, 0, outputBuffer.Length);
			// The first byte carries the buffer size, 92, into the call.
			outputBuffer[0] = nDevStructSize;

			vhid.CallVxHid(IOCTL_MOUSE_GET_DEVCAPS, null, 0, outputBuffer, (UInt32)outputBuffer.Length);

			// Bytes 29 and 30 become major.minor text, so values 3 and 12 give "3.12"; byte 28 is
			// not read.
			fw_version = (outputBuffer[nDevStruc_FWVerIndex_1]).ToString();
			fw_version += ".";
			fw_version += (outputBuffer[nDevStruc_FWVerIndex_2]).ToString();
		}


		public static void ioctl_get_driver_version(ref string dr_version)
		{
			dr_version = "8.2206.1717.901";
			Byte[] outputBuffer = new Byte[600];

			// Zeroing means the text written by the call ends at a NUL unless all 600 bytes are
			// filled.
			Array.Clear(outputBuffer, 0, outputBuffer.Length);
			
			vhid.CallVxHid(IOCTL_GET_DRIVER_VERSION, null, 0, outputBuffer, (uint)outputBuffer.LongLength);

			// Code page 0 selects the platform's default encoding; the result is the text before
			// the first NUL, so an untouched buffer yields an empty string rather than the preset
			// default.
			var str = Encoding.GetEncoding(0).GetString(outputBuffer);
			dr_version = str.Substring(0, str.IndexOf('\0'));
		}
	}
}
