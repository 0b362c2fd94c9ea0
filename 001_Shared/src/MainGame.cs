/*
 * Sets up a full-screen portrait back buffer at the display's size and a fixed 30 fps time step.
 * It then readies the resource, scene, audio and ad managers, counts the launch, and creates the
 * splash scene. Each frame, update and draw are handed to SceneManager, and on dispose the current
 * scene is disposed according to its type.
 */
using System;
using CellCrush.Droid;
using WeldeLor.Utilities.Display;
using Android.Content;
using Android.Gms.Ads;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
	public class MainGame : Game
	{
		#region CONSTANTS

		/// <summary>
		/// The logical game size given to Screen; the back buffer uses the display's real size.
		/// </summary>
		private const int CameraWidth = 640;
		private const int CameraHeight = 1136;
		private const int Frames = 30;
		private const int Millisecond = 1000;

		#endregion

		#region VARIABLES

		private GraphicsDeviceManager graphics;
		private SpriteBatch spriteBatch;

		#endregion

		#region PROPERTIES
		#endregion

		#region INITIALIZATION

		public MainGame ()
		{
			graphics = new GraphicsDeviceManager (this);

			graphics.IsFullScreen = true;
			graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
			graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
			graphics.SupportedOrientations = DisplayOrientation.Portrait;

			Content.RootDirectory = "Content";

			IsFixedTimeStep = true;
			// Uses integer division: 1000 / 30 = 33 ms, slightly shorter than a true 1/30 s (about
			// 33.3 ms).
			TargetElapsedTime = TimeSpan.FromMilliseconds (Millisecond / Frames);
		}

		protected override void Initialize ()
		{
			// Screen gets the viewport and game size before any manager reads them.
			Screen.Viewport = GraphicsDevice.Viewport;

			Screen.GameWidth = CameraWidth;
			Screen.GameHeight = CameraHeight;

			ResourceManager.Ready (this);
			SceneManager.Ready (this);
			AudioManager.Ready ();
			Context context = MainActivity.MainLayout.Context;
			AdSize adSize = AdSize.SmartBanner;
			// The banner is centred horizontally, with its centre half its pixel height above the
			// bottom edge, so it sits flush with the bottom of the screen.
			AdManager.Ready (adSize, new Vector2 (
				                  Screen.DeviceWidth / 2, Screen.DeviceHeight - (adSize.GetHeightInPixels (context) / 2)), context);

			// Counts launches; LoadingBaseScene requests an interstitial ad when this count is a
			// multiple of 5.
			int openTimes = DataManager.LoadOpenTimes ();
			openTimes++;
			DataManager.SaveOpenTimes (openTimes);

			base.Initialize ();
		}

		protected override void LoadContent ()
		{
			spriteBatch = new SpriteBatch (GraphicsDevice);

			SceneManager.Instance.CreateSplashScene ();

			base.LoadContent ();
		}

		#endregion

		#region UPDATE METHODS

		protected override void Update (GameTime gameTime)
		{
			SceneManager.Instance.Update (gameTime);

			base.Update (gameTime);
		}

		#endregion

		#region DRAW METHODS

		protected override void Draw (GameTime gameTime)
		{
			GraphicsDevice.Clear (new Color (12, 12, 12));

			spriteBatch.Begin ();

			// All scene drawing happens inside one Begin/End pair.
			SceneManager.Instance.Draw (spriteBatch);

			spriteBatch.End ();

			base.Draw (gameTime);
		}

		#endregion

		#region DISPOSING METHODS

		/// <summary>
		/// Casts to the concrete scene type so that scene's own DisposeScene runs; any other type
		/// is skipped.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			var currentScene = SceneManager.Instance.CurrentScene;

			switch (currentScene.SceneType) {
			case SceneType.Splash:
				((SplashScene)currentScene).DisposeScene ();
				break;
			case SceneType.Menu:
				((MenuScene)currentScene).DisposeScene ();
				break;
			case SceneType.Game:
				((GameScene)currentScene).DisposeScene ();
				break;
			default:
				break;
			}

			base.Dispose (disposing);
		}

		#endregion
	}
}
