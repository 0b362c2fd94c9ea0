using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Widget;
using CellCrush.Droid;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CellCrush.Tests
{
	// Keeps the settings and saved game of a test run in a folder of its own.
	static class TestData
	{
		[ModuleInitializer]
		internal static void UseTemporaryDataFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "cellcrush-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
		}
	}

	// The game built the way MainActivity.OnCreate builds it (Game.Activity, MainLayout, MainGame with its content),
	// but stepped frame by frame instead of Game.Run(), which on the desktop returns only when the window closes.
	public sealed class GameHost : IDisposable
	{
		public const float FrameSeconds = 1f / 30f;

		private static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent",
			BindingFlags.Static | BindingFlags.NonPublic, null,
			new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

		// MonoGame takes the first thread it saw for its only UI thread; xunit runs test classes on other threads
		private static readonly FieldInfo uiThreadId = typeof(Game).Assembly
			.GetType("Microsoft.Xna.Framework.Threading").GetField("_mainThreadId", BindingFlags.Static | BindingFlags.NonPublic);

		private TimeSpan totalTime;

		public GameHost()
		{
			uiThreadId.SetValue(null, Environment.CurrentManagedThreadId);

			Activity = new MainActivity();
			Game.Activity = Activity;
			MainActivity.MainLayout = new FrameLayout(Activity);
			MainGame = new MainGame();
			// initializes the game, loads its content and runs its first frame: the splash scene
			MainGame.RunOneFrame();
		}

		public MainActivity Activity { get; private set; }
		public MainGame MainGame { get; private set; }

		public SceneType CurrentSceneType
		{
			get { return SceneManager.Instance.CurrentScene.SceneType; }
		}

		// Runs the game's update for the given number of frames with a made-up game time.
		public void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				var elapsed = TimeSpan.FromSeconds(FrameSeconds);
				totalTime += elapsed;
				SceneManager.Instance.Update(new GameTime(totalTime, elapsed));
			}
		}

		public void StepSeconds(float seconds)
		{
			Step((int)Math.Ceiling(seconds / FrameSeconds));
		}

		// Steps until the condition holds; fails after the given game time.
		public void StepUntil(Func<bool> condition, float maxSeconds = 20f)
		{
			for (float t = 0; t < maxSeconds; t += FrameSeconds)
			{
				if (condition())
					return;
				Step();
			}
			Assert.True(condition(), "condition not met within " + maxSeconds + " s of game time");
		}

		// A touch as the stand-in touch screen gives it, through MonoGame's internal TouchPanel.AddEvent.
		public static void AddTouch(TouchLocationState state, Vector2 position)
		{
			addTouchEvent.Invoke(null, new object[] { 0, state, position });
		}

		// A tap: pressed, then released, a frame each.
		public void Tap(Vector2 position)
		{
			AddTouch(TouchLocationState.Pressed, position);
			Step();
			AddTouch(TouchLocationState.Released, position);
			Step();
		}

		public void Tap(WeldeLor.Entity.Entity entity)
		{
			Tap(entity.Position);
		}

		public void Dispose()
		{
			MainGame.Dispose();
		}

		// Reads a private field of one of the game's objects, declared by its type or a base type.
		public static T Field<T>(object owner, string name)
		{
			for (var type = owner.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}
	}
}
