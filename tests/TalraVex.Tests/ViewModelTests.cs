/*
 * Checks how MainViewModel changes reach a PropertyChangedHandler and what bytes a button change
 * sends through IOCtl. Also checks how SPSettings holds, loads, creates and resets its values in
 * the current user's registry.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using TalraVex._9xx;
using Xunit;

// The tests share the registry and the static stores, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalraVex.Tests
{
	public class ViewModelTests
	{
		public ViewModelTests()
		{
			// Each test starts with no settings key, which the Refresh test on a missing key
			// depends on.
			Registry.CurrentUser.DeleteSubKeyTree(SPSettings.REGKEY_APOINT_ROOT, false);
		}

		[Fact]
		public void HandlerRunsOnceForItsOwnPropertyChange()
		{
			var viewModel = new MainViewModel();
			var handler = new PropertyChangedHandler(viewModel);
			var calls = new List<object>();
			handler.RegisterHandler(() => viewModel.PointerSpeedValue, calls.Add);

			// The second 7 equals the held value, so SetValue raises nothing, and the other two
			// properties have no handler. That leaves one call, with the view model as its
			// argument.
			viewModel.PointerSpeedValue = 7;
			viewModel.PointerSpeedValue = 7;
			viewModel.TouchTapSpeedValue = 3;
			viewModel.IsEnableDrag = true;

			Assert.Equal(new object[] { viewModel }, calls);
		}

		[Fact]
		public void NewLeftButtonActionIsSentWithTheOtherTwo()
		{
			var viewModel = new MainViewModel();
			var handler = new PropertyChangedHandler(viewModel);
			// As MainWindow.LeftBtnActionChanged sends it.
			handler.RegisterHandler(() => viewModel.LeftBtnAction, source =>
				IOCtl.ioctl_set_sp_button_function_ex((uint)viewModel.LeftBtnAction.Value,
					(uint)viewModel.MiddleBtnAction.Value, (uint)viewModel.RightBtnAction.Value));

			// The new left item's Value, 13, is sent along with 3 and 2 from the middle and right
			// items that the constructor picked, each as a little-endian uint.
			viewModel.LeftBtnAction = viewModel.ButtonActionItems[(int)BtnActionType.Send_double_left_click];

			Assert.Equal("Send double left click", viewModel.LeftBtnAction.Text);
			Assert.Equal(new byte[] { 13, 0, 0, 0, 3, 0, 0, 0, 2, 0, 0, 0 }, vhid.SentInputs[0xD8262A64]);
		}

		[Fact]
		public void RefreshOnMissingKeyCreatesItWithTheValuesHeldAndSettersSave()
		{
			SPSettings.set_default();
			SPSettings.PointerSpeedValue = 8; // no key yet: held, not saved

			// Refresh finds no key and returns 0 here, creating the key with the held 8 and the
			// default tap speed 2; from then on the setters write straight to the key.
			Assert.Equal(0, SPSettings.Refresh());
			SPSettings.LeftBtnActionValue = 4;
			SPSettings.IsEnableTap = true;

			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SPSettings.REGKEY_APOINT_ROOT))
			{
				Assert.Equal(8, key.GetValue("PointerSpeedValue"));
				Assert.Equal(2, key.GetValue("TouchTapSpeedValue"));
				Assert.Equal(4, key.GetValue("LeftBtnAction"));
				Assert.Equal(1, key.GetValue("IsEnableTap"));
			}
		}

		[Fact]
		public void RefreshLoadsStoredValuesAndSetDefaultWritesThemBack()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SPSettings.REGKEY_APOINT_ROOT))
			{
				key.SetValue("TouchTapSpeedValue", 4);
				key.SetValue("IsEnableDrag", 1);
				key.SetValue("RightBtnAction", 20);
			}

			SPSettings.Refresh();
			Assert.Equal(4, SPSettings.TouchTapSpeedValue);
			Assert.True(SPSettings.IsEnableDrag);
			Assert.Equal(20, SPSettings.RightBtnActionValue);

			// set_default writes the defaults over the stored 4, 1 and 20: speeds 5 and 2, both
			// flags 0, and buttons 1, 3 and 2.
			SPSettings.set_default();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SPSettings.REGKEY_APOINT_ROOT))
			{
				Assert.Equal(new object[] { 5, 2, 0, 0, 1, 3, 2 }, new[] { "PointerSpeedValue", "TouchTapSpeedValue",
					"IsEnableTap", "IsEnableDrag", "LeftBtnAction", "MiddleBtnAction", "RightBtnAction" }.Select(name => key.GetValue(name)));
			}
		}
	}
}
