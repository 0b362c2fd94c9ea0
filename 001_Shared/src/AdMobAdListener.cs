/*
 * Turns the ads library's AdListener callbacks into plain C# events. Each override raises its
 * matching event only when a handler is attached, then still calls the base implementation.
 */
using Android.Gms.Ads;

namespace Shared
{
	public class AdMobAdListener : AdListener
	{
		public delegate void AdLoadedEvent ();
		public delegate void AdOpenedEvent ();
		public delegate void AdClosedEvent ();
		public delegate void AdFailedToLoadEvent ();

		/// <summary>
		///   AdLoaded event.
		/// </summary>
		public event AdLoadedEvent AdLoaded;
		/// <summary>
		/// AdOpened event.
		/// </summary>
		public event AdOpenedEvent AdOpened;
		/// <summary>
		/// AdClosed event.
		/// </summary>
		public event AdClosedEvent AdClosed;
		/// <summary>
		/// AdFailedToLoad event.
		/// </summary>
		public event AdFailedToLoadEvent AdFailedToLoad;

		public AdMobAdListener ()
		{
		}

		public override void OnAdLoaded ()
		{
			if (AdLoaded != null) {
				AdLoaded ();
			}
			base.OnAdLoaded ();
		}

		public override void OnAdOpened ()
		{
			if (AdOpened != null) {
				AdOpened ();
			}
			base.OnAdOpened ();
		}

		public override void OnAdClosed ()
		{
			if (AdClosed != null) {
				AdClosed ();
			}
			base.OnAdClosed ();
		}

		/// <summary>
		/// The error code goes only to the base call; AdFailedToLoad handlers get no arguments, so
		/// they cannot tell one failure from another.
		/// </summary>
		public override void OnAdFailedToLoad (int errorCode)
		{
			if (AdFailedToLoad != null) {
				AdFailedToLoad ();
			}
			base.OnAdFailedToLoad (errorCode);
		}
	}	
}
