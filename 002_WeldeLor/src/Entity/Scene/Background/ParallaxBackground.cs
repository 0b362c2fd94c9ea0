/*
 * Scrolls one texture sideways as a strip of identical tiles laid edge to edge, enough to span the
 * device width plus one spare. The constructor sizes and places the tiles with Resolution scaling.
 * Each update shifts every tile by Speed and wraps any tile that has left the view. Each draw
 * stretches the texture into each tile's scaled rectangle, tinted with the entity's Color.
 */
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace WeldeLor.Entity.Scene.Background
{
    public class ParallaxBackground : Entity
    {
        // Fields
        Texture2D[] textures;
        Vector2[] positions;
        float speed;
        float scaledWidth;
        float scaledHeight;

        // Constructor
        public ParallaxBackground(Texture2D texture, Vector2 position, float scale)
        {
            this.Position = position;
            this.Scale = scale;
            this.scaledWidth = Resolution.ScaledWidth(texture.Width, scale);
            scaledHeight = Resolution.ScaledHeight(texture.Height, scale);
            int count;
            if (Screen.DeviceWidth >= scaledWidth)
            {
                // For a device 800 wide and tiles 300 wide, Ceiling(2.67) is 3 and adding one
                // gives 4 tiles, at X 0, 300, 600 and 900.
                count = (int)((Math.Ceiling((double)Screen.DeviceWidth / (double)scaledWidth)) + 1);
            }
            else
            {
                // A tile wider than the screen still gets a second copy, which fills the space
                // behind the first as it scrolls.
                count = 2;
            }
            this.textures = new Texture2D[count];
            this.positions = new Vector2[count];
            float positionX;
            float positionY = position.Y;
            for (int i = 0; i < this.positions.Length; i++)
            {
                // Tiles start at X = 0 whatever position.X is; only position.Y is used for the
                // strip.
                positionX = scaledWidth * i;
                this.positions[i] = new Vector2(positionX, positionY);
            }
            for (int i = 0; i < count; i++)
            {
                this.textures[i] = texture;
            }
        }

        // Properties
        public Texture2D[] Textures { get { return textures; } set { this.textures = value; } }
        public Vector2[] Positions { get { return positions; } set { this.positions = value; } }
        public float Speed { get { return speed; } set { this.speed = value; } }

        // Methods
        protected override void OnManagedUpdate(GameTime gameTime)
        {
            if (this.speed != 0.0f)
            {
                for (int i = 0; i < this.positions.Length; i++)
                {
                    // Speed is added once per update and not multiplied by elapsed time, so the
                    // scroll rate follows the frame rate.
                    this.positions[i].X += this.speed;
                    if (this.speed < 0.0f)
                    {
                        MoveToLeft(i);
                    }
                    else
                    {
                        MoveToRight(i);
                    }
                }
            }
        }

        protected override void OnManagedDraw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < this.positions.Length; i++)
            {
                Rectangle rectangle = new Rectangle((int)this.positions[i].X, (int)this.positions[i].Y, (int)scaledWidth, (int)scaledHeight);
                spriteBatch.Draw(this.textures[i], rectangle, this.Color);
            }
        }

        void MoveToLeft(int index)
        {
            // A tile wraps only once it lies wholly left of the origin.
            if (this.positions[index].X <= -scaledWidth)
            {
                // The previous index, wrapping from 0 to the last tile, names the tile that the
                // wrapped one is placed after.
                int i = index - 1;
                if (i < 0)
                {
                    i = this.positions.Length - 1;
                }
                // The new X overlaps the neighbour by |Speed| plus a scaled 3 units. With 300-wide
                // tiles, Speed -2 and device width equal to game width, a neighbour at 590 puts
                // this tile at 885.
                this.positions[index].X = this.positions[i].X + (scaledWidth - (Math.Abs(this.speed) + Resolution.ScaledWidth(3.0f)));
            }
        }
        void MoveToRight(int index)
        {
            // A tile wraps only once it lies wholly right of the device width.
            if (this.positions[index].X >= Screen.DeviceWidth)
            {
                int i = index + 1;
                if (i > this.positions.Length - 1)
                {
                    i = 0;
                }
                // The next index, wrapping from the last tile to 0, names the tile that the
                // wrapped one is placed before, overlapping it as MoveToLeft does. With 300-wide
                // tiles, Speed 2 and equal widths, tile 0 at 2 puts the last tile at -293.
                this.positions[index].X = this.positions[i].X - (scaledWidth - (Math.Abs(this.speed) + Resolution.ScaledWidth(3.0f)));
            }
        }
    }
}
