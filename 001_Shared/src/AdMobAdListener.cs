using Android.Gms.Ads;

namespace Shared
{
	public class AdMobAdListener : AdListener
	{
		public delegate void AdLoadedEvent ();
		public delegate void AdOpenedEvent ();
		public delegate void AdClosedEvent ();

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
	}	
}
