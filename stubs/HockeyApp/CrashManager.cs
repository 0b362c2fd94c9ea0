// Stand-in for HockeyApp's HockeyApp.Android.CrashManager: crash reporting, which here only says it was registered.
using System;
using Android.Content;

namespace HockeyApp.Android
{
	public static class CrashManager
	{
		public static void Register(Context context)
		{
			Console.WriteLine("CrashManager: registered (" + context.PackageName + ")");
		}
	}
}
