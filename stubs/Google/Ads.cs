// Stand-in for Google's Android.Gms.Ads (AdMob): banner and interstitial ads with no network. An ad "loads" at
// once and reports it through its AdListener; each load, show, pause, resume and destroy is one console line.
using System;
using Android.Content;
using Android.Views;
using Microsoft.Xna.Framework.Graphics;

namespace Android.Gms.Ads
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();

		private AdSize()
		{
		}

		// A smart banner spans the screen's width.
		public int GetWidthInPixels(Context context)
		{
			return GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
		}

		// A smart banner is 32, 50 or 90 dp high for a screen up to 400, up to 720 or over 720 dp high. Desktop screens
		// are near Android's baseline density (160 dpi, mdpi), where 1 dp = 1 px.
		public int GetHeightInPixels(Context context)
		{
			int screenHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
			if (screenHeight <= 400)
				return 32;
			return screenHeight <= 720 ? 50 : 90;
		}
	}

	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public abstract class AdListener
	{
		public virtual void OnAdLoaded()
		{
		}

		public virtual void OnAdOpened()
		{
		}

		public virtual void OnAdClosed()
		{
		}

		public virtual void OnAdFailedToLoad(int errorCode)
		{
		}
	}

	public class AdView : View
	{
		public AdView(Context context)
			: base(context)
		{
		}

		public AdSize AdSize { get; set; }

		public string AdUnitId { get; set; }

		public AdListener AdListener { get; set; }

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("AdView: ad loaded (" + AdUnitId + ")");
			AdListener?.OnAdLoaded();
		}

		public void Pause()
		{
			Console.WriteLine("AdView: paused (" + AdUnitId + ")");
		}

		public void Resume()
		{
			Console.WriteLine("AdView: resumed (" + AdUnitId + ")");
		}

		public void Destroy()
		{
			Console.WriteLine("AdView: destroyed (" + AdUnitId + ")");
		}
	}

	public class InterstitialAd : IDisposable
	{
		public InterstitialAd(Context context)
		{
		}

		public string AdUnitId { get; set; }

		public AdListener AdListener { get; set; }

		public bool IsLoaded { get; private set; }

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
			Console.WriteLine("InterstitialAd: ad loaded (" + AdUnitId + ")");
			AdListener?.OnAdLoaded();
		}

		// An interstitial covers the screen until closed; here it is opened and closed at once, and used up.
		public void Show()
		{
			if (!IsLoaded)
				return;
			IsLoaded = false;
			Console.WriteLine("InterstitialAd: ad shown (" + AdUnitId + ")");
			AdListener?.OnAdOpened();
			AdListener?.OnAdClosed();
		}

		public void Dispose()
		{
		}
	}
}
