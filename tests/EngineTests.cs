/*
 * Tests of the engine's parts, each run outside the full game loop: modifiers, timers, the entity
 * tree, the object pool, resolution scaling, touch dispatch in a scene, button and animation
 * sprites, the parallax background and the collision outline. Frames drives every update with one
 * fixed GameTime, so elapsed time is simply the number of calls times 1/30 s, and each expected
 * value can be worked out from it. Tests that need a texture or the TouchPanel first make a
 * GameHost for its graphics device. Tests that change Screen's static sizes save them first and
 * put them back in a finally block, so later tests see the usual values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using WeldeLor.Engine.Handler;
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Entity;
using WeldeLor.Entity.Modifier;
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Scene.Background;
using WeldeLor.Entity.Sprite;
using WeldeLor.Test;
using WeldeLor.Utilities.Display;
using WeldeLor.Utilities.Pool;
using Xunit;
using ButtonState = WeldeLor.Entity.Sprite.ButtonState;

namespace CellCrush.Tests.Engine
{
	// Frames of the game's length (1/30 s) for the engine's update calls.
	static class Frames
	{
		/// <summary>
		/// Shared by every update; only the elapsed part carries a value, one frame's length.
		/// </summary>
		public static readonly GameTime One = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(GameHost.FrameSeconds));

		/// <summary>
		/// Calls OnUpdate the given number of times in a row; a count of 0 leaves the entity
		/// untouched.
		/// </summary>
		public static void Run(IEntity entity, int frames)
		{
			for (int i = 0; i < frames; i++)
				entity.OnUpdate(One);
		}
	}

	public class ModifierTests
	{
		[Fact]
		public void SequenceRunsItsChildrenOneAfterAnotherAndIsDoneOnceAtTheEnd()
		{
			var entity = new Entity();
			// Each child lasts 0.1 s, that is three frames, so the 20 frames (about 0.67 s) run
			// well past the end of both.
			var sequence = new SequenceEntityModifier(new MoveXModifier(0.1f, 0f, 30f), new MoveYModifier(0.1f, 0f, 30f));
			int done = 0;
			sequence.EffectDone += (sender, e) => done++;
			entity.RegisterEntityModifier(sequence);

			for (int i = 0; i < 20; i++)
			{
				Frames.Run(entity, 1);
				// Until X has reached 30, Y must still be 0, which shows the second child did not
				// start early.
				if (entity.PositionX < 30f)
					Assert.Equal(0f, entity.PositionY);
			}

			Assert.Equal(new Vector2(30f, 30f), entity.Position);
			Assert.True(sequence.IsEffectDone);
			// Still exactly 1 after the frames that follow the end, so the sequence does not raise
			// EffectDone again.
			Assert.Equal(1, done);
		}

		// The game's bounce of the selected cell: an endless loop of a scale up and a scale down.
		[Fact]
		public void EndlessLoopReplaysItsChildAgainAndAgain()
		{
			var entity = new Entity();
			// Each half lasts 0.1 s, so one bounce takes six frames and the 60 frames below cover
			// about ten of them.
			var bounce = new LoopEntityModifier(new SequenceEntityModifier(new ScaleModifier(0.1f, 1f, 1.2f), new ScaleModifier(0.1f, 1.2f, 1f)));
			entity.RegisterEntityModifier(bounce);

			int peaks = 0;
			float last = entity.Scale;
			for (int i = 0; i < 60; i++)
			{
				Frames.Run(entity, 1);
				// A peak counts only when the scale lands exactly on 1.2 after a frame with
				// another value, so a scale held at 1.2 over two frames counts once.
				if (entity.Scale == 1.2f && last != 1.2f)
					peaks++;
				// Neither half may push the scale past its end values.
				Assert.InRange(entity.Scale, 1f, 1.2f);
				last = entity.Scale;
			}

			Assert.True(peaks >= 3, "the bounce peaked " + peaks + " times in 2 s");
			// An endless loop never reports itself done.
			Assert.False(bounce.IsEffectDone);
		}

		[Fact]
		public void ParallelRunsItsChildrenTogetherAndIsDoneWhenAllAre()
		{
			var entity = new Entity();
			// The move takes three frames and the scale nine, so the two children end at different
			// times.
			var parallel = new ParallelEntityModifier(new MoveXModifier(0.1f, 0f, 30f), new ScaleModifier(0.3f, 1f, 2f));
			int done = 0;
			parallel.EffectDone += (sender, e) => done++;
			entity.RegisterEntityModifier(parallel);

			Frames.Run(entity, 1);
			Assert.True(entity.PositionX > 0f && entity.Scale > 1f, "both children started on the first frame");

			// After six frames (0.2 s) the move has finished, while the scale is about two thirds
			// of the way (about 1.67) and the parallel is not yet done.
			Frames.Run(entity, 5);
			Assert.Equal(30f, entity.PositionX);
			Assert.True(entity.Scale < 2f);
			Assert.Equal(0, done);

			// After 16 frames the scale has finished as well, and the parallel raises EffectDone
			// once, only now that both children are over.
			Frames.Run(entity, 10);
			Assert.Equal(2f, entity.Scale);
			Assert.Equal(1, done);
		}

		[Fact]
		public void MoveInterpolatesFromStartToEndAndEndsExactlyThere()
		{
			var entity = new Entity();
			// The arguments read as from (10, 100) to (100, 10); the zero-duration test below,
			// which ends at (50, 100), confirms the order from X, from Y, to X, to Y.
			var move = new MoveModifier(0.3f, 10f, 100f, 100f, 10f);
			int done = 0;
			move.EffectDone += (sender, e) => done++;
			entity.RegisterEntityModifier(move);

			// Three frames make 0.1 s, a third of 0.3 s: X = 10 + 90 / 3 = 40 and Y = 100 - 90 / 3
			// = 70, compared to two decimals.
			Frames.Run(entity, 3);
			Assert.Equal(40f, entity.PositionX, 2);
			Assert.Equal(70f, entity.PositionY, 2);
			Assert.Equal(0, done);

			Frames.Run(entity, 12);
			// Compared exactly, so the last frame must land on the target rather than close to it.
			Assert.Equal(new Vector2(100f, 10f), entity.Position);
			Assert.Equal(1, done);
		}

		[Fact]
		public void ScaleGrowsOverItsDurationAndEndsExactlyAtTheTarget()
		{
			var entity = new Entity();
			var scale = new ScaleModifier(0.3f, 0f, 0.42f);
			entity.RegisterEntityModifier(scale);

			// A third of the duration gives 0.42 / 3 = 0.14, compared to three decimals.
			Frames.Run(entity, 3);
			Assert.Equal(0.14f, entity.Scale, 3);

			Frames.Run(entity, 12);
			Assert.Equal(0.42f, entity.Scale);
			Assert.True(scale.IsEffectDone);
		}

		[Fact]
		public void ColorBlendsEveryChannelAndEndsExactlyAtTheTargetColour()
		{
			var entity = new Entity();
			var color = new ColorModifier(0.3f, new Color(255, 0, 90, 255), new Color(0, 90, 90, 0));
			int done = 0;
			color.EffectDone += (sender, e) => done++;
			entity.RegisterEntityModifier(color);

			// A third of the way: R 255 - 85 = 170, G 90 / 3 = 30, B stays 90 and A 255 - 85 =
			// 170; the ranges allow for rounding to bytes.
			Frames.Run(entity, 3);
			Assert.InRange(entity.Color.R, 168, 171);
			Assert.InRange(entity.Color.G, 29, 30);
			Assert.Equal(90, entity.Color.B);
			Assert.InRange(entity.Color.A, 168, 171);

			Frames.Run(entity, 12);
			Assert.Equal(new Color(0, 90, 90, 0), entity.Color);
			Assert.Equal(1, done);
		}

		[Fact]
		public void ZeroDurationColourChangeEndsOnTheFirstFrameKeepingTheUnchangedChannels()
		{
			var entity = new Entity();
			// With zero duration the change must still finish on the first update, with alpha left
			// at 255.
			var color = new ColorModifier(0f, new Color(255, 0, 90, 255), new Color(0, 90, 90, 255));
			int done = 0;
			color.EffectDone += (sender, e) => done++;
			entity.RegisterEntityModifier(color);

			Frames.Run(entity, 1);

			Assert.Equal(new Color(0, 90, 90, 255), entity.Color);
			Assert.Equal(1, done);
		}

		[Fact]
		public void ZeroDurationMoveAlongOneAxisEndsOnTheFirstFrame()
		{
			var entity = new Entity();
			// From (10, 100) to (50, 100): only X changes, and the zero duration must not stop it
			// from landing on the target.
			var move = new MoveModifier(0f, 10f, 100f, 50f, 100f);
			entity.RegisterEntityModifier(move);

			Frames.Run(entity, 1);

			Assert.Equal(new Vector2(50f, 100f), entity.Position);
			Assert.True(move.IsEffectDone);
		}

		[Fact]
		public void FadeInRaisesAlphaFromNothingToFull()
		{
			var entity = new Entity();
			var fade = new FadeInModifier(1f);
			entity.RegisterEntityModifier(fade);

			// 15 frames make 0.5 s, half of the 1 s fade, so alpha is about 127.5.
			Frames.Run(entity, 15);
			Assert.InRange(entity.Color.A, 126, 128);

			Frames.Run(entity, 20);
			// After 35 frames (about 1.17 s) the fade is over, with every channel at 255.
			Assert.Equal(new Color(255, 255, 255, 255), entity.Color);
			Assert.True(fade.IsEffectDone);
		}

		[Fact]
		public void FadeOutLowersAlphaFromFullToNothing()
		{
			var entity = new Entity();
			// 0.5 s out; five frames make 1/6 s, a third of it, so alpha is about 255 - 85 = 170.
			var fade = new FadeOutModifier(0.5f);
			entity.RegisterEntityModifier(fade);

			Frames.Run(entity, 5);
			Assert.InRange(entity.Color.A, 169, 171);

			Frames.Run(entity, 15);
			Assert.Equal(0, entity.Color.A);
			Assert.True(fade.IsEffectDone);
		}
	}

	public class TimerHandlerTests
	{
		[Fact]
		public void OneShotTimerFiresOnceWhenItsTimeHasPassedAndNeverAgain()
		{
			var times = new System.Collections.Generic.List<int>();
			int frame = 0;
			// The handler records the loop's current frame, because the lambda captures the
			// variable itself.
			var timer = new TimerHandler(0.05f) { OnTimePassed = gameTime => times.Add(frame) };

			for (frame = 1; frame <= 30; frame++)
				timer.OnUpdate(Frames.One);

			// Frame 1 gives 0.033 s, below 0.05; frame 2 gives 0.067 s and fires; the remaining 28
			// frames never fire again.
			Assert.Equal(new[] { 2 }, times);
		}

		[Fact]
		public void AutoResetTimerFiresOncePerWholePeriodAndCarriesTheRemainder()
		{
			int fired = 0;
			var timer = new TimerHandler(0.02f, true) { OnTimePassed = gameTime => fired++ };

			// 1/30 s holds one period with 0.0133 s left over; with the next frame that makes two more.
			timer.OnUpdate(Frames.One);
			Assert.Equal(1, fired);
			// The 0.0133 s left over plus 0.0333 s makes 0.0467 s, which holds two whole periods
			// of 0.02 s.
			timer.OnUpdate(Frames.One);
			Assert.Equal(3, fired);
		}

		[Fact]
		public void ResetStartsTheTimerOver()
		{
			int fired = 0;
			var timer = new TimerHandler(0.05f) { OnTimePassed = gameTime => fired++ };

			timer.OnUpdate(Frames.One);
			// Reset drops the 0.033 s gathered so far, so the next frame reaches only 0.033 s
			// again and nothing fires.
			timer.Reset();
			timer.OnUpdate(Frames.One);
			Assert.Equal(0, fired);

			// This frame brings the total to 0.067 s, past 0.05, so the timer fires.
			timer.OnUpdate(Frames.One);
			Assert.Equal(1, fired);

			// Reset also rearms a one-shot timer that has already fired, so two more frames fire
			// it a second time.
			timer.Reset();
			timer.OnUpdate(Frames.One);
			timer.OnUpdate(Frames.One);
			Assert.Equal(2, fired);
		}
	}

	public class EntityTests
	{
		[Fact]
		public void AttachChildNumbersChildrenAndIgnoresOneThatHasAParent()
		{
			var parent = new Entity();
			var other = new Entity();
			var first = new Entity();
			var second = new Entity();

			parent.AttachChild(first);
			parent.AttachChild(second);
			// Ignored, because second already has a parent; it keeps its place under parent and
			// other stays empty.
			other.AttachChild(second);

			// Indexes follow the order in which children were attached, starting at 0.
			Assert.Equal(0, first.Index);
			Assert.Equal(1, second.Index);
			Assert.Same(parent, second.Parent);
			Assert.Equal(0, other.ChildCount());
		}

		[Fact]
		public void DetachSelfTakesTheChildOutOfItsParent()
		{
			var parent = new Entity();
			var child = new Entity();
			parent.AttachChild(child);

			// Returns true here because the child had a parent to leave.
			Assert.True(child.DetachSelf());

			Assert.Equal(0, parent.ChildCount());
			Assert.False(child.HasParent);
			// Once detached, the child can be attached to another entity.
			var other = new Entity();
			other.AttachChild(child);
			Assert.Same(other, child.Parent);
		}

		[Fact]
		public void DetachChildrenFreesTheChildrenToJoinAnotherParent()
		{
			var parent = new Entity();
			var child = new Entity();
			parent.AttachChild(child);

			// Every child loses its parent, so attaching it elsewhere is no longer ignored.
			parent.DetachChildren();
			var other = new Entity();
			other.AttachChild(child);

			Assert.Equal(0, parent.ChildCount());
			Assert.Same(other, child.Parent);
			Assert.Equal(1, other.ChildCount());
		}

		[Fact]
		public void SettingOneColourChannelKeepsTheOthers()
		{
			var entity = new Entity { Color = new Color(10, 20, 30, 40) };

			// Channels are set as floats on the 0 to 255 scale; each setter changes only its own
			// channel.
			entity.Red = 200f;
			entity.Alpha = 128f;

			Assert.Equal(new Color(200, 20, 30, 128), entity.Color);
		}

		[Fact]
		public void UpdateHandlersRunEveryUpdateUntilCleared()
		{
			var entity = new Entity();
			int updates = 0;
			entity.RegisterUpdateHandler(new UpdateHandler { OnEveryUpdate = gameTime => updates++ });

			Frames.Run(entity, 2);
			Assert.Equal(2, updates);

			// Handlers registered before this call no longer run on later updates.
			entity.ClearUpdateHandlers();
			Frames.Run(entity, 1);
			Assert.Equal(2, updates);
		}

		[Fact]
		public void InactiveEntitySkipsItsWholeSubtree()
		{
			var parent = new Entity();
			var child = new Entity();
			parent.AttachChild(child);
			int updates = 0;
			child.RegisterUpdateHandler(new UpdateHandler { OnEveryUpdate = gameTime => updates++ });
			var move = new MoveXModifier(0.1f, 0f, 30f);
			parent.RegisterEntityModifier(move);

			// While the parent is inactive, neither its own modifier nor its child's update
			// handler runs.
			parent.IsActive = false;
			Frames.Run(parent, 1);
			Assert.Equal(0, updates);
			Assert.Equal(0f, parent.PositionX);

			parent.IsActive = true;
			Frames.Run(parent, 1);
			Assert.Equal(1, updates);
			Assert.True(parent.PositionX > 0f);
		}

		[Fact]
		public void InvisibleEntitySkipsDrawingItsSubtree()
		{
			var parent = new Entity();
			var child = new Entity();
			parent.AttachChild(child);
			int draws = 0;
			child.RegisterDrawHandler(new DrawHandler { OnEveryDraw = spriteBatch => draws++ });

			parent.IsVisible = false;
			// Drawing an invisible parent reaches no draw handler below it.
			parent.OnDraw(null);
			Assert.Equal(0, draws);

			parent.IsVisible = true;
			parent.OnDraw(null);
			Assert.Equal(1, draws);
		}
	}

	public class PoolTests
	{
		[Fact]
		public void PoolHandsOutFreeItemsBeforeBuildingNewOnes()
		{
			int built = 0;
			// Counts every item the factory builds; PopulateItems(1) builds one in advance.
			var pool = new Pool<object>(() => { built++; return new object(); });
			pool.PopulateItems(1);

			// Handed out from the item built in advance, so the count stays 1.
			var first = pool.GetItem();
			Assert.Equal(1, built);
			// The pool is empty now, so it builds a new item.
			var second = pool.GetItem();
			Assert.Equal(2, built);

			pool.ReturnItem(first);
			// A returned item is handed out again before anything new is built.
			Assert.Same(first, pool.GetItem());
			Assert.Equal(2, built);
			Assert.NotSame(first, second);
		}
	}

	public class ResolutionTests
	{
		[Fact]
		public void SizesScaleByTheDeviceToGameRatio()
		{
			// Saved here and restored in finally, because Screen's sizes are static and shared
			// with every other test.
			var viewport = Screen.Viewport;
			float gameWidth = Screen.GameWidth, gameHeight = Screen.GameHeight;
			try
			{
				// Device 320 by 568 against game 160 by 284 makes a ratio of 2 on both axes, so 10
				// becomes 20 and 71 becomes 142.
				Screen.Viewport = new Viewport(0, 0, 320, 568);
				Screen.GameWidth = 160;
				Screen.GameHeight = 284;

				Assert.Equal(20f, Resolution.ScaledWidth(10f));
				Assert.Equal(142f, Resolution.ScaledHeight(71f));
				// The size is scaled by both 1.5 and the ratio, 50 × 1.5 × 2 = 150 and 71 × 1.5 ×
				// 2 = 213, while the position is only cut to whole numbers, 5.7 to 5 and 7.2 to 7.
				Assert.Equal(new Rectangle(5, 7, 150, 213), Resolution.ScaledRectangle(new Vector2(5.7f, 7.2f), new Vector2(50f, 71f), 1.5f));
			}
			finally
			{
				Screen.Viewport = viewport;
				Screen.GameWidth = gameWidth;
				Screen.GameHeight = gameHeight;
			}
		}
	}

	// Touches go through MonoGame's TouchPanel, which needs the game's window, and buttons need a texture:
	// these tests make the game but update only their own scene.
	public class SceneTouchTests
	{
		private static void Touch(Scene scene, TouchLocationState state, Vector2 position)
		{
			// Queues the touch through GameHost, then updates only this scene so that it reads it.
			GameHost.AddTouch(state, position);
			scene.OnUpdate(Frames.One);
		}

		private static void Tap(Scene scene, Vector2 position)
		{
			// A press and a release at one point, two updates, each of which reaches the touched
			// area.
			Touch(scene, TouchLocationState.Pressed, position);
			Touch(scene, TouchLocationState.Released, position);
		}

		// Runs the test in a game, with the game and device sizes equal so that touch and entity coordinates match.
		internal static void InGame(Action<GraphicsDevice> test)
		{
			using (var host = new GameHost())
			{
				var viewport = Screen.Viewport;
				float gameWidth = Screen.GameWidth, gameHeight = Screen.GameHeight;
				try
				{
					// Equal game and device sizes make the ratio 1, so touch points and entity
					// positions are in the same units.
					Screen.Viewport = new Viewport(0, 0, 320, 568);
					Screen.GameWidth = 320;
					Screen.GameHeight = 568;
					test(host.MainGame.GraphicsDevice);
				}
				finally
				{
					Screen.Viewport = viewport;
					Screen.GameWidth = gameWidth;
					Screen.GameHeight = gameHeight;
				}
			}
		}

		private static Entity Area(Scene scene, float x, float y, Action onTouch)
		{
			// A 40 by 40 entity that counts its touches through the scene's touch areas.
			var area = new Entity(x, y, 40f, 40f);
			area.AreaTouch += (sender, e) => onTouch();
			scene.AttachChild(area);
			scene.RegisterTouchArea(area);
			return area;
		}

		[Fact]
		public void OverlappingAreasGiveTheTouchOnlyToTheTopmostVisibleActiveOne()
		{
			InGame(gd =>
			{
				var scene = new Scene();
				int lowerTouches = 0, upperTouches = 0;
				Area(scene, 100f, 100f, () => lowerTouches++);
				// Attached and registered after the lower one, so it is the upper of the two.
				var upper = Area(scene, 105f, 105f, () => upperTouches++);

				Tap(scene, new Vector2(100f, 100f));
				Assert.Equal(0, lowerTouches);
				// Each tap brings a press and a release, so the upper area counts two and the
				// lower none.
				Assert.Equal(2, upperTouches);

				// An invisible upper area lets the touch fall through to the lower one.
				upper.IsVisible = false;
				Tap(scene, new Vector2(100f, 100f));
				Assert.Equal(2, lowerTouches);

				upper.IsVisible = true;
				// Visible but inactive lets it fall through as well, and the upper count stays at
				// 2.
				upper.IsActive = false;
				Tap(scene, new Vector2(100f, 100f));
				Assert.Equal(4, lowerTouches);
				Assert.Equal(2, upperTouches);
			});
		}

		[Fact]
		public void SingleTouchedAreaGetsTheTouch()
		{
			InGame(gd =>
			{
				var scene = new Scene();
				int touched = 0, untouched = 0;
				Area(scene, 100f, 100f, () => touched++);
				Area(scene, 250f, 400f, () => untouched++);

				Touch(scene, TouchLocationState.Pressed, new Vector2(100f, 100f));

				// The press alone reaches only the area under the point.
				Assert.Equal(1, touched);
				Assert.Equal(0, untouched);
				Touch(scene, TouchLocationState.Released, new Vector2(100f, 100f));
			});
		}

		[Fact]
		public void PressedButtonGoesBackToReleasedWhenTheTouchLeavesIt()
		{
			InGame(gd =>
			{
				var scene = new Scene();
				// A 40 by 80 sheet of one column and two rows, so each frame is 40 by 40.
				var button = new ButtonSprite(new Texture2D(gd, 40, 80), new Vector2(100f, 100f), 1, 2);
				int released = 0;
				button.Released += (sender, e) => released++;
				scene.AttachChild(button);
				scene.RegisterTouchArea(button);

				Touch(scene, TouchLocationState.Pressed, new Vector2(100f, 100f));
				Assert.Equal(ButtonState.Pressed, button.State);

				// Moving off the button drops it back to Released without raising the Released
				// event.
				Touch(scene, TouchLocationState.Moved, new Vector2(250f, 400f));
				Assert.Equal(ButtonState.Released, button.State);
				Touch(scene, TouchLocationState.Released, new Vector2(250f, 400f));
				Assert.Equal(0, released);
			});
		}
	}

	public class ButtonSpriteTests
	{
		private static void Touch(ButtonSprite button, TouchLocationState state)
		{
			// Calls OnAreaTouch directly at the button's own position, without a scene or the
			// TouchPanel.
			button.OnAreaTouch(new AreaTouchEventArgs(state, button.PositionX, button.PositionY));
		}

		// A button on a sheet of two frames, one above the other, as the game's buttons are.
		private static void WithButton(Action<ButtonSprite> test)
		{
			using (var host = new GameHost())
			{
				test(new ButtonSprite(new Texture2D(host.MainGame.GraphicsDevice, 40, 80), new Vector2(100f, 100f), 1, 2));
			}
		}

		[Fact]
		public void PressShowsThePressedFrame()
		{
			WithButton(button =>
			{
				Touch(button, TouchLocationState.Pressed);
				// The update applies the state to the frame; the second frame of 40-high tiles
				// starts 40 pixels down.
				button.OnUpdate(Frames.One);

				Assert.Equal(ButtonState.Pressed, button.State);
				Assert.Equal(1, button.CurrentTileIndex);
				Assert.Equal(new Vector2(0f, 40f), button.Source);
			});
		}

		[Fact]
		public void ReleaseAfterPressRaisesReleased()
		{
			WithButton(button =>
			{
				int released = 0;
				button.Released += (sender, e) => released++;

				Touch(button, TouchLocationState.Pressed);
				// Press then release raises Released once and puts the button back on frame 0.
				Touch(button, TouchLocationState.Released);

				Assert.Equal(1, released);
				Assert.True(button.IsReleased);
				Assert.Equal(ButtonState.Released, button.State);
				Assert.Equal(0, button.CurrentTileIndex);
			});
		}

		[Fact]
		public void ReleaseWithoutPressDoesNothing()
		{
			WithButton(button =>
			{
				int released = 0;
				button.Released += (sender, e) => released++;

				// A release with no press before it is ignored.
				Touch(button, TouchLocationState.Released);

				Assert.Equal(0, released);
				Assert.False(button.IsReleased);
			});
		}

		// A skill's release toggles it; the skills untoggle each other with IsToggled = false, and the button then shows
		// its first frame again.
		[Fact]
		public void TogglingPutsTheButtonInTheToggledStateAndUntogglingReleasesIt()
		{
			WithButton(button =>
			{
				Touch(button, TouchLocationState.Pressed);

				button.IsToggled = true;
				Assert.Equal(ButtonState.Toggled, button.State);
				// Setting it true again keeps the Toggled state.
				button.IsToggled = true;
				Assert.Equal(ButtonState.Toggled, button.State);

				button.IsToggled = false;
				// The update after untoggling puts the source back on the first frame.
				button.OnUpdate(Frames.One);
				Assert.Equal(ButtonState.Released, button.State);
				Assert.Equal(Vector2.Zero, button.Source);
			});
		}
	}

	public class SpriteTests
	{
		// A sheet of six frames side by side, 10 pixels each; a frame of 0.03 s is passed on every 1/30 s update.
		private static void WithSixFrames(Action<AnimationSprite> test)
		{
			using (var host = new GameHost())
			{
				// A 60 by 10 sheet of six columns and one row.
				test(new AnimationSprite(new Texture2D(host.MainGame.GraphicsDevice, 60, 10), Vector2.Zero, 6, 1));
			}
		}

		[Fact]
		public void ReversingLoopBouncesWithinItsRange()
		{
			WithSixFrames(animation =>
			{
				// A frame time of 0.03 s is shorter than an update's 1/30 s, so every update moves
				// the animation on.
				animation.Animate(2, 4, 0.03f, true, true);

				bool reachedEnd = false;
				for (int i = 0; i < 30; i++)
				{
					animation.OnUpdate(Frames.One);
					Assert.InRange(animation.CurrentTileIndex, 2, 4);
					reachedEnd |= animation.CurrentTileIndex == 4;
				}
				Assert.True(reachedEnd);
			});
		}

		[Fact]
		public void LoopAfterPlayBetweenWrapsWithinTheNewRange()
		{
			WithSixFrames(animation =>
			{
				animation.Animate(0, 3, 0.03f, true, false);
				// Switches the playing range while the loop keeps going.
				animation.PlayBetween(4, 5);

				for (int i = 0; i < 10; i++)
				{
					animation.OnUpdate(Frames.One);
					Assert.InRange(animation.CurrentTileIndex, 4, 5);
				}
			});
		}

		// Five tiles 100 wide on the 320-wide screen; each frame checks that they join and span the screen.
		[Fact]
		public void ParallaxStripScrollingRightKeepsTheScreenCovered()
		{
			SceneTouchTests.InGame(gd =>
			{
				// Tiles 100 wide moving at speed 7; the test name has them scroll right.
				var background = new ParallaxBackground(new Texture2D(gd, 100, 10), Vector2.Zero, 1f) { Speed = 7f };

				for (int frame = 0; frame < 100; frame++)
				{
					Frames.Run(background, 1);
					// Sorted by X so that each tile can be compared with the one to its left.
					var xs = Array.ConvertAll(background.Positions, position => position.X);
					Array.Sort(xs);
					Assert.True(xs[0] <= 0f, "frame " + frame + ": the strip starts at " + xs[0]);
					for (int i = 1; i < xs.Length; i++)
						Assert.True(xs[i] <= xs[i - 1] + 100f, "frame " + frame + ": gap before the tile at " + xs[i]);
					// The strip has to reach the 320-wide device edge on every frame.
					Assert.True(xs[xs.Length - 1] + 100f >= Screen.DeviceWidth, "frame " + frame + ": the strip ends at " + (xs[xs.Length - 1] + 100f));
				}
			});
		}

		[Fact]
		public void CollisionRectangleIsShownAsAnOutline()
		{
			SceneTouchTests.InGame(gd =>
			{
				var sprite = new Sprite(new Texture2D(gd, 10, 10), new Vector2(50f, 50f));

				CollisionTester.ShowRectangle(sprite, Color.Red, new Entity());

				var pixels = new Color[100];
				// Pixels come row by row, ten per row: 0 is the top-left corner, 95 is row 9 at
				// column 5 on the bottom edge, and 55 is row 5 at column 5 inside the outline.
				sprite.Texture.GetData(pixels);
				Assert.Equal(Color.Red, pixels[0]);
				Assert.Equal(Color.Red, pixels[9 * 10 + 5]);
				Assert.Equal(Color.Transparent, pixels[5 * 10 + 5]);
			});
		}
	}
}
