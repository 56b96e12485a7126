/*
 * Drives the IOCtl senders and TypeConvert's struct conversions. vhid keeps the last input sent
 * for each control code in SentInputs, so each test checks the exact bytes a call produced.
 */
using System.Runtime.InteropServices;
using TalraVex._9xx;
using TalraVex.Converters;
using Xunit;

namespace TalraVex.Tests
{
	public class IOCtlTests
	{
		[Fact]
		public void SetSpeedSendsZeroOneAndTheSpeed()
		{
			IOCtl.ioctl_set_speed(5);

			// Each argument goes out as a four-byte little-endian uint: 0, then 1, then the speed
			// 5.
			Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0, 5, 0, 0, 0 }, vhid.SentInputs[0xD8262A5C]);
		}

		[Fact]
		public void ButtonAndTapSettingsAreSentAsLittleEndianUints()
		{
			IOCtl.ioctl_set_sp_button_function_ex(0x104, 3, 22);
			IOCtl.ioctl_set_sp_tap_settings(1, 3);
			IOCtl.ioctl_set_sp_tapping(1);

			// 0x104 is 260, so its bytes are 4, 1, 0, 0 in little-endian order.
			Assert.Equal(new byte[] { 4, 1, 0, 0, 3, 0, 0, 0, 22, 0, 0, 0 }, vhid.SentInputs[0xD8262A64]);
			Assert.Equal(new byte[] { 1, 0, 0, 0, 3, 0, 0, 0 }, vhid.SentInputs[0xD82625C4]);
			Assert.Equal(new byte[] { 1, 0, 0, 0 }, vhid.SentInputs[0xD82625C0]);
		}

		[Fact]
		public void VersionsAreReadFromTheDriver()
		{
			vhid.FirmwareVersion0 = 9;
			vhid.FirmwareVersion1 = 3;
			vhid.FirmwareVersion2 = 17;
			vhid.DriverVersion = "10.2301.5.77";

			// Only firmware bytes 1 and 2 appear in the text: byte 0 is set to 9, yet the expected
			// text is 3.17.
			Assert.Equal("3.17", SPSettings.FirmwareVersion);
			Assert.Equal("10.2301.5.77", SPSettings.DriverVersion);
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		private struct PackedCaps
		{
			public byte size;
			public uint flags;
			public ushort build;
		}

		[Fact]
		public void StructRoundTripsThroughBytes()
		{
			var caps = new PackedCaps { size = 7, flags = 0x01020304, build = 0x0506 };

			byte[] bytes = TypeConvert.StructToBytes(caps);

			// Pack = 1 leaves no padding, so the struct is 1 + 4 + 2 = 7 bytes, with flags as 4,
			// 3, 2, 1 and build as 6, 5. A 3-byte array is too short and must throw.
			Assert.Equal(new byte[] { 7, 4, 3, 2, 1, 6, 5 }, bytes);
			Assert.Equal(caps, TypeConvert.ConverBytesToStruct<PackedCaps>(bytes));
			Assert.Throws<System.ArgumentException>(() => TypeConvert.ConverBytesToStruct<PackedCaps>(new byte[] { 7, 4, 3 }));
		}
	}
}
