/*
 * Keeps touchpad settings in step across the bound view model, a static cache mirrored to a
 * registry key under HKEY_CURRENT_USER, and the device reached through IOCtl. A view-model change
 * runs a handler that sends the value to the device, then writes the registry with the WMI watcher
 * stopped and restarts it, so the program's own write does not cause a reload. An outside registry
 * change fires the watcher, and RefreshUI rereads the registry and copies the values into the view
 * model on the UI thread. On load, stored values are pulled in before watching starts.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalraVex._9xx;
using System.Windows.Threading;
using System.Management;

namespace TalraVex._9xx
{
	/// <summary>
	/// Static cache of the settings: each setter writes its value straight to the registry, Refresh
	/// loads from it and set_default resets it. Fields start at the defaults, so values absent from
	/// the registry keep them.
	/// </summary>
	internal class SPSettings
	{
		/// <summary>
		/// Path under HKEY_CURRENT_USER; SetRegWatch builds the WMI key path from it too.
		/// </summary>
		public const string REGKEY_APOINT_ROOT = @"SOFTWARE\Veltafen\Apoint";

		private const int DefaultPointerSpeedValue = 5;
		private const bool DefaultIsEnableTap = false;
		private const bool DefaultIsEnableDrag = false;
		private const int DefaultTouchTapSpeedValue = 2;
		/// <summary>
		/// Button defaults are action codes matched against BtnActionItem.Value in MainWindow.
		/// </summary>
		private const int DefaultLeftBtnActionValue = 1;
		private const int DefaultMiddleBtnActionValue = 3;
		private const int DefaultRightBtnActionValue = 2;

		private const string PointerSpeedValue_RegName = "PointerSpeedValue";
		private const string TouchTapSpeedValue_RegName = "TouchTapSpeedValue";
		private const string IsEnableTap_RegName = "IsEnableTap";
		private const string IsEnableDrag_RegName = "IsEnableDrag";
		private const string LeftBtnActionValue_RegName = "LeftBtnAction";
		private const string MiddleBtnActionValue_RegName = "MiddleBtnAction";
		private const string RightBtnActionValue_RegName = "RightBtnAction";

		/// <summary>
		/// Starts at the default so a missing registry value keeps it.
		/// </summary>
		private static int _PointerSpeedValue = DefaultPointerSpeedValue;
		public static int PointerSpeedValue
		{
			get { return _PointerSpeedValue; }
			set
			{
				_PointerSpeedValue = value;
				// The empty subkey name writes directly under the root key; the save result is
				// discarded, so a failed write changes only the in-memory value.
				SaveSettingToReg(_PointerSpeedValue, "", PointerSpeedValue_RegName);
			}
		}

		private static bool _IsEnableTap = DefaultIsEnableTap;
		public static bool IsEnableTap
		{
			get { return _IsEnableTap; }
			set
			{
				_IsEnableTap = value;
				// Booleans are stored as 1 or 0 and read back with any nonzero value meaning true.
				SaveSettingToReg((_IsEnableTap ? 1 : 0), "", IsEnableTap_RegName);
			}
		}

		private static bool _IsEnableDrag = DefaultIsEnableDrag;
		public static bool IsEnableDrag
		{
			get { return _IsEnableDrag; }
			set
			{
				_IsEnableDrag = value;
				SaveSettingToReg((_IsEnableDrag ? 1 : 0), "", IsEnableDrag_RegName);
			}
		}

		private static int _TouchTapSpeedValue = DefaultTouchTapSpeedValue;
		public static int TouchTapSpeedValue
		{
			get { return _TouchTapSpeedValue; }
			set
			{
				_TouchTapSpeedValue = value;
				SaveSettingToReg(_TouchTapSpeedValue, "", TouchTapSpeedValue_RegName);
			}
		}

		private static int _LeftBtnActionValue = DefaultLeftBtnActionValue;
		public static int LeftBtnActionValue
		{
			get { return _LeftBtnActionValue; }
			set
			{
				_LeftBtnActionValue = value;
				SaveSettingToReg(_LeftBtnActionValue, "", LeftBtnActionValue_RegName);
			}
		}

		private static int _MiddleBtnActionValue = DefaultMiddleBtnActionValue;
		public static int MiddleBtnActionValue
		{
			get { return _MiddleBtnActionValue; }
			set
			{
				_MiddleBtnActionValue = value;
				SaveSettingToReg(_MiddleBtnActionValue, "", MiddleBtnActionValue_RegName);
			}
		}

		private static int _RightBtnActionValue = DefaultRightBtnActionValue;
		public static int RightBtnActionValue
		{
			get { return _RightBtnActionValue; }
			set
			{
				_RightBtnActionValue = value;
				SaveSettingToReg(_RightBtnActionValue, "", RightBtnActionValue_RegName);
			}
		}

		private static string _FirmwareVersion = "0.0";
		public static string FirmwareVersion
		{
			// Every read queries the device again; the field only holds the last answer.
			get { IOCtl.ioctl_get_device_cap(ref _FirmwareVersion); return _FirmwareVersion; }
		}

		private static string _DriverVersion = "8.2206.1717.901";
		public static string DriverVersion
		{
			// Every read asks the driver again, replacing the preset string.
			get { IOCtl.ioctl_get_driver_version(ref _DriverVersion); return _DriverVersion; }
		}

		/// <summary>
		/// Returns -1 only when the key is missing and cannot be created, otherwise 0.
		/// </summary>
		public static int Refresh()
		{
			#region Read all settings from registry
			// Remark:This function is for setting opened & initialized only

			// Verifier it's opened well
			Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGKEY_APOINT_ROOT);
			// On a first run the key is created and the current in-memory values, normally the
			// defaults, are written so later reads find every value.
			if (rKey == null) // Not found
			{
				// Create new one and the setting item below it
				Microsoft.Win32.RegistryKey rVeltafen = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(REGKEY_APOINT_ROOT);
				if (rVeltafen == null)
				{
					return -1;
				}
				rVeltafen.Close();

				// Save defalt
				SaveSettingToReg(_PointerSpeedValue, "", PointerSpeedValue_RegName);
				SaveSettingToReg(_TouchTapSpeedValue, "", TouchTapSpeedValue_RegName);
				SaveSettingToReg(_IsEnableTap ? 1 : 0, "", IsEnableTap_RegName);
				SaveSettingToReg(_IsEnableDrag ? 1 : 0, "", IsEnableDrag_RegName);
				SaveSettingToReg(_LeftBtnActionValue, "", LeftBtnActionValue_RegName);
				SaveSettingToReg(_MiddleBtnActionValue, "", MiddleBtnActionValue_RegName);
				SaveSettingToReg(_RightBtnActionValue, "", RightBtnActionValue_RegName);
				return 0;
			}

			// An absent value keeps the current field. A value that is present but not a DWORD
			// makes its (int) cast throw, and the catch then skips it and every value read after
			// it, leaving them as they were.
			try // default values
			{

				var tmp = GetSettingFromReg(rKey, "", PointerSpeedValue_RegName);
				if (tmp != null) _PointerSpeedValue = (int)tmp;

				tmp = GetSettingFromReg(rKey, "", TouchTapSpeedValue_RegName);
				if (tmp != null) _TouchTapSpeedValue = (int)tmp;

				tmp = GetSettingFromReg(rKey, "", IsEnableTap_RegName);
				// Any nonzero number means true, e.g. 2 becomes true.
				if (tmp != null) { _IsEnableTap = ((int)tmp) == 0 ? false : true; }

				tmp = GetSettingFromReg(rKey, "", IsEnableDrag_RegName);
				if (tmp != null) { _IsEnableDrag = ((int)tmp) == 0 ? false : true; }

				tmp = GetSettingFromReg(rKey, "", LeftBtnActionValue_RegName);
				if (tmp != null) _LeftBtnActionValue = (int)tmp;

				tmp = GetSettingFromReg(rKey, "", MiddleBtnActionValue_RegName);
				if (tmp != null) _MiddleBtnActionValue = (int)tmp;

				tmp = GetSettingFromReg(rKey, "", RightBtnActionValue_RegName);
				if (tmp != null) _RightBtnActionValue = (int)tmp;
			}

			catch (Exception)
			{
				// Use default value
			}
			// Closed after the try, so the key is also released when a read throws.
			rKey.Close();
			#endregion
			return 0;
		}

		/// <summary>
		/// Puts the fields back to the Default constants and saves them all.
		/// </summary>
		public static int set_default()
		{
			// Fields are set directly instead of through the setters, and the seven saves follow;
			// this method itself sends nothing to the device.
			_PointerSpeedValue = DefaultPointerSpeedValue;
			_TouchTapSpeedValue = DefaultTouchTapSpeedValue;
			_IsEnableTap = DefaultIsEnableTap;
			_IsEnableDrag = DefaultIsEnableDrag;
			_LeftBtnActionValue = DefaultLeftBtnActionValue;
			_MiddleBtnActionValue = DefaultMiddleBtnActionValue;
			_RightBtnActionValue = DefaultRightBtnActionValue;

			SaveSettingToReg(_PointerSpeedValue, "", PointerSpeedValue_RegName);
			SaveSettingToReg(_TouchTapSpeedValue, "", TouchTapSpeedValue_RegName);
			SaveSettingToReg(_IsEnableTap ? 1 : 0, "", IsEnableTap_RegName);
			SaveSettingToReg(_IsEnableDrag ? 1 : 0, "", IsEnableDrag_RegName);
			SaveSettingToReg(_LeftBtnActionValue, "", LeftBtnActionValue_RegName);
			SaveSettingToReg(_MiddleBtnActionValue, "", MiddleBtnActionValue_RegName);
			SaveSettingToReg(_RightBtnActionValue, "", RightBtnActionValue_RegName);
			return 0;
		}

		/// <summary>
		/// A passed key is left open for the caller; only a key this method opens itself is closed.
		/// Refresh always passes an open key.
		/// </summary>
		static private object GetSettingFromReg(Microsoft.Win32.RegistryKey rKeyCurrent, string strRegSubKeyName, string strRegValueName)
		{
			object objSetting;
			bool bNeedClose = false;

			try
			{
				if (rKeyCurrent == null)
				{
					rKeyCurrent = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGKEY_APOINT_ROOT);
					bNeedClose = true;
				}

				if (strRegSubKeyName != "") // The item should read from subkey instead of itself
				{
					objSetting = rKeyCurrent.OpenSubKey(strRegSubKeyName).GetValue(strRegValueName);
				}
				else
				{
					objSetting = rKeyCurrent.GetValue(strRegValueName);
				}
				if (objSetting != null)
				{
					if (bNeedClose)
					{
						rKeyCurrent.Close();
					}
					return objSetting;
				}
			}
			catch
			{ }
			if (bNeedClose)
			{
				rKeyCurrent.Close();
			}
			// A missing value, or an exception while reading, gives null, which Refresh treats as
			// keeping the current field.
			return null;
		}

		/// <summary>
		/// Opens the key for writing but never creates it, so writes return -1 until Refresh has
		/// created the root key; 0 means the value was written.
		/// </summary>
		static private int SaveSettingToReg(object objSetting, string strRegSubKeyName, string strRegValueName)
		{
			int nRet = 0;
			string strRegPath = REGKEY_APOINT_ROOT;
			if (strRegSubKeyName != "")
			{
				strRegPath = strRegPath + "\\" + strRegSubKeyName;
			}
			Microsoft.Win32.RegistryKey rVeltafen = null;
			try
			{
				// Open the sub key for writing in HKEY_CURRENT_USER 

				rVeltafen = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegPath, true);
				// An int argument is stored as a DWORD, which GetValue returns as int, matching
				// the casts in Refresh.
				rVeltafen.SetValue(strRegValueName, objSetting);
			}
			catch
			{
				nRet = -1;
			}
			finally
			{
				if (rVeltafen != null)
				{
					rVeltafen.Close();
				}
			}
			return nRet;
		}
	}

	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		#region [variable]
		/// <summary>
		/// Bound as the DataContext; the handlers below read their new values from it.
		/// </summary>
		MainViewModel TouchpadProperties = new MainViewModel();

		/// <summary>
		/// Current WMI watcher; null while not watching.
		/// </summary>
		System.Management.ManagementEventWatcher registryWatcher;
		#endregion

		#region [Windows Event Handlers]

		public MainWindow()
		{
			InitializeComponent();

			this.DataContext = TouchpadProperties;

			// Each registration ties one view-model property to the handler below that forwards it
			// to the device and the registry.
			var propertyChangedHandler = new PropertyChangedHandler(TouchpadProperties);
			propertyChangedHandler.RegisterHandler(() => TouchpadProperties.PointerSpeedValue, OnPointerSpeedValueChanged);
			propertyChangedHandler.RegisterHandler(() => TouchpadProperties.IsEnableTapSelect, OnIsEnableTapSelectChanged);
			propertyChangedHandler.RegisterHandler(() => TouchpadProperties.IsEnableDrag, OnIsEnableDragChanged);
			propertyChangedHandler.RegisterHandler(() => TouchpadProperties.TouchTapSpeedValue, OnTouchTapSpeedValueChanged);

			propertyChangedHandler.RegisterHandler(() => TouchpadProperties.LeftBtnAction, LeftBtnActionChanged);
			propertyChangedHandler.RegisterHandler(() => TouchpadProperties.MiddleBtnAction, MiddleBtnActionChanged);
			propertyChangedHandler.RegisterHandler(() => TouchpadProperties.RightBtnAction, RightBtnActionChanged);

			//Init device/driver info
			TouchpadProperties.DriverVersion = SPSettings.DriverVersion;
			TouchpadProperties.FirmwareVersion = SPSettings.FirmwareVersion;
		}



		

		#region ==None_HID_Event==
		private void OnPointerSpeedValueChanged(object obj)
		{
			// Device first, then the registry write with the watcher stopped so this write does
			// not come back as a reload; a new watcher is created afterwards.
			IOCtl.ioctl_set_speed((uint)TouchpadProperties.PointerSpeedValue);
			ClearRegWatch();
			SPSettings.PointerSpeedValue = TouchpadProperties.PointerSpeedValue;
			SetRegWatch();
		}

		private void OnIsEnableTapSelectChanged(object obj)
		{
			IOCtl.ioctl_set_sp_tapping((uint)(TouchpadProperties.IsEnableTapSelect ? 1 : 0));
			ClearRegWatch();
			SPSettings.IsEnableTap = TouchpadProperties.IsEnableTapSelect;
			SetRegWatch();
		}

		private void OnIsEnableDragChanged(object obj)
		{
			// The tap-settings call carries both drag and tap speed, so this handler and the next
			// send the same pair of current values.
			IOCtl.ioctl_set_sp_tap_settings((uint)(TouchpadProperties.IsEnableDrag ? 1 : 0), (uint)(TouchpadProperties.TouchTapSpeedValue));
			ClearRegWatch();
			SPSettings.IsEnableDrag = TouchpadProperties.IsEnableDrag;
			SetRegWatch();
		}

		private void OnTouchTapSpeedValueChanged(object obj)
		{
			IOCtl.ioctl_set_sp_tap_settings((uint)(TouchpadProperties.IsEnableDrag ? 1 : 0), (uint)(TouchpadProperties.TouchTapSpeedValue));
			ClearRegWatch();
			SPSettings.TouchTapSpeedValue = TouchpadProperties.TouchTapSpeedValue;
			SetRegWatch();
		}

		private void LeftBtnActionChanged(object obj)
		{
			// Only the changed selection is null-checked; the other two must already be set, since
			// their Value is read for the call.
			if (TouchpadProperties.LeftBtnAction == null) return;
			// The button call takes all three codes, so each button handler sends the full left,
			// middle, right triple.
			IOCtl.ioctl_set_sp_button_function_ex((uint)TouchpadProperties.LeftBtnAction.Value,
				(uint)TouchpadProperties.MiddleBtnAction.Value,
				(uint)TouchpadProperties.RightBtnAction.Value);
			ClearRegWatch();
			SPSettings.LeftBtnActionValue = TouchpadProperties.LeftBtnAction.Value;
			SetRegWatch();
		}

		private void MiddleBtnActionChanged(object obj)
		{
			if (TouchpadProperties.MiddleBtnAction == null) return;
			IOCtl.ioctl_set_sp_button_function_ex((uint)TouchpadProperties.LeftBtnAction.Value,
				(uint)TouchpadProperties.MiddleBtnAction.Value,
				(uint)TouchpadProperties.RightBtnAction.Value);
			ClearRegWatch();
			SPSettings.MiddleBtnActionValue = TouchpadProperties.MiddleBtnAction.Value;
			SetRegWatch();
		}

		private void RightBtnActionChanged(object obj)
		{
			if (TouchpadProperties.RightBtnAction == null) return;
			IOCtl.ioctl_set_sp_button_function_ex((uint)TouchpadProperties.LeftBtnAction.Value,
				(uint)TouchpadProperties.MiddleBtnAction.Value,
				(uint)TouchpadProperties.RightBtnAction.Value);
			ClearRegWatch();
			SPSettings.RightBtnActionValue = TouchpadProperties.RightBtnAction.Value;
			SetRegWatch();
		}

		/// <summary>
		/// Watches HKCU\SOFTWARE\Veltafen\Apoint through WMI, which knows the key only under
		/// HKEY_USERS and the current user's SID.
		/// </summary>
		private void SetRegWatch()
		{
			string keyPath = System.Security.Principal.WindowsIdentity.GetCurrent().User.Value + "\\" + SPSettings.REGKEY_APOINT_ROOT;
			// Backslashes are doubled for the WQL string literal, e.g.
			// <SID>\\SOFTWARE\\Veltafen\\Apoint; the event covers changes to this key, not its
			// subkeys.
			WqlEventQuery query = new WqlEventQuery("SELECT * FROM RegistryKeyChangeEvent WHERE Hive = 'HKEY_USERS' AND KeyPath = '" + keyPath.Replace("\\", "\\\\") + "'");
			registryWatcher = new ManagementEventWatcher(query);
			// Each call builds a new watcher and overwrites the field; the handlers call
			// ClearRegWatch just before it.
			registryWatcher.EventArrived += RegistryWatchHandleEvent;
			registryWatcher.Start();
		}

		/// <summary>
		/// WMI delivers events on a background thread; RefreshUI marshals the work to the UI
		/// thread.
		/// </summary>
		private void RegistryWatchHandleEvent(object sender, EventArrivedEventArgs e)
		{
			RefreshUI();
		}

		private void ClearRegWatch()
		{
			if (registryWatcher != null)
			{
				// Stopped and disposed, then nulled so a second call does nothing.
				registryWatcher.Stop();
				registryWatcher.Dispose();
				registryWatcher = null;
			}
		}
		#endregion ==None_HID_Event==
		#endregion [Windows Event Handlers]

		private void RefreshUI()
		{
			//call update UI thread
			this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
			{
				SPSettings.Refresh();

				TouchpadProperties.PointerSpeedValue = SPSettings.PointerSpeedValue;

				TouchpadProperties.IsEnableTapSelect = SPSettings.IsEnableTap;

				TouchpadProperties.TouchTapSpeedValue = SPSettings.TouchTapSpeedValue;
				TouchpadProperties.IsEnableDrag = SPSettings.IsEnableDrag;
				// Each stored button code selects the item whose Value equals it; with no match
				// the selection stays, and if several items share a code the last one wins. The
				// default codes 1, 3 and 2 select the items valued 1, 3 and 2 for left, middle and
				// right.
				foreach (BtnActionItem item in TouchpadProperties.ButtonActionItems)
				{
					if (item.Value == SPSettings.LeftBtnActionValue)
					{
						TouchpadProperties.LeftBtnAction = item;
					}
					if (item.Value == SPSettings.MiddleBtnActionValue)
					{
						TouchpadProperties.MiddleBtnAction = item;
					}
					if (item.Value == SPSettings.RightBtnActionValue)
					{
						TouchpadProperties.RightBtnAction = item;
					}
				}
			}));
		}


		/// <summary>
		/// Resets the cache and the registry to the defaults, then copies them into the view model
		/// the same way RefreshUI does; any device update comes from those assignments.
		/// </summary>
		private void set_default(object sender, RoutedEventArgs e)
		{

			//call update UI thread
			this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
			{
				SPSettings.set_default();

				TouchpadProperties.PointerSpeedValue = SPSettings.PointerSpeedValue;

				TouchpadProperties.IsEnableTapSelect = SPSettings.IsEnableTap;

				TouchpadProperties.TouchTapSpeedValue = SPSettings.TouchTapSpeedValue;
				TouchpadProperties.IsEnableDrag = SPSettings.IsEnableDrag;
				foreach (BtnActionItem item in TouchpadProperties.ButtonActionItems)
				{
					if (item.Value == SPSettings.LeftBtnActionValue)
					{
						TouchpadProperties.LeftBtnAction = item;
					}
					if (item.Value == SPSettings.MiddleBtnActionValue)
					{
						TouchpadProperties.MiddleBtnAction = item;
					}
					if (item.Value == SPSettings.RightBtnActionValue)
					{
						TouchpadProperties.RightBtnAction = item;
					}
				}
			}));
		}

		#region [Windows Objects Event]

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Stored values are loaded into the view model before watching starts.
			RefreshUI();
			SetRegWatch();
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stops the watcher so no more registry events call RefreshUI on a closing window.
			ClearRegWatch();
		}

		private void MinimizeButton_Click(object sender, RoutedEventArgs e)
		{
			WindowState = System.Windows.WindowState.Minimized;
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void WindowDragRegion_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// DragMove is only valid while the left button is down and throws otherwise, hence the
			// check.
			if (Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
			{
				this.DragMove();
			}
		}

		#endregion
	}
}
