// Stand-in for Android's Android.Views: View, the activity's Window and the flags the game sets on them.
using System;
using Android.Content;

namespace Android.Views
{
	[Flags]
	public enum SystemUiFlags
	{
		Fullscreen = 4
	}

	public enum StatusBarVisibility
	{
		Visible = 0
	}

	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4
	}

	public class View : IDisposable
	{
		private float x;
		private float y;

		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; private set; }

		public StatusBarVisibility SystemUiVisibility { get; set; }

		public ViewStates Visibility { get; set; }

		/// <summary>
		/// Only stores the value here; Android moves the view on screen.
		/// </summary>
		public void SetX(float x)
		{
			this.x = x;
		}

		public void SetY(float y)
		{
			this.y = y;
		}

		public void Dispose()
		{
		}
	}

	public class Window
	{
		public Window(Context context)
		{
			DecorView = new View(context);
		}

		public View DecorView { get; private set; }
	}
}
