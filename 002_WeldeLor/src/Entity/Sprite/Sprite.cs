/*
 * Base sprite that holds a texture with its flip effects and layer depth. It draws the texture
 * through SpriteBatch using the position, size, source rectangle, color, rotation and origin kept
 * by Entity.
 */
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Entity.Sprite
{
	public class Sprite : Entity
	{
		protected Texture2D texture;
		protected SpriteEffects spriteEffects;
		protected float depth;

		/// <summary>
		/// Leaves texture null, so Texture must be set before the first draw.
		/// </summary>
		public Sprite() { }
		public Sprite(Texture2D texture, float positionX, float positionY)
		{
			this.texture = texture;

			PositionX = positionX;
			PositionY = positionY;

			// Without an explicit size, the sprite takes the texture's pixel size; a null texture
			// throws here.
			Width = texture.Width;
			Height = texture.Height;
		}
		public Sprite(Texture2D texture, Vector2 position)
		{
			this.texture = texture;

			PositionX = position.X;
			PositionY = position.Y;

			Width = texture.Width;
			Height = texture.Height;
		}
		public Sprite(Texture2D texture, float positionX, float positionY, float width, float height)
		{
			this.texture = texture;

			PositionX = positionX;
			PositionY = positionY;

			Width = width;
			Height = height;
		}
		public Sprite(Texture2D texture, Vector2 position, float width, float height)
		{
			this.texture = texture;

			PositionX = position.X;
			PositionY = position.Y;

			Width = width;
			Height = height;
		}
		public Sprite(Texture2D texture, Vector2 position, Vector2 size)
		{
			this.texture = texture;

			PositionX = position.X;
			PositionY = position.Y;

			Width = size.X;
			Height = size.Y;
		}
		public Sprite(Texture2D texture, Rectangle rectangle)
		{
			this.texture = texture;

			PositionX = rectangle.X;
			PositionY = rectangle.Y;

			Width = rectangle.Width;
			Height = rectangle.Height;
		}

		public Texture2D Texture
		{
			get { return texture; }
			set { texture = value; }
		}

		public SpriteEffects SpriteEffects
		{
			get { return spriteEffects; }
			set { spriteEffects = value; }
		}

		public float Depth
		{
			get { return depth; }
			set { depth = value; }
		}

		protected override void OnManagedDraw(SpriteBatch spriteBatch)
		{
			// The texture is drawn before the base call, so whatever the base draw adds comes
			// after it in the batch. depth follows SpriteBatch's layer depth range of 0 to 1.
			spriteBatch.Draw(texture, DestinationRectangle, SourceRectangle, Color, Rotation, Origin, spriteEffects, depth);
			base.OnManagedDraw(spriteBatch);
		}
	}
}
