// Stand-in for Android's Android.OS.Bundle: the saved state handed to Activity.OnCreate (always null here).
namespace Android.OS
{
	public class Bundle
	{
	}
}
