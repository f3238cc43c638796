using UnityEngine;

//axis types for camera
public enum AxisTypes
{
	Horizontal,
	Vertical,
	DPadH,
	DPadV,
	none,
}

//analog types for thrusters (we need to reverse left and right due to ouya specifics)
public enum AnalogTypes
{
	Left, 
	Right,
	DPad,
	LTRT,
	none,
}

//joystick types for setting icons and switching controls/bindings
public enum JoystickType
{
	ps3, 
	ps2, 
	xbox, 
	ouya,
	usb,
	none
}
