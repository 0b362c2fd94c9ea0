/*
 * Android entry activity that runs the game fullscreen in portrait and forwards its lifecycle
 * events to the ad manager. OnCreate hides the status bar, puts the game's view into a static
 * FrameLayout, starts the game and then registers crash reporting.
 */
using Android.App;
using Android.Content.PM;
using HockeyApp.Android;
using Microsoft.Xna.Framework;
using Android.Widget;
using Android.Views;
using Shared;

namespace CellCrush.Droid
{
	/// <summary>
	/// Single-instance launch, and orientation and keyboard changes are handled without recreating
	/// the activity.
	/// </summary>
	[Activity(
		Label = "Cell Crush",
		MainLauncher = true,
		Icon = "@drawable/icon",
		Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen",
		AlwaysRetainTaskState = true,
		LaunchMode = LaunchMode.SingleInstance,
		ScreenOrientation = ScreenOrientation.SensorPortrait,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
	public class MainActivity : AndroidGameActivity
	{
		/// <summary>
		/// Static, so code outside this activity can reach the layout that holds the game view.
		/// </summary>
		public static FrameLayout MainLayout
		{
			get;
			set;
		}

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Hide status bar
			SystemUiFlags uiOptions = SystemUiFlags.Fullscreen;
			View decorView = Window.DecorView;
			decorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;

			var game = new MainGame();
			MainLayout = new FrameLayout(this);

			// Gets the view the MonoGame game registers in its services and adds it to the layout.
			View gameView = (View)game.Services.GetService(typeof(View));
			MainLayout.AddView(gameView);

			SetContentView(MainLayout);
			game.Run();

			CrashManager.Register(this);
		}

		/// <summary>
		/// Each lifecycle override notifies AdManager before calling the base method.
		/// </summary>
		protected override void OnResume()
		{
			AdManager.ResumeAd();
			base.OnResume();
		}

		protected override void OnPause()
		{
			AdManager.PauseAd();
			base.OnPause();
		}

		protected override void OnDestroy()
		{
			AdManager.DestroyAd();
			base.OnDestroy();
		}
	}
}
