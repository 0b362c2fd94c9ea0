/*
 * Treats the texture as a grid of equal tiles and shows one tile, chosen by currentTileIndex, by
 * moving the source rectangle on each update. rowCount gives the number of tiles across and
 * columnCount the number down. Subclasses pick the index, and this class turns it into a source
 * position.
 */
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Entity.Sprite
{
	public class TileSprite : Sprite
	{
		protected int rowCount, columnCount;
		protected int currentTileIndex;

		public TileSprite() { }
		public TileSprite(Texture2D texture, float positionX, float positionY, int rowCount, int columnCount) : base(texture, positionX, positionY)
		{
			this.rowCount = rowCount;
			this.columnCount = columnCount;

			// Resizes the width and height to the width and height of frames as an all encompassing texture.
			Width = FrameWidth;
			Height = FrameHeight;
		}
		public TileSprite(Texture2D texture, Vector2 position, int rowCount, int columnCount) : base(texture, position.X, position.Y)
		{
			this.rowCount = rowCount;
			this.columnCount = columnCount;

			Width = FrameWidth;
			Height = FrameHeight;
		}
		/// <summary>
		/// A given width and height are replaced by the frame size below.
		/// </summary>
		public TileSprite(Texture2D texture, float positionX, float positionY, float width, float height, int rowCount, int columnCount) : base(texture, positionX, positionY, width, height)
		{
			this.rowCount = rowCount;
			this.columnCount = columnCount;

			Width = FrameWidth;
			Height = FrameHeight;
		}
		public TileSprite(Texture2D texture, Vector2 position, float width, float height, int rowCount, int columnCount) : base(texture, position.X, position.Y, width, height)
		{
			this.rowCount = rowCount;
			this.columnCount = columnCount;

			Width = FrameWidth;
			Height = FrameHeight;
		}
		public TileSprite(Texture2D texture, Vector2 position, Vector2 size, int rowCount, int columnCount) : base(texture, position.X, position.Y, size.X, size.Y)
		{
			this.rowCount = rowCount;
			this.columnCount = columnCount;

			Width = FrameWidth;
			Height = FrameHeight;
		}
		public TileSprite(Texture2D texture, Rectangle rectangle, int rowCount, int columnCount) : base(texture, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height)
		{
			this.rowCount = rowCount;
			this.columnCount = columnCount;

			Width = FrameWidth;
			Height = FrameHeight;
		}

		public float FrameWidth
		{
			// Integer division happens before the float conversion: a 100-pixel texture over 3
			// tiles gives 33, and a zero count throws.
			get { return Texture.Width / rowCount; }
		}

		public float FrameHeight
		{
			get { return Texture.Height / columnCount; }
		}

		public int CurrentTileIndex
		{
			get { return currentTileIndex; }
			set { currentTileIndex = value; }
		}

		protected override void OnManagedUpdate(GameTime gameTime)
		{
			// The index runs row by row: with 4 across and 2 down, index 5 gives column 1, row 1,
			// and index 9 wraps back to row 0, column 1.
			SourceX = (currentTileIndex % rowCount) * FrameWidth;
			SourceY = ((currentTileIndex / rowCount) % columnCount) * FrameHeight;

			base.OnManagedUpdate(gameTime);
		}
	}
}
