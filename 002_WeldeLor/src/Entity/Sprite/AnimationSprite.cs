/*
 * Plays a frame animation over a tile sheet by stepping a frame index on a timer and handing it to
 * TileSprite, which turns the index into a source rectangle. Animate sets the range, timing and
 * mode, then starts playback. Each update then moves the index forward, wraps it, bounces it or
 * holds it at the end. Play, Pause, PlayBetween and StopAt change a running animation without
 * resetting its timer.
 */
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace WeldeLor.Entity.Sprite
{
	public class AnimationSprite : TileSprite
	{
		/// <summary>
		/// Doubles as the current frame: updates move it while endIndex stays fixed.
		/// </summary>
		private int startIndex;
		private int endIndex;
		/// <summary>
		/// Length of the range when it was set. It is kept so the original first frame can be
		/// recovered as endIndex - (frameCount - 1) after startIndex has moved.
		/// </summary>
		private int frameCount;
		private float frameDuration;
		private float time;
		private bool isLooping;
		private bool isReversing;
		private bool isReturning;
		private bool isPlaying;

		public AnimationSprite(Texture2D texture, float positionX, float positionY, int rowCount, int columnCount) : base(texture, positionX, positionY, rowCount, columnCount) { }
		public AnimationSprite(Texture2D texture, Vector2 position, int rowCount, int columnCount) : base(texture, position.X, position.Y, rowCount, columnCount) { }
		public AnimationSprite(Texture2D texture, float positionX, float positionY, float width, float height, int rowCount, int columnCount) : base(texture, positionX, positionY, width, height, rowCount, columnCount) { }
		public AnimationSprite(Texture2D texture, Vector2 position, float width, float height, int rowCount, int columnCount) : base(texture, position.X, position.Y, width, height, rowCount, columnCount) { }
		public AnimationSprite(Texture2D texture, Vector2 position, Vector2 size, int rowCount, int columnCount) : base(texture, position.X, position.Y, size.X, size.Y, rowCount, columnCount) { }
		public AnimationSprite(Texture2D texture, Rectangle rectangle, int rowCount, int columnCount) : base(texture, rectangle, rowCount, columnCount) { }

		public int StartIndex
		{
			get { return startIndex; }
			set { startIndex = value; }
		}

		public int EndIndex
		{
			get { return endIndex; }
			set { endIndex = value; }
		}

		public float FrameDuration
		{
			get { return frameDuration; }
			set { frameDuration = value; }
		}

		public bool IsLooping
		{
			get { return isLooping; }
			set { isLooping = value; }
		}

		public bool IsReversing
		{
			get { return isReversing; }
			set { isReversing = value; }
		}

		public bool IsReturning
		{
			get { return isReturning; }
			set { isReturning = value; }
		}

		public bool IsPlaying
		{
			get { return isPlaying; }
			set { isPlaying = value; }
		}

		protected override void OnManagedUpdate(GameTime gameTime)
		{
			if (isPlaying)
			{
				time += (float) gameTime.ElapsedGameTime.TotalSeconds;

				// Takes one step per whole frameDuration elapsed, so a slow update can skip
				// several frames. frameDuration must be above zero, since subtracting zero never
				// ends the loop.
				while (time > frameDuration)
				{
					time -= frameDuration;

					if (isLooping)
					{
						// Bounce mode: with range 2..5 the index runs 2,3,4,5,4,3,2. On reaching 2
						// again, the next step clears isReturning without moving, and then
						// climbing resumes.
						if(isReversing)
						{
							if (startIndex < endIndex && isReturning == false)
							{
								startIndex++;
							}
							else
							{
								if (startIndex >= endIndex)
								{
									isReturning = true;
								}

								else if (startIndex == endIndex - (frameCount - 1))
								{
									isReturning = false;
								}

								if (isReturning)
								{
									startIndex--;
								}
							}
						}
						else
						{
							if (startIndex < endIndex)
							{
								startIndex++;
							}
							else
							{
								// Wraps to the first frame: with range 2..5 (frameCount 4), 5
								// wraps to 5 - 3 = 2.
								startIndex = endIndex - (frameCount - 1);
							}
						}
					}
					else
					{
						// Without looping, the index stops at endIndex while isPlaying stays true.
						startIndex = Math.Min(startIndex + 1, endIndex);
					}
				}

				// Set before the base update so TileSprite computes the source rectangle for this
				// frame rather than the previous one.
				currentTileIndex = startIndex;
			}

			base.OnManagedUpdate(gameTime);
		}

		public void Animate(float frameDuration, bool isLooping, bool isReversing)
		{
			// Calls made while already playing are ignored, so Pause first to restart.
			if (isPlaying) { return; }

			this.frameDuration = frameDuration;
			this.isLooping = isLooping;
			this.isReversing = isReversing;

			startIndex = 0;
			endIndex = (rowCount * columnCount) - 1;
			frameCount = (endIndex - startIndex) + 1;

			time = 0;

			isPlaying = true;
		}

		public void Animate(int startIndex, int endIndex, float frameDuration, bool isLooping, bool isReversing)
		{
			if (isPlaying) { return; }

			this.startIndex = startIndex;
			this.endIndex = endIndex;
			frameCount = (endIndex - startIndex) + 1;

			this.frameDuration = frameDuration;
			this.isLooping = isLooping;
			this.isReversing = isReversing;

			time = 0;

			isPlaying = true;
		}

		public void Play()
		{
			if (!isPlaying)
			{
				isPlaying = true;
			}
		}

		public void Pause()
		{
			if (isPlaying)
			{
				isPlaying = false;
			}
		}

		public void PlayBetween(int startIndex, int endIndex)
		{
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			// Jumps to startIndex at once and keeps the timer and isReturning; isPlaying is
			// unchanged.
			frameCount = (endIndex - startIndex) + 1;
		}

		public void StopAt(int stopIndex)
		{
			// Collapses the range to one frame and clears looping, so the next step clamps to
			// stopIndex while playback stays flagged as running.
			startIndex = stopIndex;
			endIndex = stopIndex;
			isLooping = false;
			isReversing = false;
		}
	}
}
