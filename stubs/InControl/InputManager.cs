// Stand-in for the gamepad library: InputManager's device list, InputDevice and its two control
// types. Gamepads are devices; the host and the tests attach them and set their state.
using System.Collections.Generic;

namespace InControl
{
	public static class InputManager
	{
		public static readonly List<InputDevice> Devices = new List<InputDevice>();
	}

	/// <summary>
	/// One analog value, read as a float.
	/// </summary>
	public class OneAxisInputControl
	{
		public float Value;
		public static implicit operator float( OneAxisInputControl control ) { return control.Value; }
	}

	public class InputControl : OneAxisInputControl { }

	public class InputDevice
	{
		public readonly OneAxisInputControl DPadX = new OneAxisInputControl();
		public readonly OneAxisInputControl DPadY = new OneAxisInputControl();
		public readonly InputControl Action1 = new InputControl();
		public readonly InputControl Action3 = new InputControl();
	}
}
