/*
 * Checks that TPDevice's setters write the HKLM registry under Root, and that its FromReg loaders
 * read back the same values. Where nothing is stored, the loaders are expected to give
 * TPDeviceDefaults and zero actions. Each test saves with one instance and loads with a fresh one,
 * so every value has to pass through the registry rather than through memory.
 */
using Microsoft.Win32;
using TalraVex._8xx;
using Xunit;

namespace TalraVex.Tests
{
	public class TPDeviceTests
	{
		private const string Root = @"SOFTWARE\Veltafen\Apoint";

		public TPDeviceTests()
		{
			// Passing false means a missing tree is not an error; deleting it gives every test an
			// empty store to start from.
			Registry.LocalMachine.DeleteSubKeyTree(Root, false);
		}

		private static object Stored(string subKey, string name)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Root + subKey))
				return key.GetValue(name);
		}

		[Fact]
		public void DwordSettingsRoundTrip()
		{
			var saved = new TPDevice();
			saved.nPointingSpeed = 3;
			saved.bEnablePTPMode = true;

			var loaded = new TPDevice();
			loaded.GetPointingSpeedSettingFromReg();
			loaded.GetEnablePTPModeFromReg();

			// Speed 3 is stored scaled by MotionSpeed_Base, 3 * 10 = 30, and the loader divides it
			// back to 3.
			Assert.Equal(30, Stored(@"\Orientation", "GpSpeed"));
			Assert.Equal(3, loaded.nPointingSpeed);
			Assert.True(loaded.bEnablePTPMode);
		}

		[Fact]
		public void EmptyStoreLoadsDefaultsAndNoGestureActions()
		{
			var device = new TPDevice();
			device.GetShowTrayIconFromReg();
			device.GetEnableTouchpadFromReg();
			device.GetEnablePTPModeFromReg();
			device.GetPointingSpeedSettingFromReg();
			device.Get3FlicksActionFromReg();
			device.Get3PressActionFromReg();
			device.Get4FlickRightActionFromReg();

			Assert.True(device.bShowTrayIcon);
			Assert.True(device.bEnableTouchpad);
			Assert.False(device.bEnablePTPMode);
			// The default raw value 5 * 10 = 50 comes back unscaled as 5.
			Assert.Equal(5, device.nPointingSpeed);
			Assert.Equal(0, device.n3FlicksAction);
			Assert.Equal(0, device.n3PressAction);
			Assert.Equal(0, device.n4FlickRightAction);
		}

		[Fact]
		public void FlagsSharingOneValueKeepEachOthersBit()
		{
			var saved = new TPDevice();
			saved.bEnable1FScroll = true;
			saved.bEnable1FInertialScroll = true;
			saved.bEnable1FScroll = false;
			saved.bInvert1FScrollDirection = false;
			saved.bInvert2FScrollDirection = false;
			saved.bInvert1FScrollDirection = true;

			var loaded = new TPDevice();
			loaded.GetEnable1FScrollFromReg();
			loaded.GetEnable1FInertialScrollFromReg();
			loaded.GetInvert1FScrollDirectionFromReg();
			loaded.GetInvert2FScrollDirectionFromReg();

			// EnableWheel goes from 0x1 to 0x1 | 0x2 = 3, and clearing 0x1 then leaves 2, so each
			// setter changes only its own bit of the shared value.
			Assert.Equal(GPSettings.ENABLE_1FSCROLL_INERTIAL, Stored(@"\Button", "EnableWheel"));
			Assert.Equal(GPSettings.ENABLE_2FSCROLL_INVERT, Stored("", "InvertScrollFlag"));
			Assert.False(loaded.bEnable1FScroll);
			Assert.True(loaded.bEnable1FInertialScroll);
			Assert.True(loaded.bInvert1FScrollDirection);
			Assert.False(loaded.bInvert2FScrollDirection);
		}

		[Fact]
		public void GestureActionSetsItsEnableFlagAndBackgroundAppStoresItsPath()
		{
			const string path = @"C:\Program Files\Veltafen Tools\Gestures\background-launcher.exe";
			var saved = new TPDevice();
			saved.str3PressActionPath = path;
			saved.n3PressAction = 6;

			var loaded = new TPDevice();
			loaded.Get3PressActionFromReg();

			// A nonzero action also sets its enable value to 1, and action 6 is expected to store
			// the path and load it back.
			Assert.Equal(1, Stored(@"\Gesture", "Enable3Tap"));
			Assert.Equal(6, loaded.n3PressAction);
			Assert.Equal(path, loaded.str3PressActionPath);

			// Setting the same action again on the loading instance must leave the stored path as
			// it was.
			loaded.n3PressAction = 6;
			Assert.Equal(path, Stored(@"\Gesture", "3TapSettingEx"));

			// Action 0 resets Enable3Tap to 0, and the loader then reports action 0.
			saved.n3PressAction = 0;
			loaded.Get3PressActionFromReg();

			Assert.Equal(0, Stored(@"\Gesture", "Enable3Tap"));
			Assert.Equal(0, loaded.n3PressAction);
		}

		[Fact]
		public void TrayIconIsSavedAsText()
		{
			var saved = new TPDevice();
			var loaded = new TPDevice();

			saved.bShowTrayIcon = false;
			// Setting 1 before loading shows that the load overwrites the field with the stored
			// FALSE.
			loaded.SetShowTrayIcon(1);
			loaded.GetShowTrayIconFromReg();
			Assert.Equal("FALSE", Stored(@"\Other", "TrayIcon"));
			Assert.False(loaded.bShowTrayIcon);

			saved.bShowTrayIcon = true;
			loaded.GetShowTrayIconFromReg();
			Assert.Equal("TRUE", Stored(@"\Other", "TrayIcon"));
			Assert.True(loaded.bShowTrayIcon);
		}
	}
}
