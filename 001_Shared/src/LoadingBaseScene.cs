/*
 * A loading screen. It waits LoadingDelayTime, then shows a glowing animated cell, a percentage
 * text and a row of containers, and counts from 0 to 100 on a chain of timers: ShowLoadingTimer,
 * StartLoadingTimer, the repeating AddLoadingValueTimer, LoadingDoneTimer, then ChangeSceneTimer.
 * At 50 it builds the next scene, chosen from the type of SceneManager's LastScene, and disposes
 * the previous one. After 100 it switches scenes. The texture properties and LoadingDelayTime must
 * be set before CreateScene runs.
 */
using WeldeLor.Engine.Handler;
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using WeldeLor.Entity.Text;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
	public class LoadingBaseScene : BaseScene
	{
		#region CONSTANTS

		/// <summary>
		/// Seven containers are filled by the multiple-of-13 rule in AddLoadingValueTimer, and the
		/// last one by LoadingDoneTimer.
		/// </summary>
		private const int CellContainerCount = 8;

		#endregion

		#region VARIABLES

		private Sprite whiteGlowSprite;
		private Sprite[] cellContainerSprites;
		private AnimationSprite cellAnimation;
		private Text loadingText;

		/// <summary>
		/// Picked once per CreateScene and shared by the glow sprite and every filled container.
		/// </summary>
		private Color cellContainerColor;
		private int cellContainerIndex;
		private int loadingValue;
		private bool isLoadingDone;

		#endregion

		#region PROPERTIES

		public Texture2D RandomCellTexture { get; set; }
		public Texture2D WhiteGlowTexture { get; set; }
		public Texture2D CellContainerTexture { get; set; }
		/// <summary>
		/// Seconds the scene stays blank before its entities are shown.
		/// </summary>
		public float LoadingDelayTime { get; set; }

		#endregion

		#region INITIALIZATION

		public LoadingBaseScene (Game game) : base (game)
		{
		}

		public override SceneType SceneType {
			get {
				return SceneType.Splash;
			}
		}

		/// <summary>
		/// All entities are created hidden and attached now; ShowLoadingTimer reveals them after
		/// LoadingDelayTime.
		/// </summary>
		public override void CreateScene ()
		{
			cellContainerColor = CellRandomizer.RandomCellColor;
			cellContainerIndex = 0;
			loadingValue = 0;
			isLoadingDone = false;

			whiteGlowSprite = new Sprite (WhiteGlowTexture, Screen.Center);
			cellContainerSprites = new Sprite[CellContainerCount];
			for (int i = 0; i < CellContainerCount; i++) {
				// Containers sit side by side starting at 13.91% of the device width, each shifted
				// by one scaled texture width. For example, i = 2 starts two widths right of the
				// first.
				float positionX 
				= Screen.DeviceWidth * 0.1391f + 
				Resolution.ScaledWidth (CellContainerTexture.Width) * i;
				float positionY = Screen.DeviceHeight * 0.7711f;

				cellContainerSprites [i] = new Sprite (
					CellContainerTexture, positionX, positionY);
				// Containers start in the default colour and change to cellContainerColor as
				// loading advances.
				cellContainerSprites [i].Color = CellContainerColor.Default;
				HideEntity (cellContainerSprites [i]);
				AttachChild (cellContainerSprites [i]);
			}
			cellAnimation = new AnimationSprite (
				RandomCellTexture, Screen.Center, 3, 1);
			cellAnimation.PositionY = Screen.DeviceHeight * 0.4366f;
			cellAnimation.Scale = 2.0f;
			cellAnimation.Animate (0.25f, true, false);
			whiteGlowSprite.Color = cellContainerColor;
			whiteGlowSprite.Position = cellAnimation.Position;
			whiteGlowSprite.Scale = 2.0f;
			loadingText = new Text (
				resourceManager.PipeDreamFont, 
				"0%", Screen.Center, Color.White);
			loadingText.PositionY = Screen.DeviceHeight * 0.6866f;
			loadingText.TextHorizontalAlignment = TextHorizontalAlignment.Center;
			loadingText.TextVerticalAlignment = TextVerticalAlignment.Center;
			HideEntity (whiteGlowSprite);
			HideEntity (cellAnimation);
			HideEntity (loadingText);
			AttachChild (whiteGlowSprite);
			AttachChild (cellAnimation);
			AttachChild (loadingText);

			RegisterUpdateHandler (ShowLoadingTimer ());
		}

		#endregion

		#region EVENT METHODS

		/// <summary>
		/// Left empty so the back key does nothing during loading.
		/// </summary>
		public override void OnBackKeyPress ()
		{
		}

		#endregion

		#region DISPOSING METHODS

		/// <summary>
		/// Tears down each child and resets the counters to their CreateScene values, then clears,
		/// detaches and disposes the scene itself. ChangeSceneTimer follows this with CreateScene
		/// to reuse the scene.
		/// </summary>
		public override void DisposeScene ()
		{
			whiteGlowSprite.ClearUpdateHandlers ();
			whiteGlowSprite.ClearDrawHandlers ();
			whiteGlowSprite.ClearEntityModifiers ();
			whiteGlowSprite.DetachSelf ();
			whiteGlowSprite.Dispose ();
			whiteGlowSprite = null;

			for (int i = 0; i < CellContainerCount; i++) {
				cellContainerSprites [i].ClearUpdateHandlers ();
				cellContainerSprites [i].ClearDrawHandlers ();
				cellContainerSprites [i].ClearEntityModifiers ();
				cellContainerSprites [i].DetachSelf ();
				cellContainerSprites [i].Dispose ();
				cellContainerSprites [i] = null;
			}

			cellAnimation.ClearUpdateHandlers ();
			cellAnimation.ClearDrawHandlers ();
			cellAnimation.ClearEntityModifiers ();
			cellAnimation.DetachSelf ();
			cellAnimation.Dispose ();
			cellAnimation = null;

			loadingText.ClearUpdateHandlers ();
			loadingText.ClearDrawHandlers ();
			loadingText.ClearEntityModifiers ();
			loadingText.DetachSelf ();
			loadingText.Dispose ();
			loadingText = null;

			cellContainerColor = Color.White;
			cellContainerIndex = 0;
			loadingValue = 0;
			isLoadingDone = false;

			ClearUpdateHandlers ();
			ClearDrawHandlers ();
			ClearEntityModifiers ();

			DetachSelf ();
			Dispose ();
		}

		#endregion

		#region TIMER METHODS

		private TimerHandler ShowLoadingTimer ()
		{
			return new TimerHandler (LoadingDelayTime) {
				OnTimePassed = (GameTime gameTime) => {
					ShowEntity (whiteGlowSprite);
					ShowEntity (cellAnimation);
					ShowEntity (loadingText);
					for (int i = 0; i < CellContainerCount; i++) {
						ShowEntity (cellContainerSprites [i]);
					}

					RegisterUpdateHandler (StartLoadingTimer ());
				}
			};
		}

		/// <summary>
		/// Adds a 0.1 s pause between showing the entities and starting the count.
		/// </summary>
		private TimerHandler StartLoadingTimer ()
		{
			return new TimerHandler (0.1f) {
				OnTimePassed = (GameTime gameTime) => {
					RegisterUpdateHandler (AddLoadingValueTimer ());
				}
			};
		}

		/// <summary>
		/// Repeating 0.01 s timer that adds one to loadingValue per tick. Once isLoadingDone is
		/// set, its ticks do nothing.
		/// </summary>
		private TimerHandler AddLoadingValueTimer ()
		{
			return new TimerHandler (0.01f, true) {
				OnTimePassed = (GameTime gameTime) => {
					if (!isLoadingDone) {
						// Fills the next container at 13, 26, 39, 52, 65, 78 and 91, which is
						// seven containers. The next multiple, 104, is never reached.
						if (loadingValue > 0 && loadingValue % 13 == 0) {
							cellContainerSprites [cellContainerIndex].Color = cellContainerColor;
							cellContainerIndex++;
						}

						// Setting isLoadingDone here makes sure the done timer is queued only
						// once.
						if (loadingValue >= 100) {
							RegisterUpdateHandler (LoadingDoneTimer ());
							isLoadingDone = true;
						} 
						else if (loadingValue == 50) {
							switch (SceneManager.Instance.LastScene.SceneType) {
							case SceneType.Splash:
								SceneManager.Instance.CreateMenuScene ();
								if (DataManager.LoadOpenTimes () % 5 == 0)
									AdManager.RequestInterstitialAd ();
								break;
							case SceneType.Menu:
								SceneManager.Instance.CreateGameScene ();
								SceneManager.Instance.DisposeMenuScene ();
								break;
							case SceneType.Game:
								SceneManager.Instance.CreateMenuScene ();
								SceneManager.Instance.DisposeGameScene ();
								break;
							default:
								break;
							}
						} 

						// The text shows 0% to 99% here; LoadingDoneTimer writes 100%.
						if (loadingValue < 100) {
							loadingText.TextString = loadingValue + "%";
						}
						loadingValue++;
					}
				}
			};
		}

		/// <summary>
		/// After 0.3 s, stops the animation on its last frame, shows 100%, fills the final
		/// container and queues the scene change.
		/// </summary>
		private TimerHandler LoadingDoneTimer ()
		{
			return new TimerHandler (0.3f) {
				OnTimePassed = (GameTime gameTime) => {
					if (isLoadingDone) {
						cellAnimation.StopAt (cellAnimation.EndIndex);
						loadingText.TextString = "100%";
						cellContainerSprites [CellContainerCount - 1].Color = cellContainerColor;

						RegisterUpdateHandler (ChangeSceneTimer ());
					}
				}
			};
		}

		/// <summary>
		/// After 0.5 s, switches to the scene built at 50%. From the splash, the splash scene is
		/// disposed. From the menu or game, this scene disposes and re-creates itself, ready for
		/// the next transition.
		/// </summary>
		private TimerHandler ChangeSceneTimer ()
		{
			return new TimerHandler (0.5f) {
				OnTimePassed = (GameTime gameTime) => {
					switch (SceneManager.Instance.LastScene.SceneType) {
					case SceneType.Splash:
						SceneManager.Instance.SetScene (SceneType, SceneType.Menu);
						SceneManager.Instance.DisposeSplashScene ();
						break;
					case SceneType.Menu:
						SceneManager.Instance.SetScene (SceneType, SceneType.Game);
						DisposeScene ();
						CreateScene ();
						break;
					case SceneType.Game:
						SceneManager.Instance.SetScene (SceneType, SceneType.Menu);
						DisposeScene ();
						CreateScene ();
						break;
					default:
						break;
					}
				}
			};
		}

		#endregion
	}
}
