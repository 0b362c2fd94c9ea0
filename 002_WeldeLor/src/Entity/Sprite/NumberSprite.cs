/*
 * Draws a non-negative integer as a row of digit images, where textureArray[d] is the image for
 * digit d. A single sprite is reused: for each digit, the draw swaps Texture, moves Position right
 * by the width drawn so far, and draws. overallWidth therefore serves as the running x offset and
 * ends as the total width.
 */
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Entity.Sprite
{
	public class NumberSprite : Sprite
	{
		private Texture2D[] textureArray;
		private int number;
		private float spacing;

		private float initialPositionX, initialPositionY;
		private float finalPositionX, finalPositionY;

		private float overallWidth, overallHeight;

		/// <summary>
		/// textureArray[0] must exist before the base call, and there must be an entry for each
		/// digit present. A minus sign from a negative number makes int.Parse throw.
		/// </summary>
		public NumberSprite(Texture2D[] textureArray, Vector2 position, int number, float spacing, float scale) : base(textureArray[0], position)
		{
			this.textureArray = textureArray;

			initialPositionX = position.X;
			initialPositionY = position.Y;

			this.number = number;
			this.spacing = spacing;

			Scale = scale;
			Origin = Vector2.Zero;

			// Measures the number ahead of the first draw; Texture is left as the last digit's
			// image.
			foreach (char c in number.ToString().ToCharArray())
			{
				Texture = textureArray[int.Parse(c.ToString())];

				overallWidth += Resolution.ScaledWidth(Texture.Width, Scale) + Resolution.ScaledWidth(spacing, Scale);
				overallHeight = overallHeight > Resolution.ScaledHeight(Texture.Height, Scale) ? overallHeight : Resolution.ScaledHeight(Texture.Height, Scale);
			}
		}

		/// <summary>
		/// Same as above, but leaves Scale as the base class set it.
		/// </summary>
		public NumberSprite(Texture2D[] textureArray, Vector2 position, int number, float spacing	) : base(textureArray[0], position)
		{
			this.textureArray = textureArray;

			initialPositionX = position.X;
			initialPositionY = position.Y;

			this.number = number;
			this.spacing = spacing;

			Origin = Vector2.Zero;

			foreach (char c in number.ToString().ToCharArray())
			{
				Texture = textureArray[int.Parse(c.ToString())];

				overallWidth += Resolution.ScaledWidth(Texture.Width, Scale) + Resolution.ScaledWidth(spacing, Scale);
				overallHeight = overallHeight > Resolution.ScaledHeight(Texture.Height, Scale) ? overallHeight : Resolution.ScaledHeight(Texture.Height, Scale);
			}
		}

		public int Number
		{
			get { return number; }
			set { number = value; }
		}

		public float Spacing
		{
			get { return spacing; }
			set { spacing = value; }
		}

		public float InitialPositionX
		{
			get { return initialPositionX; }
			set { initialPositionX = value; }
		}

		public float InitialPositionY
		{
			get { return initialPositionY; }
			set { initialPositionY = value; }
		}
		
		public float OverallWidth
		{
			get { return overallWidth; }
			set { overallWidth = value; }
		}

		public float OverallHeight
		{
			get { return overallHeight; }
			set { overallHeight = value; }
		}

		protected override void OnManagedDraw(SpriteBatch spriteBatch)
		{
			// Reset so the first digit lands at InitialPositionX. overallHeight is not reset and
			// keeps the tallest digit so far.
			overallWidth = 0;

			foreach (char c in number.ToString().ToCharArray())
			{
				Texture = textureArray[int.Parse(c.ToString())];

				// Uses the width of earlier digits only: if each scaled digit is 20 wide and
				// scaled spacing is 4, 57 puts 5 at x and 7 at x + 24.
				PositionDigit();

				overallWidth += Resolution.ScaledWidth(Texture.Width, Scale) + Resolution.ScaledWidth(spacing, Scale);
				overallHeight = overallHeight > Resolution.ScaledHeight(Texture.Height, Scale) ? overallHeight : Resolution.ScaledHeight(Texture.Height, Scale);

				base.OnManagedDraw(spriteBatch);
			}
		}

		private void PositionDigit()
		{
			finalPositionX = initialPositionX + overallWidth;
			finalPositionY = initialPositionY;

			Position = new Vector2(finalPositionX, finalPositionY);
		}
	}
}
