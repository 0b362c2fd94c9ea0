// Stand-in for Android's Android.Widget.FrameLayout: a view holding other views (the game's, then the banner ad).
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	public class FrameLayout : View
	{
		private readonly List<View> children = new List<View>();

		public FrameLayout(Context context)
			: base(context)
		{
		}

		public void AddView(View child)
		{
			// On DesktopGL the game has no View of its own (its service lookup gives null): nothing to add then.
			if (child != null)
				children.Add(child);
		}

		public void RemoveView(View child)
		{
			children.Remove(child);
		}
	}
}
