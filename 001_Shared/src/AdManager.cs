/*
 * Shows banner and interstitial ads over the game's Android layout, holding one AdView and one
 * InterstitialAd in static fields. Ready must run first, since it stores the context, banner size
 * and position that the request methods read. A banner is created once, reloaded on each request
 * and added to MainActivity.MainLayout only on its first successful load, and DisposeBannerAd
 * removes and releases it. An interstitial request sets a busy flag, starts loading and polls
 * until the ad is loaded, then shows it, while the listener clears the flag on close or load
 * failure.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Ads;
using Android.Graphics;
using Android.Views;
using CellCrush.Droid;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;

namespace Shared
{
    public static class AdManager
    {
        const string BannerId = "ca-app-pub-0000000000000000/0000000000";
        const string InterstitialId = "ca-app-pub-0000000000000000/0000000000";
        /// <summary>
        /// True once the banner view has been added to the layout. It stops the view from being
        /// added twice and tells DisposeBannerAd whether the view must be removed.
        /// </summary>
        static bool isBannerVisible;
        /// <summary>
        /// Also serves as an in-progress flag: it is set before loading, polled by
        /// ShowInterstitial, and cleared when the ad closes or fails to load.
        /// </summary>
        static bool isInterstitialVisible;
        static AdSize size;
        static Vector2 position;
        static Context context;
        static AdView bannerAd;
        static InterstitialAd interstitialAd;

        public static void RequestBannerAd()
        {
            if (bannerAd == null)
            {
                // Centers the banner horizontally on position.X and shifts Y up by half the screen
                // height. For position (540, 1800), a 320 px wide banner and a 1920 px device
                // height, this gives (380, 840).
                var bannerPosition = new PointF(position.X - size.GetWidthInPixels(context) / 2, position.Y - Screen.DeviceHeight / 2f);

                bannerAd = new AdView(context);
                bannerAd.AdSize = size;
                bannerAd.SetX(bannerPosition.X);
                bannerAd.SetY(bannerPosition.Y);
                bannerAd.AdUnitId = BannerId;
                var adListener = new AdMobAdListener();
                adListener.AdLoaded += () =>
                {
                    if (bannerAd != null && !isBannerVisible)
                    {
                        MainActivity.MainLayout.AddView(bannerAd);
                        bannerAd.Visibility = ViewStates.Visible;
                        isBannerVisible = true;
                    }
                };

                bannerAd.AdListener = adListener;
            }

            // Runs on every call, so a second request reuses the existing view and only loads a
            // new ad.
            var request = new AdRequest.Builder();
            bannerAd.LoadAd(request.Build());
        }

        public static void DisposeBannerAd()
        {
            if (bannerAd != null)
            {
                if (isBannerVisible)
                {
                    bannerAd.Visibility = ViewStates.Invisible;
                    MainActivity.MainLayout.RemoveView(bannerAd);
                    bannerAd.Destroy();
                    isBannerVisible = false;
                }

                bannerAd.Dispose();
                bannerAd = null;
            }
        }

        public static void RequestInterstitialAd()
        {
            // A request is ignored while one is still loading or showing.
            if (isInterstitialVisible)
                return;

            if (interstitialAd == null)
            {
                interstitialAd = new InterstitialAd(context);
                interstitialAd.AdUnitId = InterstitialId;
                var adListener = new AdMobAdListener();
                adListener.AdClosed += () =>
                {
                    interstitialAd.Dispose();
                    interstitialAd = null;
                    isInterstitialVisible = false;
                };
                adListener.AdFailedToLoad += () =>
                {
                    isInterstitialVisible = false;
                };

                interstitialAd.AdListener = adListener;
            }

            isInterstitialVisible = true;
            var request = new AdRequest.Builder();
            interstitialAd.LoadAd(request.Build());
            ShowInterstitial();
        }

        private static async void ShowInterstitial()
        {
            while (true)
            {
                // Checks every 100 ms. A load failure clears the flag and ends the wait without
                // showing anything.
                await Task.Delay(100);

                if (!isInterstitialVisible)
                    return;

                if (interstitialAd.IsLoaded)
                    break;
            }

            interstitialAd.Show();
        }

        private static void Ready(AdSize adSize, Vector2 adPosition)
        {
            size = adSize;
            position = adPosition;
            isBannerVisible = false;
            isInterstitialVisible = false;
        }

        public static void Ready(AdSize size, Vector2 position, Context context)
        {
            AdManager.context = context;
            Ready(size, position);
        }

        public static void ResumeAd()
        {
            if (bannerAd != null)
                bannerAd.Resume();
        }

        public static void PauseAd()
        {
            if (bannerAd != null)
                bannerAd.Pause();
        }

        public static void DestroyAd()
        {
            if (bannerAd != null)
                bannerAd.Destroy();
        }
    }
}
