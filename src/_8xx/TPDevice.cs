/*
 * Holds one device's settings in private fields and moves them to and from values under a fixed
 * SOFTWARE registry key through the ImportFunctions read and write calls. Most settings follow one
 * pattern: a Get...FromReg method reads a DWORD through GetSettingFromReg and, on success, hands
 * it to a Set... method that converts it into the field. The public property getter returns the
 * field, and its setter updates the field and writes it back at once. Some settings share one
 * value as bit flags, and the gesture actions pair an action number with an enable flag and
 * sometimes a path string.
 */
using System;
using System.Diagnostics;

namespace TalraVex._8xx
{
	// TPDevice instance is associated with each device (physical or virtual) which are known
	// to APoint control panel. It maintains a known set of device specific settings required
	// for APoint control panel UI.

	public class TPDevice
	{
		/// <summary>
		/// Only bIsActive gets a non-default start value here; every other setting stays false, 0
		/// or null until its Get...FromReg method or property setter runs.
		/// </summary>
		public TPDevice()
		{
			bIsActive = true;
		}

		/// <summary>
		/// Builds the key from the base path, adding a non-empty subkey after a backslash (for
		/// example "Gesture" gives the base key plus \Gesture), and passes the value as a 4-byte
		/// DWORD. Returns 0, or -1 if the call throws. Every caller in this class discards the
		/// result, so after a failed write the field holds the new value while the stored value
		/// does not.
		/// </summary>
		private int SaveSettingToReg(int objSetting, string strRegSubKeyName, string strRegValueName)
		{
			int result = 0;

			string strRegKey = "SOFTWARE\\Veltafen\\Apoint"; //Use Default regkey path: HKEY_LOCAL_MACHINE
			if (strRegSubKeyName != "")
				strRegKey = strRegKey + @"\" + strRegSubKeyName;

			try
			{
				// The int is cast to uint, so a negative setting is passed by its bit pattern: in
				// the default unchecked context -1 becomes 0xFFFFFFFF, which GetSettingFromReg
				// later reads back as -1, the value its callers treat as a failed read.
				ImportFunctions.rpc_write_reg_dw(0, strRegKey, strRegValueName, sizeof(uint), (uint)objSetting);
			}
			catch
			{
				result = -1;
			}

			return result;
		}
		/// <summary>
		/// Same key building and 0 or -1 result as SaveSettingToReg, but for string values; its
		/// callers also discard the result.
		/// </summary>
		private int SaveSettingToRegSz(string objSetting, string strRegSubKeyName, string strRegValueName)
		{
			int result = 0;

			string strRegKey = "SOFTWARE\\Veltafen\\Apoint"; //Use Default regkey path: HKEY_LOCAL_MACHINE
			if (strRegSubKeyName != "")
				strRegKey = strRegKey + @"\" + strRegSubKeyName;

			try
			{

				// The capacity of 50 does not limit the text, because Append grows the builder as
				// needed; the 50 passed to the call is a fixed number that does not change with
				// the text length.
				System.Text.StringBuilder lpBuf = new System.Text.StringBuilder(50);
				lpBuf = lpBuf.Append(objSetting);
				// The last argument counts two bytes per UTF-16 char and no terminator: "TRUE" is
				// 4 chars, so 8 is passed.
				ImportFunctions.rpc_write_reg_sz(0, strRegKey, strRegValueName, 50, lpBuf.ToString(), (ulong)lpBuf.Length * sizeof(char));
			}
			catch
			{
				result = -1;
			}

			return result;
		}
		/// <summary>
		/// Reads a REG_SZ into a zero-filled buffer of MAX_PATH (260) chars, with "default" used
		/// when the value is absent, and returns the text before the first '\0'. Returns null for a
		/// non-string type or when the read throws.
		/// </summary>
		private string GetSettingFromRegSz(int regType, string strRegSubKeyName, string strRegValueName) 
		{
			// The 260 '\0' chars are handed to the read call as its buffer, and the text is later
			// cut at the first '\0' that remains.
			string strBuffer = new string('\0', 260);
			string defaultStr = "default";
			string result = null;
			ulong cbValue = 0;
			string strRegKey = null;
			if (strRegSubKeyName != "")
				strRegKey = "SOFTWARE\\Veltafen\\Apoint\\" + strRegSubKeyName;
			else
				strRegKey = "SOFTWARE\\Veltafen\\Apoint"; //Use Default regkey path: HKEY_LOCAL_MACHINE
			try
			{
				if (regType == 1)//sz
				{
					ImportFunctions.rpc_read_reg_sz(0, strRegKey, strRegValueName, (ulong)(strBuffer.Length), strBuffer, ref cbValue, defaultStr, (ulong)defaultStr.Length);
					// If the read leaves no '\0' in the buffer, IndexOf returns -1 and Substring
					// throws; the catch below turns that into null as well.
					result = strBuffer.Substring(0, strBuffer.IndexOf('\0'));
				}
				else
					return null;
			}
			catch 
			{
				return null;
			}

			return result;
		}
		/// <summary>
		/// Reads a DWORD only when regType is 0 and returns it as an int. Any other regType, and
		/// any exception from the read, gives -1. Because -1 is also the failure marker, a stored
		/// 0xFFFFFFFF cannot be told apart from a failed read, and callers handle both by keeping
		/// the field or applying a default.
		/// </summary>
		private int GetSettingFromReg(int regType, string strRegSubKeyName, string strRegValueName)
		{
			// Starts as 0xFFFFFFFF, so if the read returns without throwing and without filling it
			// in, the cast below still gives -1.
			uint dwValue = 0xffffffff;

			string strRegKey = null;
			if (strRegSubKeyName != "")
				strRegKey = "SOFTWARE\\Veltafen\\Apoint\\" + strRegSubKeyName;
			else
				strRegKey = "SOFTWARE\\Veltafen\\Apoint"; //Use Default regkey path: HKEY_LOCAL_MACHINE

			int result = 0;

			if (regType == 0)//DWORD
			{
				try
				{
					ImportFunctions.rpc_read_reg_dw(0, strRegKey, strRegValueName, sizeof(uint), ref dwValue, 0);
					result = (int)dwValue;
				}
				catch
				{
					result = -1;
				}
			}
			else
				return -1;

			return result;
		}
		/// <summary>
		/// GetSettingFromReg with a failed read given as null instead of -1.
		/// </summary>
		private int? GetNullableSettingFromReg(int regType, string strRegSubKeyName, string strRegValueName)
		{
			int result = GetSettingFromReg(regType, strRegSubKeyName, strRegValueName);
			return (result != -1) ? result : (int?)null;
		}

		#region Give access to private data(Device Id)
		private int _nDeviceID;
		public int nDeviceID
		{
			get
			{
				return _nDeviceID;
			}

			set
			{
				_nDeviceID = value;
			}
		}
		#endregion

		#region Give access to FriendlyName
		private string _strDevName;
		public string strDevName
		{
			get
			{
				return _strDevName;
			}

			set
			{
				_strDevName = value;
			}
		}

		#endregion

		#region Give access to nFWVersion
		private int _nFWVersion;
		public int nFWVersion
		{
			get
			{
				return _nFWVersion;
			}

			set
			{
				_nFWVersion = value;
			}
		}
		#endregion

		#region Give access to strRegPath
		private string _strRegPath;
		public string strRegPath
		{
			get
			{
				return _strRegPath;
			}

			set
			{
				_strRegPath = value;
			}
		}

		#endregion

		#region Give access to bIsActive
		private bool _bIsActive;
		public bool bIsActive
		{
			get
			{
				return _bIsActive;
			}

			set
			{
				_bIsActive = value;
			}
		}

		#endregion

		#region showTrayIcon
		/// <summary>
		/// Unlike most settings here, the tray icon is kept as a "TRUE" or "FALSE" string in the
		/// Other subkey rather than as a DWORD.
		/// </summary>
		private static string strShowTrayIconRegName = "TrayIcon";
		private bool _bShowTrayIcon;

		public void GetShowTrayIconFromReg()
		{
			// The 50 '\0' chars act as the read buffer, and "TRUE" with its length is passed as
			// the default text for the read.
			string lpData = new string('\0', 50);
			string lpDefault = "TRUE";
			ulong cbData = 0;

			string result = "";
			int showTrayIcon = 0;

			//get value from registry
			ImportFunctions.rpc_read_reg_sz(0, "SOFTWARE\\Veltafen\\Apoint\\Other", strShowTrayIconRegName, (ulong)(lpData.Length), lpData, ref cbData, lpDefault, (ulong)lpDefault.Length);
			result = lpData;

			if (result != "")  //set value from registry
			{
				// The text before the first '\0' is matched exactly and case-sensitively: "FALSE"
				// gives 0, "TRUE" gives 1, and anything else, such as "true" or "1", leaves
				// showTrayIcon at 0, so the icon is hidden. This method has no try/catch, so an
				// exception from the read or from Substring reaches the caller.
				if (result.Substring(0, result.IndexOf('\0')) == "FALSE")
					showTrayIcon = 0;
				else if (result.Substring(0, result.IndexOf('\0')) == "TRUE")
					showTrayIcon = 1;

				SetShowTrayIcon(showTrayIcon);
			}

			else  //set value of default
			{
				SetShowTrayIcon((TPDeviceDefaults.bShowTrayIcon) ? 1 : 0);
			}
		}
		/// <summary>
		/// Sets the cached flag from an int, where any value above 0 means shown, and returns true
		/// only when the flag actually changes. Starting from false, 1 returns true and a second 1
		/// returns false. It does not write to the registry; only the bShowTrayIcon setter does.
		/// </summary>
		public bool SetShowTrayIcon(int value)
		{
			bool result = false;

			if (value > 0)
			{
				if (_bShowTrayIcon == false)
					result = true;
				_bShowTrayIcon = true;
			}
			else
			{
				if (_bShowTrayIcon == true)
					result = true;
				_bShowTrayIcon = false;
			}

			return result;
		}
		public bool bShowTrayIcon
		{
			get
			{
				return _bShowTrayIcon;
			}
			set
			{
				// The field changes before the write, and any exception from the write is
				// swallowed, so after a failure the cached value can differ from what is stored.
				_bShowTrayIcon = value;
				string valueStr = (_bShowTrayIcon) ? "TRUE" : "FALSE";
				try
				{
					System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(50);
					strBuilder = strBuilder.Append(valueStr);
					ImportFunctions.rpc_write_reg_sz(0, "SOFTWARE\\Veltafen\\Apoint\\Other", strShowTrayIconRegName, 50, strBuilder.ToString(), (ulong)strBuilder.Length * sizeof(char));
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Re-reads the same string and applies the same matching as GetShowTrayIconFromReg, then
		/// returns SetShowTrayIcon's change flag, so a caller learns whether the icon state changed
		/// since the cache was last set.
		/// </summary>
		public bool RefreshShowTrayIconFromReg(Microsoft.Win32.RegistryKey rKeyCurrentDevice)
		{
			string tempStr = "";

			string lpBuf = new string('\0', 50);
			string lpDefault = "TRUE";
			ulong cbData = 0;
			ImportFunctions.rpc_read_reg_sz(0, "SOFTWARE\\Veltafen\\Apoint\\Other", strShowTrayIconRegName, (ulong)(lpBuf.Length), lpBuf, ref cbData, lpDefault, (ulong)lpDefault.Length);
			tempStr = lpBuf;

			int showTrayIcon = 0;

			if (tempStr != "")
			{
				if (tempStr.Substring(0, tempStr.IndexOf('\0')) == "FALSE")
					showTrayIcon = 0;
				else if (tempStr.Substring(0, tempStr.IndexOf('\0')) == "TRUE")
					showTrayIcon = 1;
				// Here too an unrecognised text gives 0, so the result is true if the icon was
				// shown before.
				return SetShowTrayIcon(showTrayIcon);
			}

			return false;
		}

		#endregion

		#region enablePTPMode
		private static string strEnablePTPModeRegName = "PTPModeOn";
		private bool _bEnablePTPMode;

		/// <summary>
		/// PTPModeOn sits directly under the base key, since the subkey is empty. When the read
		/// gives -1, TPDeviceDefaults.bEnablePTPMode is applied as 1 or 0.
		/// </summary>
		public void GetEnablePTPModeFromReg()
		{
			int result = GetSettingFromReg(0, "", strEnablePTPModeRegName);

			if (result != -1)
				SetEnablePTPMode(result);

			else
				SetEnablePTPMode((TPDeviceDefaults.bEnablePTPMode) ? 1 : 0);
		}
		/// <summary>
		/// Any positive value enables the mode; 0 and negatives disable it.
		/// </summary>
		public void SetEnablePTPMode(int value)
		{
			if (value > 0)
				_bEnablePTPMode = true;
			else
				_bEnablePTPMode = false;

		}
		public bool bEnablePTPMode
		{
			get
			{
				return _bEnablePTPMode;
			}
			set
			{
				_bEnablePTPMode = value;
				int setValue = (_bEnablePTPMode) ? 1 : 0;
				// Stores exactly 1 or 0, whatever number was read in earlier.
				SaveSettingToReg(setValue, "", strEnablePTPModeRegName);
			}
		}

		#endregion

		#region enableTouchpad

		private static string strEnableTouchpadRegName = "TouchPadOnOffStatus";
		private bool _bEnableTouchpad;

		/// <summary>
		/// Reads Other\TouchPadOnOffStatus and falls back to TPDeviceDefaults.bEnableTouchpad on
		/// -1.
		/// </summary>
		public void GetEnableTouchpadFromReg()
		{
			int result = GetSettingFromReg(0, "Other", strEnableTouchpadRegName);

			if (result != -1)
				SetEnableTouchpad(result);

			else
				SetEnableTouchpad((TPDeviceDefaults.bEnableTouchpad) ? 1 : 0);
		}
		/// <summary>
		/// Uses the same change-reporting rule as SetShowTrayIcon: true only when the cached flag
		/// flips.
		/// </summary>
		public bool SetEnableTouchpad(int value)
		{
			bool result = false;

			if (value > 0)
			{
				if (_bEnableTouchpad == false)
					result = true;
				_bEnableTouchpad = true;

			}
			else
			{
				if (_bEnableTouchpad == true)
					result = true;
				_bEnableTouchpad = false;
			}

			return result;
		}
		public bool bEnableTouchpad
		{
			get
			{
				return _bEnableTouchpad;
			}
			set
			{
				_bEnableTouchpad = value;
				int setValue = (_bEnableTouchpad) ? 1 : 0;
				SaveSettingToReg(setValue, "Other", strEnableTouchpadRegName);
			}
		}

		/// <summary>
		/// Unlike GetEnableTouchpadFromReg, a failed read here leaves the flag as it was and
		/// returns false instead of applying the default.
		/// </summary>
		public bool RefreshEnableTouchpadFromReg()
		{
			int result = GetSettingFromReg(0, "Other", strEnableTouchpadRegName);

			if (result != -1)
				return SetEnableTouchpad(result);

			return false;
		}

		#endregion

		#region TouchpadEnabledStatus

		private bool _bTouchpadEnabledStatus;

		public bool bTouchpadEnabledStatus
		{
			get
			{
				// The getter reads Other\TouchpadEnabledStatus on every access, with dwValue
				// starting at 1 and 1 passed as the last argument of the read. An exception counts
				// as enabled.
				uint dwValue = 1;
				try
				{
					ImportFunctions.rpc_read_reg_dw(0, "SOFTWARE\\Veltafen\\Apoint\\Other", "TouchpadEnabledStatus", sizeof(uint), ref dwValue, 1);
					// After the (int) cast, stored values of 0x80000000 and above are negative and
					// so read as disabled; only 1 through 0x7FFFFFFF read as enabled.
					_bTouchpadEnabledStatus = ((int)dwValue > 0) ? true : false;
				}
				catch 
				{
					_bTouchpadEnabledStatus = true;
				}

				return _bTouchpadEnabledStatus;
			}
			set
			{
				// The setter changes only the cached field, and the next get overwrites it from
				// the registry.
				_bTouchpadEnabledStatus = value;
			}
		}

		#endregion

		#region DisabledForUSB
		private static string strDisabledForUSBRegName = "USBMouse";
		private bool _bDisabledForUSB;

		/// <summary>
		/// The subkey and the value are both named USBMouse. There is no default here: a failed
		/// read leaves the flag as it was, which is false on a new instance.
		/// </summary>
		public void GetDisabledForUSBFromReg()
		{
			int result = GetSettingFromReg(0, "USBMouse", strDisabledForUSBRegName);

			if (result != -1)
				SetDisabledForUSB(result);
		}
		public void SetDisabledForUSB(int value)
		{
			if (value > 0)
				_bDisabledForUSB = true;
			else
				_bDisabledForUSB = false;
		}

		public bool bDisabledForUSB
		{
			get
			{
				return _bDisabledForUSB;
			}
			set
			{
				_bDisabledForUSB = value;
				int setValue = (_bDisabledForUSB) ? 1 : 0;
				SaveSettingToReg(setValue, "USBMouse", strDisabledForUSBRegName);
			}
		}
		#endregion

		#region pointingSpeedSetting

		private static string strPointingSpeedRegName = "GpSpeed";
		private int _nPointingSpeed;

		/// <summary>
		/// On a failed read, TPDeviceDefaults.nPointingSpeed goes straight into the raw field, so
		/// it is taken as an already scaled value.
		/// </summary>
		public void GetPointingSpeedSettingFromReg()
		{
			int result = GetSettingFromReg(0, "Orientation", strPointingSpeedRegName);

			if (result != -1)
				SetPointingSpeedSetting(result);

			else
				SetPointingSpeedSetting(TPDeviceDefaults.nPointingSpeed);
		}
		public void SetPointingSpeedSetting(int value)
		{
			_nPointingSpeed = value;
		}

		/// <summary>
		/// The field holds the raw stored number, and the property scales it by
		/// GPSettings.MotionSpeed_Base with integer arithmetic. With a base of 10, for example, a
		/// stored 25 reads as 2, and assigning 2 stores 20, so any remainder is lost once the
		/// property is written.
		/// </summary>
		public int nPointingSpeed
		{
			get
			{
				return (_nPointingSpeed / GPSettings.MotionSpeed_Base);
			}
			set
			{
				_nPointingSpeed = value * GPSettings.MotionSpeed_Base;
				SaveSettingToReg(_nPointingSpeed, "Orientation", strPointingSpeedRegName);
			}
		}
		#endregion

		#region enable1FTaps
		private static string strEnable1FTapsRegName = "Tapping";
		private bool _bEnable1FTaps;

		public void GetEnable1FTapsFromReg()
		{
			int result = GetSettingFromReg(0, "Tapping", strEnable1FTapsRegName);

			if (result != -1)
				SetEnable1FTaps(result);
		}
		/// <summary>
		/// Only bit 0 counts: 3 gives true and 2 gives false.
		/// </summary>
		public void SetEnable1FTaps(int value)
		{
			if ((value & 0x1) > 0)
				_bEnable1FTaps = true;
			else
				_bEnable1FTaps = false;
		}

		public bool bEnable1FTaps
		{
			get
			{
				return _bEnable1FTaps;
			}
			set
			{
				_bEnable1FTaps = value;
				// The setter writes exactly 1 or 0, so any higher bits that were stored in Tapping
				// are cleared.
				int setValue;
				if (_bEnable1FTaps)
					setValue = 1;
				else
					setValue = 0;

				SaveSettingToReg(setValue, "Tapping", strEnable1FTapsRegName);
			}
		}
		#endregion

		#region enable1FScroll

		/// <summary>
		/// Button\EnableWheel is the same DWORD that the one-finger inertial scroll reads, each
		/// setting testing its own GPSettings mask.
		/// </summary>
		private static string strEnable1FScrollRegName = "EnableWheel";
		private bool _bEnable1FScroll;

		public void GetEnable1FScrollFromReg()
		{
			int result = GetSettingFromReg(0, "Button", strEnable1FScrollRegName);

			if (result != -1)
				SetEnable1FScroll(result);

		}
		public void SetEnable1FScroll(int value)
		{
			if ((value & (GPSettings.ENABLE_1FSCROLL)) > 0)
				_bEnable1FScroll = true;
			else
				_bEnable1FScroll = false;
		}

		public bool bEnable1FScroll
		{
			get
			{
				return _bEnable1FScroll;
			}
			set
			{
				_bEnable1FScroll = value;
				// The setter re-reads the stored value so that bits outside ENABLE_1FSCROLL
				// survive. If that read fails, it starts from 0, and the write then clears every
				// other bit in EnableWheel, including the inertial flag.
				int setValue = 0, enable1FScrollOption = GetSettingFromReg(0, "Button", strEnable1FScrollRegName);

				if (enable1FScrollOption != -1)
					setValue = enable1FScrollOption;
				if (_bEnable1FScroll)
					setValue |= (GPSettings.ENABLE_1FSCROLL);
				else
					setValue &= ~(GPSettings.ENABLE_1FSCROLL);

				SaveSettingToReg(setValue, "Button", strEnable1FScrollRegName);

			}
		}

		#endregion

		#region enable1FInertialScroll

		private static string strEnable1FInertialScrollRegName = "EnableWheel";
		private bool _bEnable1FInertialScroll;

		public void GetEnable1FInertialScrollFromReg()
		{
			int result = GetSettingFromReg(0, "Button", strEnable1FInertialScrollRegName);

			if (result != -1)
				SetEnable1FInertialScroll(result);
		}
		/// <summary>
		/// Tests only the ENABLE_1FSCROLL_INERTIAL mask of the shared EnableWheel value.
		/// </summary>
		public void SetEnable1FInertialScroll(int value)
		{
			if ((value & (GPSettings.ENABLE_1FSCROLL_INERTIAL)) > 0)
				_bEnable1FInertialScroll = true;
			else
				_bEnable1FInertialScroll = false;
		}

		public bool bEnable1FInertialScroll
		{
			get
			{
				return _bEnable1FInertialScroll;
			}
			set
			{
				_bEnable1FInertialScroll = value;
				int setValue = 0;
				// Same read-modify-write as the one-finger scroll setter, so changing one flag
				// keeps the other, unless the read fails and the value starts from 0.
				int enable1FInertialScrollOption = GetSettingFromReg(0, "Button", strEnable1FInertialScrollRegName);

				if (enable1FInertialScrollOption != -1)
					setValue = enable1FInertialScrollOption;
				if (_bEnable1FInertialScroll)
					setValue |= (GPSettings.ENABLE_1FSCROLL_INERTIAL);
				else
					setValue &= ~(GPSettings.ENABLE_1FSCROLL_INERTIAL);

				SaveSettingToReg(setValue, "Button", strEnable1FInertialScrollRegName);

			}
		}

		#endregion

		#region invert1FScrollDirection

		/// <summary>
		/// InvertScrollFlag under the base key is shared with the two-finger direction, each using
		/// its own GPSettings mask.
		/// </summary>
		private static string strInvert1FScrollDirectionRegName = "InvertScrollFlag";
		private bool _bInvert1FScrollDirection;

		public void GetInvert1FScrollDirectionFromReg()
		{
			int result = GetSettingFromReg(0, "", strInvert1FScrollDirectionRegName);

			if (result != -1)
				SetInvert1FScrollDirection(result);
		}
		public void SetInvert1FScrollDirection(int value)
		{
			// The mapping is reversed: a set ENABLE_1FSCROLL_INVERT bit gives false, a clear bit
			// gives true, and the setter matches this by clearing the bit when true is assigned.
			if ((value & GPSettings.ENABLE_1FSCROLL_INVERT) > 0)
				_bInvert1FScrollDirection = false;
			else
				_bInvert1FScrollDirection = true;
		}

		public bool bInvert1FScrollDirection
		{
			get
			{
				return _bInvert1FScrollDirection;
			}
			set
			{
				_bInvert1FScrollDirection = value;
				int setValue = 0;
				// Re-reads the shared value so the two-finger bit is kept; a failed read starts
				// from 0.
				int invert1FScrollDirectionOption = GetSettingFromReg(0, "", strInvert1FScrollDirectionRegName);

				if (invert1FScrollDirectionOption != -1)
					setValue = invert1FScrollDirectionOption;
				if (_bInvert1FScrollDirection)
					setValue &= ~(GPSettings.ENABLE_1FSCROLL_INVERT);
				else
					setValue |= (GPSettings.ENABLE_1FSCROLL_INVERT);

				SaveSettingToReg(setValue, "", strInvert1FScrollDirectionRegName);

			}
		}

		#endregion

		#region enable2FTaps
		private static string strEnable2FTapsRegName = "Enable2Tap";
		private bool _bEnable2FTaps;

		public void GetEnable2FTapsFromReg()
		{
			int result = GetSettingFromReg(0, "Gesture", strEnable2FTapsRegName);

			if (result != -1)
				SetEnable2FTaps(result);
		}
		public void SetEnable2FTaps(int value)
		{
			// Any positive value enables two-finger taps; the setter stores exactly 1 or 0.
			if (value > 0)
				_bEnable2FTaps = true;
			else
				_bEnable2FTaps = false;
		}

		public bool bEnable2FTaps
		{
			get
			{
				return _bEnable2FTaps;
			}
			set
			{
				_bEnable2FTaps = value;
				int setValue;
				if (_bEnable2FTaps)
					setValue = 1;
				else
					setValue = 0;

				SaveSettingToReg(setValue, "Gesture", strEnable2FTapsRegName);
			}
		}
		#endregion

		#region enable2FScroll

		private static string strEnable2FScrollRegName = "EnablePan";
		private bool _bEnable2FScroll;

		public void GetEnable2FScrollFromReg()
		{
			int result = GetSettingFromReg(0, "Gesture", strEnable2FScrollRegName);

			if (result != -1)
				SetEnable2FScroll(result);
		}
		public void SetEnable2FScroll(int value)
		{
			if (value > 0)
				_bEnable2FScroll = true;
			else
				_bEnable2FScroll = false;
		}

		public bool bEnable2FScroll
		{
			get
			{
				return _bEnable2FScroll;
			}
			set
			{
				_bEnable2FScroll = value;
				int setValue;
				if (_bEnable2FScroll)
				{
					setValue = 1;
					// This assignment runs the bEnable2FInertialScroll setter, which writes
					// Enable2Flick before EnablePan is written below. Turning two-finger scroll
					// off leaves the inertial setting untouched.
					bEnable2FInertialScroll = true; //Set bEnable2FInertialScroll to true for Compatibility to Older Configuration
				}
				else
					setValue = 0;

				SaveSettingToReg(setValue, "Gesture", strEnable2FScrollRegName);

			}
		}

		#endregion

		#region enable2FInertialScroll

		private static string strEnable2FInertialScrollRegName = "Enable2Flick";
		private bool _bEnable2FInertialScroll;

		public void GetEnable2FInertialScrollFromReg()
		{
			int result = GetSettingFromReg(0, "Gesture", strEnable2FInertialScrollRegName);

			if (result != -1)
				SetEnable2FInertialScroll(result);
		}
		public void SetEnable2FInertialScroll(int value)
		{
			// Only the ENABLE_2FSCROLL_INERTIAL mask of Enable2Flick is tested.
			if ((value & GPSettings.ENABLE_2FSCROLL_INERTIAL) > 0)
				_bEnable2FInertialScroll = true;
			else
				_bEnable2FInertialScroll = false;
		}

		public bool bEnable2FInertialScroll
		{
			get
			{
				return _bEnable2FInertialScroll;
			}
			set
			{
				_bEnable2FInertialScroll = value;
				// Unlike the one-finger flags, this setter does not read first; it writes either
				// the mask alone or 0, so any other bits held in Enable2Flick are replaced.
				int setValue = 0;
				if (_bEnable2FInertialScroll)
					setValue = GPSettings.ENABLE_2FSCROLL_INERTIAL;
				else
					setValue = 0;

				SaveSettingToReg(setValue, "Gesture", strEnable2FInertialScrollRegName);

			}
		}

		#endregion

		#region invert2FScrollDirection

		private static string strInvert2FScrollDirectionRegName = "InvertScrollFlag";
		private bool _bInvert2FScrollDirection;

		public void GetInvert2FScrollDirectionFromReg()
		{
			int result = GetSettingFromReg(0, "", strInvert2FScrollDirectionRegName);

			if (result != -1)
				SetInvert2FScrollDirection(result);
		}
		public void SetInvert2FScrollDirection(int value)
		{
			// Same reversed meaning as the one-finger direction: a set ENABLE_2FSCROLL_INVERT bit
			// gives false.
			if ((value & GPSettings.ENABLE_2FSCROLL_INVERT) > 0)
				_bInvert2FScrollDirection = false;
			else
				_bInvert2FScrollDirection = true;
		}

		public bool bInvert2FScrollDirection
		{
			get
			{
				return _bInvert2FScrollDirection;
			}
			set
			{
				_bInvert2FScrollDirection = value;
				int setValue = 0;

				// Re-reads the shared value so the one-finger bit is kept; a failed read starts
				// from 0, which clears it.
				int invert2FScrollDirectionOption = GetSettingFromReg(0, "", strInvert2FScrollDirectionRegName);
				if (invert2FScrollDirectionOption != -1)
					setValue = invert2FScrollDirectionOption;
				if (_bInvert2FScrollDirection)
					setValue &= ~(GPSettings.ENABLE_2FSCROLL_INVERT);
				else
					setValue |= (GPSettings.ENABLE_2FSCROLL_INVERT);

				SaveSettingToReg(setValue, "", strInvert2FScrollDirectionRegName);

			}
		}

		#endregion

		#region scrollSpeedSetting

		private static string strScrollSpeedSettingRegName = "PanSetting";
		private int _nScrollSpeedSetting;

		public void GetScrollSpeedSettingFromReg()
		{
			// The raw number is kept as read, with no scaling and no default; a failed read leaves
			// the field unchanged.
			int result = GetSettingFromReg(0, "Gesture", strScrollSpeedSettingRegName);

			if (result != -1)
				SetScrollSpeedSetting(result);
		}
		public void SetScrollSpeedSetting(int value)
		{
			_nScrollSpeedSetting = value;
		}

		public int nScrollSpeedSetting
		{
			get
			{
				return _nScrollSpeedSetting;
			}
			set
			{
				_nScrollSpeedSetting = value;
				SaveSettingToReg(_nScrollSpeedSetting, "Gesture", strScrollSpeedSettingRegName);
			}
		}
		#endregion

		#region enableRotate
		private static string strEnableRotateRegName = "EnableTwist";
		private bool _bEnableRotate;

		public void GetEnableRotateFromReg()
		{
			// A positive value enables rotation, and the setter writes exactly 1 or 0.
			int result = GetSettingFromReg(0, "Gesture", strEnableRotateRegName);

			if (result != -1)
				SetEnableRotate(result);
		}
		public void SetEnableRotate(int value)
		{
			if (value > 0)
				_bEnableRotate = true;
			else
				_bEnableRotate = false;
		}

		public bool bEnableRotate
		{
			get
			{
				return _bEnableRotate;
			}
			set
			{
				_bEnableRotate = value;
				int setValue;
				if (_bEnableRotate)
					setValue = 1;
				else
					setValue = 0;

				SaveSettingToReg(setValue, "Gesture", strEnableRotateRegName);
			}
		}
		#endregion

		#region enableZoom

		private static string strEnableZoomRegName = "EnablePinch";
		private bool _bEnableZoom;

		public void GetEnableZoomFromReg()
		{
			// A positive value enables zoom, and the setter writes exactly 1 or 0.
			int result = GetSettingFromReg(0, "Gesture", strEnableZoomRegName);

			if (result != -1)
				SetEnableZoom(result);
		}
		public void SetEnableZoom(int value)
		{
			if (value > 0)
				_bEnableZoom = true;
			else
				_bEnableZoom = false;

		}

		public bool bEnableZoom
		{
			get
			{
				return _bEnableZoom;
			}
			set
			{
				_bEnableZoom = value;
				int setValue;
				if (_bEnableZoom)
					setValue = 1;
				else
					setValue = 0;

				SaveSettingToReg(setValue, "Gesture", strEnableZoomRegName);

			}
		}

		#endregion

		#region enableInertialMovement
		private static string strInertialMovementRegName = "EnableInertialMovement";
		private bool _bEnableInertialMovement;

		public void GetEnableInertialMovementFromReg()
		{
			// Uses its own InertialMovement subkey with a value of the same name; a failed read
			// leaves the flag unchanged.
			int result = GetSettingFromReg(0, "InertialMovement", strInertialMovementRegName);

			if (result != -1)
				SetEnableInertialMovement(result);
		}
		public void SetEnableInertialMovement(int value)
		{
			if (value > 0)
				_bEnableInertialMovement = true;
			else
				_bEnableInertialMovement = false;
		}

		public bool bEnableInertialMovement
		{
			get
			{
				return _bEnableInertialMovement;
			}
			set
			{
				_bEnableInertialMovement = value;
				int setValue = (_bEnableInertialMovement) ? 1 : 0;

				SaveSettingToReg(setValue, "InertialMovement", strInertialMovementRegName);
			}
		}

		#endregion

		#region 3FlicksAction
		/// <summary>
		/// Each multi-finger gesture keeps two DWORDs under Gesture, an action number and a
		/// separate enable flag, and its getter reports 0 while the flag is off, whatever action is
		/// cached.
		/// </summary>
		private const string str3FlicksActionRegName = "3PanFunc";
		private const string str3FlicksEnableRegName = "Enable3Pan";
		private int _n3FlicksAction;
		private bool _b3FlicksEnable;

		public void Get3FlicksActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str3FlicksActionRegName);
			// A failed read arrives here as null, so the action falls back to 0.
			_n3FlicksAction = result ?? 0;
			// Debug.WriteLineIf prints only in builds with DEBUG defined and only when the read
			// failed; it does not change the fallback above.
			Debug.WriteLineIf(result == null, "Read registry error 3PanFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str3FlicksEnableRegName);
			// Any value other than 0, including a failed read's null, counts as enabled.
			_b3FlicksEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable3Pan");
		}

		public int n3FlicksAction
		{
			get
			{
				if (_b3FlicksEnable == false)
					return 0;
				return _n3FlicksAction;
			}
			set
			{
				// The action is written only when it differs from the cache. The enable flag is
				// then derived from the action, non-zero meaning enabled, and written only when it
				// changes. For example, with 5 cached and the flag off, assigning 5 writes no
				// action but turns the flag on and writes Enable3Pan as 1. Assigning 0 then writes
				// 0 to both values.
				if (_n3FlicksAction != value)
				{
					_n3FlicksAction = value;
					SaveSettingToReg(_n3FlicksAction, "Gesture", str3FlicksActionRegName);
				}

				if (_b3FlicksEnable != (_n3FlicksAction != 0 ? true : false))
				{
					_b3FlicksEnable = _n3FlicksAction != 0 ? true : false;
					SaveSettingToReg(_b3FlicksEnable ? 1 : 0, "Gesture", str3FlicksEnableRegName);
				}
			}
		}
		#endregion

		#region 3FlickUpAction
		private const string str3FlickUpActionPathRegName = "3PanUpSettingEx";
		private string _str3FlickUpActionPath;
		public string str3FlickUpActionPath
		{
			get
			{
				// The getter turns null, which a failed read leaves here, into "", so the save in
				// the action setter never passes null.
				if (_str3FlickUpActionPath != null)
					return _str3FlickUpActionPath;
				else
					return "";
			}
			set
			{
				// Assigning the path only changes memory. It reaches the registry only when the
				// action setter later runs with value 6, so the path must be assigned before the
				// action.
				_str3FlickUpActionPath = value;
			}
		}

		private const string str3FlickUpActionRegName = "3PanUpFunc";
		private const string str3FlickUpEnableRegName = "Enable3PanUp";
		private int _n3FlickUpAction;
		private bool _b3FlickUpEnable;

		/// <summary>
		/// Reads the action, the enable flag and the path string in turn; each falls back on its
		/// own without stopping the others.
		/// </summary>
		public void Get3FlickUpActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str3FlickUpActionRegName);
			_n3FlickUpAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 3PanUpFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str3FlickUpEnableRegName);
			_b3FlickUpEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable3PanUp");

			// The path comes back without its '\0' terminator, or as null when the read throws.
			// The path property returns "" for null.
			_str3FlickUpActionPath = GetSettingFromRegSz(1, "Gesture", str3FlickUpActionPathRegName);
			Debug.WriteLineIf(_str3FlickUpActionPath == null, "Read registry error 3PanUpSettingEx");
		}

		public int n3FlickUpAction
		{
			get
			{
				if (_b3FlickUpEnable == false)
					return 0;
				return _n3FlickUpAction;
			}
			set
			{
				if (_n3FlickUpAction != value)
				{
					_n3FlickUpAction = value;
					SaveSettingToReg(_n3FlickUpAction, "Gesture", str3FlickUpActionRegName);
				}

				if (_b3FlickUpEnable != (_n3FlickUpAction != 0 ? true : false))
				{
					_b3FlickUpEnable = _n3FlickUpAction != 0 ? true : false;
					SaveSettingToReg(_b3FlickUpEnable ? 1 : 0, "Gesture", str3FlickUpEnableRegName);
				}

				// The path is written on every such assignment, even when the action number itself
				// is unchanged, and it is taken from the property, so a missing path is saved as
				// "".
				if (value == 6) //Background App
					SaveSettingToRegSz(str3FlickUpActionPath, "Gesture", str3FlickUpActionPathRegName);
			}
		}
		#endregion

		#region 3FlickDownAction
		private const string str3FlickDownActionPathRegName = "3PanDownSettingEx";
		private string _str3FlickDownActionPath;
		public string str3FlickDownActionPath
		{
			get
			{
				if (_str3FlickDownActionPath != null)
					return _str3FlickDownActionPath;
				else
					return "";
			}
			set
			{
				_str3FlickDownActionPath = value;
			}
		}

		private const string str3FlickDownActionRegName = "3PanDownFunc";
		private const string str3FlickDownEnableRegName = "Enable3PanDown";
		private int _n3FlickDownAction;
		private bool _b3FlickDownEnable;

		/// <summary>
		/// Same three reads and fallbacks as Get3FlickUpActionFromReg, using the 3PanDown values.
		/// </summary>
		public void Get3FlickDownActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str3FlickDownActionRegName);
			_n3FlickDownAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 3PanDownFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str3FlickDownEnableRegName);
			_b3FlickDownEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable3PanDown");

			_str3FlickDownActionPath = GetSettingFromRegSz(1, "Gesture", str3FlickDownActionPathRegName);
			Debug.WriteLineIf(_str3FlickDownActionPath == null, "Read registry error 3PanDownSettingEx");
		}

		public int n3FlickDownAction
		{
			get
			{
				if (_b3FlickDownEnable == false)
					return 0;
				return _n3FlickDownAction;
			}
			set
			{
				// Same write order as the upward gesture: action, then the derived enable flag,
				// then the path for value 6.
				if (_n3FlickDownAction != value)
				{
					_n3FlickDownAction = value;
					SaveSettingToReg(_n3FlickDownAction, "Gesture", str3FlickDownActionRegName);
				}

				if (_b3FlickDownEnable != (_n3FlickDownAction != 0 ? true : false))
				{
					_b3FlickDownEnable = _n3FlickDownAction != 0 ? true : false;
					SaveSettingToReg(_b3FlickDownEnable ? 1 : 0, "Gesture", str3FlickDownEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str3FlickDownActionPath, "Gesture", str3FlickDownActionPathRegName);
			}
		}
		#endregion

		#region 3FlickLeftAction
		private const string str3FlickLeftActionPathRegName = "3PanLeftSettingEx";
		private string _str3FlickLeftActionPath;
		public string str3FlickLeftActionPath
		{
			get
			{
				if (_str3FlickLeftActionPath != null)
					return _str3FlickLeftActionPath;
				else
					return "";
			}
			set
			{
				_str3FlickLeftActionPath = value;
			}
		}

		private const string str3FlickLeftActionRegName = "3PanLeftFunc";
		private const string str3FlickLeftEnableRegName = "Enable3PanLeft";
		private int _n3FlickLeftAction;
		private bool _b3FlickLeftEnable;

		/// <summary>
		/// Same reads as the upward gesture, using the 3PanLeft values; a null enable read counts
		/// as enabled.
		/// </summary>
		public void Get3FlickLeftActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str3FlickLeftActionRegName);
			_n3FlickLeftAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 3PanLeftFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str3FlickLeftEnableRegName);
			_b3FlickLeftEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable3PanLeft");

			_str3FlickLeftActionPath = GetSettingFromRegSz(1, "Gesture", str3FlickLeftActionPathRegName);
			Debug.WriteLineIf(_str3FlickLeftActionPath == null, "Read registry error 3PanLeftSettingEx");
		}

		public int n3FlickLeftAction
		{
			get
			{
				if (_b3FlickLeftEnable == false)
					return 0;
				return _n3FlickLeftAction;
			}
			set
			{
				// Same write rules as the upward gesture, using the 3PanLeft values.
				if (_n3FlickLeftAction != value)
				{
					_n3FlickLeftAction = value;
					SaveSettingToReg(_n3FlickLeftAction, "Gesture", str3FlickLeftActionRegName);
				}

				if (_b3FlickLeftEnable != (_n3FlickLeftAction != 0 ? true : false))
				{
					_b3FlickLeftEnable = _n3FlickLeftAction != 0 ? true : false;
					SaveSettingToReg(_b3FlickLeftEnable ? 1 : 0, "Gesture", str3FlickLeftEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str3FlickLeftActionPath, "Gesture", str3FlickLeftActionPathRegName);
			}
		}
		#endregion

		#region 3FlickRightAction
		private const string str3FlickRightActionPathRegName = "3PanRightSettingEx";
		private string _str3FlickRightActionPath;
		public string str3FlickRightActionPath
		{
			get
			{
				if (_str3FlickRightActionPath != null)
					return _str3FlickRightActionPath;
				else
					return "";
			}
			set
			{
				_str3FlickRightActionPath = value;
			}
		}

		private const string str3FlickRightActionRegName = "3PanRightFunc";
		private const string str3FlickRightEnableRegName = "Enable3PanRight";
		private int _n3FlickRightAction;
		private bool _b3FlickRightEnable;

		/// <summary>
		/// Same reads as the upward gesture, using the 3PanRight values.
		/// </summary>
		public void Get3FlickRightActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str3FlickRightActionRegName);
			_n3FlickRightAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 3PanRightFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str3FlickRightEnableRegName);
			_b3FlickRightEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable3PanRight");

			_str3FlickRightActionPath = GetSettingFromRegSz(1, "Gesture", str3FlickRightActionPathRegName);
			Debug.WriteLineIf(_str3FlickRightActionPath == null, "Read registry error 3PanRightSettingEx");
		}

		public int n3FlickRightAction
		{
			get
			{
				if (_b3FlickRightEnable == false)
					return 0;
				return _n3FlickRightAction;
			}
			set
			{
				// Same write rules as the upward gesture, using the 3PanRight values.
				if (_n3FlickRightAction != value)
				{
					_n3FlickRightAction = value;
					SaveSettingToReg(_n3FlickRightAction, "Gesture", str3FlickRightActionRegName);
				}

				if (_b3FlickRightEnable != (_n3FlickRightAction != 0 ? true : false))
				{
					_b3FlickRightEnable = _n3FlickRightAction != 0 ? true : false;
					SaveSettingToReg(_b3FlickRightEnable ? 1 : 0, "Gesture", str3FlickRightEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str3FlickRightActionPath, "Gesture", str3FlickRightActionPathRegName);
			}
		}
		#endregion

		#region 3PressAction
		private const string str3PressActionPathRegName = "3TapSettingEx";
		private string _str3PressActionPath;
		public string str3PressActionPath
		{
			get
			{
				if (_str3PressActionPath != null)
					return _str3PressActionPath;
				else
					return "";
			}
			set
			{
				_str3PressActionPath = value;
			}
		}

		private const string str3PressActionRegName = "3TapFunc";
		private const string str3PressEnableRegName = "Enable3Tap";
		private int _n3PressAction;
		private bool _b3PressEnable;

		/// <summary>
		/// The three-finger press uses the 3Tap values with the same action, enable and path scheme
		/// as the flicks.
		/// </summary>
		public void Get3PressActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str3PressActionRegName);
			_n3PressAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 3TapFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str3PressEnableRegName);
			_b3PressEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable3Tap");

			_str3PressActionPath = GetSettingFromRegSz(1, "Gesture", str3PressActionPathRegName);
			Debug.WriteLineIf(_str3PressActionPath == null, "Read registry error 3TapSettingEx");
		}

		public int n3PressAction
		{
			get
			{
				if (_b3PressEnable == false)
					return 0;
				return _n3PressAction;
			}
			set
			{
				// Same write rules as the flicks; the path in 3TapSettingEx is saved only for
				// value 6.
				if (_n3PressAction != value)
				{
					_n3PressAction = value;
					SaveSettingToReg(_n3PressAction, "Gesture", str3PressActionRegName);
				}

				if (_b3PressEnable != (_n3PressAction != 0 ? true : false))
				{
					_b3PressEnable = _n3PressAction != 0 ? true : false;
					SaveSettingToReg(_b3PressEnable ? 1 : 0, "Gesture", str3PressEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str3PressActionPath, "Gesture", str3PressActionPathRegName);
			}
		}
		#endregion

		#region 4FlicksAction
		private const string str4FlicksActionRegName = "4PanFunc";
		private const string str4FlicksEnableRegName = "Enable4Pan";
		private int _n4FlicksAction;
		private bool _b4FlicksEnable;

		/// <summary>
		/// The four-finger flick has no path string, only the action number and its enable flag.
		/// </summary>
		public void Get4FlicksActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str4FlicksActionRegName);
			_n4FlicksAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 4PanFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str4FlicksEnableRegName);
			_b4FlicksEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable4Pan");
		}

		public int n4FlicksAction
		{
			get
			{
				if (_b4FlicksEnable == false)
					return 0;
				return _n4FlicksAction;
			}
			set
			{
				// Same change-only writes as the three-finger flick setter, using the 4Pan values.
				if (_n4FlicksAction != value)
				{
					_n4FlicksAction = value;
					SaveSettingToReg(_n4FlicksAction, "Gesture", str4FlicksActionRegName);
				}

				if (_b4FlicksEnable != (_n4FlicksAction != 0 ? true : false))
				{
					_b4FlicksEnable = _n4FlicksAction != 0 ? true : false;
					SaveSettingToReg(_b4FlicksEnable ? 1 : 0, "Gesture", str4FlicksEnableRegName);
				}
			}
		}
		#endregion

		#region 4FlickUpAction
		private const string str4FlickUpActionPathRegName = "4PanUpSettingEx";
		private string _str4FlickUpActionPath;
		public string str4FlickUpActionPath
		{
			get
			{
				if (_str4FlickUpActionPath != null)
					return _str4FlickUpActionPath;
				else
					return "";
			}
			set
			{
				_str4FlickUpActionPath = value;
			}
		}

		private const string str4FlickUpActionRegName = "4PanUpFunc";
		private const string str4FlickUpEnableRegName = "Enable4PanUp";
		private int _n4FlickUpAction;
		private bool _b4FlickUpEnable;

		/// <summary>
		/// Same reads as the three-finger upward gesture, using the 4PanUp values.
		/// </summary>
		public void Get4FlickUpActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str4FlickUpActionRegName);
			_n4FlickUpAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 4PanUpFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str4FlickUpEnableRegName);
			_b4FlickUpEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable4PanUp");

			_str4FlickUpActionPath = GetSettingFromRegSz(1, "Gesture", str4FlickUpActionPathRegName);
			Debug.WriteLineIf(_str4FlickUpActionPath == null, "Read registry error 4PanUpSettingEx");
		}

		public int n4FlickUpAction
		{
			get
			{
				if (_b4FlickUpEnable == false)
					return 0;
				return _n4FlickUpAction;
			}
			set
			{
				// Same write rules and path handling as the three-finger upward gesture.
				if (_n4FlickUpAction != value)
				{
					_n4FlickUpAction = value;
					SaveSettingToReg(_n4FlickUpAction, "Gesture", str4FlickUpActionRegName);
				}

				if (_b4FlickUpEnable != (_n4FlickUpAction != 0 ? true : false))
				{
					_b4FlickUpEnable = _n4FlickUpAction != 0 ? true : false;
					SaveSettingToReg(_b4FlickUpEnable ? 1 : 0, "Gesture", str4FlickUpEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str4FlickUpActionPath, "Gesture", str4FlickUpActionPathRegName);
			}
		}
		#endregion

		#region 4FlickDownAction
		private const string str4FlickDownActionPathRegName = "4PanDownSettingEx";
		private string _str4FlickDownActionPath;
		public string str4FlickDownActionPath
		{
			get
			{
				if (_str4FlickDownActionPath != null)
					return _str4FlickDownActionPath;
				else
					return "";
			}
			set
			{
				_str4FlickDownActionPath = value;
			}
		}

		private const string str4FlickDownActionRegName = "4PanDownFunc";
		private const string str4FlickDownEnableRegName = "Enable4PanDown";
		private int _n4FlickDownAction;
		private bool _b4FlickDownEnable;

		/// <summary>
		/// Same reads as the three-finger gestures, using the 4PanDown values.
		/// </summary>
		public void Get4FlickDownActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str4FlickDownActionRegName);
			_n4FlickDownAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 4PanDownFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str4FlickDownEnableRegName);
			_b4FlickDownEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable4PanDown");

			_str4FlickDownActionPath = GetSettingFromRegSz(1, "Gesture", str4FlickDownActionPathRegName);
			Debug.WriteLineIf(_str4FlickDownActionPath == null, "Read registry error 4PanDownSettingEx");
		}

		public int n4FlickDownAction
		{
			get
			{
				if (_b4FlickDownEnable == false)
					return 0;
				return _n4FlickDownAction;
			}
			set
			{
				// Same write rules and path handling, using the 4PanDown values.
				if (_n4FlickDownAction != value)
				{
					_n4FlickDownAction = value;
					SaveSettingToReg(_n4FlickDownAction, "Gesture", str4FlickDownActionRegName);
				}

				if (_b4FlickDownEnable != (_n4FlickDownAction != 0 ? true : false))
				{
					_b4FlickDownEnable = _n4FlickDownAction != 0 ? true : false;
					SaveSettingToReg(_b4FlickDownEnable ? 1 : 0, "Gesture", str4FlickDownEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str4FlickDownActionPath, "Gesture", str4FlickDownActionPathRegName);
			}
		}
		#endregion

		#region 4FlickLeftAction
		private const string str4FlickLeftActionPathRegName = "4PanLeftSettingEx";
		private string _str4FlickLeftActionPath;
		public string str4FlickLeftActionPath
		{
			get
			{
				if (_str4FlickLeftActionPath != null)
					return _str4FlickLeftActionPath;
				else
					return "";
			}
			set
			{
				_str4FlickLeftActionPath = value;
			}
		}

		private const string str4FlickLeftActionRegName = "4PanLeftFunc";
		private const string str4FlickLeftEnableRegName = "Enable4PanLeft";
		private int _n4FlickLeftAction;
		private bool _b4FlickLeftEnable;

		/// <summary>
		/// Same reads as the three-finger gestures, using the 4PanLeft values.
		/// </summary>
		public void Get4FlickLeftActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str4FlickLeftActionRegName);
			_n4FlickLeftAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 4PanLeftFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str4FlickLeftEnableRegName);
			_b4FlickLeftEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable4PanLeft");

			_str4FlickLeftActionPath = GetSettingFromRegSz(1, "Gesture", str4FlickLeftActionPathRegName);
			Debug.WriteLineIf(_str4FlickLeftActionPath == null, "Read registry error 4PanLeftSettingEx");
		}

		public int n4FlickLeftAction
		{
			get
			{
				if (_b4FlickLeftEnable == false)
					return 0;
				return _n4FlickLeftAction;
			}
			set
			{
				// Same write rules and path handling, using the 4PanLeft values.
				if (_n4FlickLeftAction != value)
				{
					_n4FlickLeftAction = value;
					SaveSettingToReg(_n4FlickLeftAction, "Gesture", str4FlickLeftActionRegName);
				}

				if (_b4FlickLeftEnable != (_n4FlickLeftAction != 0 ? true : false))
				{
					_b4FlickLeftEnable = _n4FlickLeftAction != 0 ? true : false;
					SaveSettingToReg(_b4FlickLeftEnable ? 1 : 0, "Gesture", str4FlickLeftEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str4FlickLeftActionPath, "Gesture", str4FlickLeftActionPathRegName);
			}
		}
		#endregion

		#region 4FlickRightAction
		private const string str4FlickRightActionPathRegName = "4PanRightSettingEx";
		private string _str4FlickRightActionPath;
		public string str4FlickRightActionPath
		{
			get
			{
				if (_str4FlickRightActionPath != null)
					return _str4FlickRightActionPath;
				else
					return "";
			}
			set
			{
				_str4FlickRightActionPath = value;
			}
		}

		private const string str4FlickRightActionRegName = "4PanRightFunc";
		private const string str4FlickRightEnableRegName = "Enable4PanRight";
		private int _n4FlickRightAction;
		private bool _b4FlickRightEnable;

		/// <summary>
		/// Same reads as the three-finger gestures, using the 4PanRight values.
		/// </summary>
		public void Get4FlickRightActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str4FlickRightActionRegName);
			_n4FlickRightAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 4PanRightFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str4FlickRightEnableRegName);
			_b4FlickRightEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable4PanRight");

			_str4FlickRightActionPath = GetSettingFromRegSz(1, "Gesture", str4FlickRightActionPathRegName);
			Debug.WriteLineIf(_str4FlickRightActionPath == null, "Read registry error 4PanRightSettingEx");
		}

		public int n4FlickRightAction
		{
			get
			{
				if (_b4FlickRightEnable == false)
					return 0;
				return _n4FlickRightAction;
			}
			set
			{
				// Same write rules and path handling, using the 4PanRight values.
				if (_n4FlickRightAction != value)
				{
					_n4FlickRightAction = value;
					SaveSettingToReg(_n4FlickRightAction, "Gesture", str4FlickRightActionRegName);
				}

				if (_b4FlickRightEnable != (_n4FlickRightAction != 0 ? true : false))
				{
					_b4FlickRightEnable = _n4FlickRightAction != 0 ? true : false;
					SaveSettingToReg(_b4FlickRightEnable ? 1 : 0, "Gesture", str4FlickRightEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str4FlickRightActionPath, "Gesture", str4FlickRightActionPathRegName);
			}
		}
		#endregion

		#region 4PressAction
		private const string str4PressActionPathRegName = "4TapSettingEx";
		private string _str4PressActionPath;
		public string str4PressActionPath
		{
			get
			{
				if (_str4PressActionPath != null)
					return _str4PressActionPath;
				else
					return "";
			}
			set
			{
				_str4PressActionPath = value;
			}
		}

		private const string str4PressActionRegName = "4TapFunc";
		private const string str4PressEnableRegName = "Enable4Tap";
		private int _n4PressAction;
		private bool _b4PressEnable;

		/// <summary>
		/// The four-finger press uses the 4Tap values with the same scheme as the three-finger
		/// press.
		/// </summary>
		public void Get4PressActionFromReg()
		{
			int? result = GetNullableSettingFromReg(0, "Gesture", str4PressActionRegName);
			_n4PressAction = result ?? 0;
			Debug.WriteLineIf(result == null, "Read registry error 4TapFunc");

			result = GetNullableSettingFromReg(0, "Gesture", str4PressEnableRegName);
			_b4PressEnable = result != 0 ? true : false;
			Debug.WriteLineIf(result == null, "Read registry error Enable4Tap");

			_str4PressActionPath = GetSettingFromRegSz(1, "Gesture", str4PressActionPathRegName);
			Debug.WriteLineIf(_str4PressActionPath == null, "Read registry error 4TapSettingEx");
		}

		public int n4PressAction
		{
			get
			{
				if (_b4PressEnable == false)
					return 0;
				return _n4PressAction;
			}
			set
			{
				// Same write rules as the three-finger press, using the 4Tap values.
				if (_n4PressAction != value)
				{
					_n4PressAction = value;
					SaveSettingToReg(_n4PressAction, "Gesture", str4PressActionRegName);
				}

				if (_b4PressEnable != (_n4PressAction != 0 ? true : false))
				{
					_b4PressEnable = _n4PressAction != 0 ? true : false;
					SaveSettingToReg(_b4PressEnable ? 1 : 0, "Gesture", str4PressEnableRegName);
				}

				if (value == 6) //Background App
					SaveSettingToRegSz(str4PressActionPath, "Gesture", str4PressActionPathRegName);
			}
		}
		#endregion

		#region TouchGuard Level
		private static string strTouchGuardSettingRegName = "TouchGuardLevel";
		private int _nTouchGuardSetting;

		public void GetTouchGuardSettingFromReg()
		{
			// Reads Touchguard\TouchGuardLevel as a raw number; a failed read leaves the cached
			// level unchanged, and no default is applied.
			int result = GetSettingFromReg(0, "Touchguard", strTouchGuardSettingRegName);

			if (result != -1)
				SetTouchGuardSetting(result);
		}
		public void SetTouchGuardSetting(int value)
		{
			_nTouchGuardSetting = value;
		}

		public int nTouchGuardSetting
		{
			get
			{
				return _nTouchGuardSetting;
			}
			set
			{
				// The level is written only when it differs from the cache, so assigning the same
				// level again makes no registry call.
				if (_nTouchGuardSetting != value)
				{
					_nTouchGuardSetting = value;
					SaveSettingToReg(_nTouchGuardSetting, "Touchguard", strTouchGuardSettingRegName);

				}
			}
		}

		#endregion

	}
}
