using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TalraVex._9xx
{
	/// <summary>
	/// The window's data context; each setter raises a change only when the value changes, and
	/// MainWindow sends each raised change to the driver and saves it.
	/// </summary>
	public class MainViewModel : NotifyPropertyChanged
	{
		public MainViewModel()
		{
			// One item for each BtnActionType member, in order; Value is the member's number.
			ButtonActionItems = Enum.GetValues(typeof(BtnActionType)).Cast<BtnActionType>()
				.Select(type => new BtnActionItem { ActionType = type, Value = (int)type, Text = type.ToString().Replace('_', ' ') })
				.ToList();

			// All three selections are set before the first change arrives, because each button
			// handler sends the Value of all three.
			_LeftBtnAction = ButtonActionItems[(int)BtnActionType.Primary_Click];
			_MiddleBtnAction = ButtonActionItems[(int)BtnActionType.Middle_Click];
			_RightBtnAction = ButtonActionItems[(int)BtnActionType.Secondary_Click];
		}

		public List<BtnActionItem> ButtonActionItems { get; private set; }

		/// <summary>
		/// Stores the value and raises its change only when it differs from the one held.
		/// </summary>
		private void SetValue<T>(ref T field, T value, Expression<Func<T>> propertyExpression)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return;
			field = value;
			RaisePropertyChanged(propertyExpression);
		}

		private int _PointerSpeedValue;
		public int PointerSpeedValue
		{
			get { return _PointerSpeedValue; }
			set { SetValue(ref _PointerSpeedValue, value, () => PointerSpeedValue); }
		}

		private int _TouchTapSpeedValue;
		public int TouchTapSpeedValue
		{
			get { return _TouchTapSpeedValue; }
			set { SetValue(ref _TouchTapSpeedValue, value, () => TouchTapSpeedValue); }
		}

		private bool _IsEnableTapSelect;
		public bool IsEnableTapSelect
		{
			get { return _IsEnableTapSelect; }
			set { SetValue(ref _IsEnableTapSelect, value, () => IsEnableTapSelect); }
		}

		private bool _IsEnableDrag;
		public bool IsEnableDrag
		{
			get { return _IsEnableDrag; }
			set { SetValue(ref _IsEnableDrag, value, () => IsEnableDrag); }
		}

		private BtnActionItem _LeftBtnAction;
		public BtnActionItem LeftBtnAction
		{
			get { return _LeftBtnAction; }
			set { SetValue(ref _LeftBtnAction, value, () => LeftBtnAction); }
		}

		private BtnActionItem _MiddleBtnAction;
		public BtnActionItem MiddleBtnAction
		{
			get { return _MiddleBtnAction; }
			set { SetValue(ref _MiddleBtnAction, value, () => MiddleBtnAction); }
		}

		private BtnActionItem _RightBtnAction;
		public BtnActionItem RightBtnAction
		{
			get { return _RightBtnAction; }
			set { SetValue(ref _RightBtnAction, value, () => RightBtnAction); }
		}

		private string _DriverVersion;
		public string DriverVersion
		{
			get { return _DriverVersion; }
			set { SetValue(ref _DriverVersion, value, () => DriverVersion); }
		}

		private string _FirmwareVersion;
		public string FirmwareVersion
		{
			get { return _FirmwareVersion; }
			set { SetValue(ref _FirmwareVersion, value, () => FirmwareVersion); }
		}
	}
}
