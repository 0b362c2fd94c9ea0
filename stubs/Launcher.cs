// Stand-in for Android's start of the app: the program's entry point creates the main activity and drives it through
// its life cycle. On the desktop Game.Run() returns only when the window closes, so OnCreate returns then.
using CellCrush.Droid;

namespace CellCrush
{
	public static class Launcher
	{
		public static void Main()
		{
			var activity = new MainActivity();
			activity.PerformCreate(null);
			activity.PerformPause();
			activity.PerformDestroy();
		}
	}
}
