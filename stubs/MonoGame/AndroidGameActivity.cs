// Stand-in for MonoGame's Android surface: AndroidGameActivity (the activity a MonoGame Android game runs in) and
// Game.Activity. It also stands in for the phone: the left mouse button is the touch screen, and the window
// gaining and losing focus is the app coming to the front and leaving it.
using System.Reflection;
using Android.App;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
	public class AndroidGameActivity : Activity
	{
		private TouchScreen touchScreen;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Game.Activity = this;
		}

		public override void SetContentView(View view)
		{
			base.SetContentView(view);

			// MonoGame's internal Game.Instance: the game made just before (null if none was)
			var game = (Game)typeof(Game).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
			if (game == null || touchScreen != null)
				return;

			touchScreen = new TouchScreen(game);
			game.Components.Add(touchScreen);
			game.Activated += (sender, e) => PerformResume();
			game.Deactivated += (sender, e) => PerformPause();
		}

		// DesktopGL feeds TouchPanel nothing: this passes the left mouse button's press, drag and release to it.
		private class TouchScreen : GameComponent
		{
			private static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent",
				BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
				new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

			private bool isTouching;
			private Vector2 lastPosition;

			public TouchScreen(Game game)
				: base(game)
			{
			}

			public override void Update(GameTime gameTime)
			{
				MouseState mouse = Mouse.GetState();
				var position = new Vector2(mouse.X, mouse.Y);
				bool isPressed = mouse.LeftButton == ButtonState.Pressed;
				Rectangle bounds = Game.Window.ClientBounds;
				bool isInside = mouse.X >= 0 && mouse.Y >= 0 && mouse.X < bounds.Width && mouse.Y < bounds.Height;

				if (!isTouching)
				{
					if (isPressed && isInside && Game.IsActive)
					{
						isTouching = true;
						AddTouch(TouchLocationState.Pressed, position);
					}
				}
				// a drag; also a finger lifted elsewhere than it was last seen moved there first
				else if (position != lastPosition)
					AddTouch(TouchLocationState.Moved, position);
				else if (!isPressed)
				{
					isTouching = false;
					AddTouch(TouchLocationState.Released, position);
				}

				base.Update(gameTime);
			}

			private void AddTouch(TouchLocationState state, Vector2 position)
			{
				lastPosition = position;
				addEvent.Invoke(null, new object[] { 0, state, position });
			}
		}
	}

	public static class GameActivityExtensions
	{
		private static AndroidGameActivity activity;

		extension(Game)
		{
			// The activity the game runs in (set when it is created)
			public static AndroidGameActivity Activity
			{
				get => activity;
				set => activity = value;
			}
		}
	}
}
