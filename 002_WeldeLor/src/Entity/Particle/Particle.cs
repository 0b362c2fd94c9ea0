/*
 * Represents a textured particle entity that moves, spins and ages on each update and draws itself
 * with SpriteBatch. OnManagedUpdate subtracts elapsed seconds from the life span, adds velocity to
 * Position and rotation velocity to Rotation, and copies the texture size into Width and Height.
 * It then defers to the base entity update. OnManagedDraw draws the texture with the entity's
 * rectangles, colour, rotation and origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Entity.Particle
{
    public class Particle : Entity
    {
        protected Texture2D texture;

        protected Vector2 velocity;
        protected float rotationVelocity;

        protected float lifeSpan;

        protected SpriteEffects spriteEffects;
        protected float depth;

        public Particle()
        {

        }

        public Particle(Texture2D texture, Vector2 velocity, float rotationVelocity, float lifeSpan)
        {
            this.texture = texture;
            this.velocity = velocity;
            this.rotationVelocity = rotationVelocity;
            this.lifeSpan = lifeSpan;
        }

        public Texture2D Texture
        {
            get
            {
                return texture;
            }

            set
            {
                texture = value;
            }
        }

        public Vector2 Velocity
        {
            get
            {
                return velocity;
            }

            set
            {
                velocity = value;
            }
        }

        public float RotationVelocity
        {
            get
            {
                return rotationVelocity;
            }

            set
            {
                rotationVelocity = value;
            }
        }

        public float LifeSpan
        {
            get
            {
                return lifeSpan;
            }

            set
            {
                lifeSpan = value;
            }
        }

        public SpriteEffects SpriteEffects
        {
            get
            {
                return spriteEffects;
            }

            set
            {
                spriteEffects = value;
            }
        }

        public float Depth
        {
            get
            {
                return depth;
            }

            set
            {
                depth = value;
            }
        }

        protected override void OnManagedUpdate(GameTime gameTime)
        {
            // The life span is counted in seconds and keeps falling below zero here; nothing in
            // this method acts on it.
            this.lifeSpan -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Velocity and rotation velocity are added once per update without scaling by elapsed
            // time, so they are per-frame amounts. A velocity of (2, 0) at 60 frames a second
            // moves 120 units a second.
            this.Position += velocity;
            this.Rotation += rotationVelocity;

            // With no texture, Width and Height keep whatever values they already had.
            if (texture != null)
            {
                this.Width = texture.Width;
                this.Height = texture.Height;
            }

            base.OnManagedUpdate(gameTime);
        }

        protected override void OnManagedDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.texture, this.DestinationRectangle, this.SourceRectangle, this.Color, this.Rotation, this.Origin, spriteEffects, this.depth);

            base.OnManagedDraw(spriteBatch);
        }
    }
}
