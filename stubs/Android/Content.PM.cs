// Stand-in for Android's Android.Content.PM: the enums of the [Activity] attribute (values as Android's).
using System;

namespace Android.Content.PM
{
	public enum LaunchMode
	{
		SingleInstance = 3
	}

	public enum ScreenOrientation
	{
		SensorPortrait = 7
	}

	[Flags]
	public enum ConfigChanges
	{
		Keyboard = 0x10,
		KeyboardHidden = 0x20,
		Orientation = 0x80
	}
}
