/*
 * Draws a string with a SpriteFont at the entity's position, colour, rotation and scale. Each draw
 * first measures the string to update Width and Height. It then turns the horizontal and vertical
 * alignment into a drawing origin, so Position marks the left, centre or right edge and the top,
 * middle or bottom of the text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Entity.Text
{
    public class Text : Entity
    {
        protected SpriteFont font;

        protected string textString;
        protected SpriteEffects spriteEffects;
        protected float depth;

        protected TextHorizontalAlignment textHorizontalAlignment;
        /// <summary>
        /// Vertical alignment starts as Center, so new text is vertically centred on its position.
        /// </summary>
        protected TextVerticalAlignment textVerticalAlignment = TextVerticalAlignment.Center;

        /// <summary>
        /// Both constructors set the same fields; the Vector2 form just splits the position into X
        /// and Y.
        /// </summary>
        public Text(SpriteFont font, string textString, float positionX, float positionY, Color color)
        {
            this.font = font;
            this.textString = textString;
            this.PositionX = positionX;
            this.PositionY = positionY;
            this.Color = color;
        }

        public Text(SpriteFont font, string textString, Vector2 position, Color color)
        {
            this.font = font;
            this.textString = textString;
            this.PositionX = position.X;
            this.PositionY = position.Y;
            this.Color = color;
        }

        public SpriteFont Font
        {
            get
            {
                return font;
            }

            set
            {
                font = value;
            }
        }

        public string TextString
        {
            get
            {
                return textString;
            }

            set
            {
                textString = value;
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

        public TextHorizontalAlignment TextHorizontalAlignment
        {
            get
            {
                return textHorizontalAlignment;
            }

            set
            {
                textHorizontalAlignment = value;
            }
        }

        public TextVerticalAlignment TextVerticalAlignment
        {
            get
            {
                return textVerticalAlignment;
            }

            set
            {
                textVerticalAlignment = value;
            }
        }

        protected override void OnManagedDraw(SpriteBatch spriteBatch)
        {
            // Size is remeasured on every draw, so Width and Height follow changes to the string
            // or font but keep their previous values until the first draw. A null font fails here.
            this.Width = this.font.MeasureString(this.textString).X;
            this.Height = this.font.MeasureString(this.textString).Y;

            Vector2 origin;

            float originX;
            // For example, text measuring 120 by 30 with Center and Center gets origin (60, 15),
            // placing its middle on Position. Right and Bottom give (120, 30), placing its
            // bottom-right corner there.
            switch (textHorizontalAlignment)
            {
                case TextHorizontalAlignment.Left:
                    originX = 0;
                    break;
                case TextHorizontalAlignment.Center:
                    originX = Width / 2;
                    break;
                case TextHorizontalAlignment.Right:
                    originX = Width;
                    break;
                default:
                    originX = 0;
                    break;
            }

            float originY;
            switch (textVerticalAlignment)
            {
                case TextVerticalAlignment.Top:
                    originY = 0;
                    break;
                case TextVerticalAlignment.Center:
                    originY = Height / 2;
                    break;
                case TextVerticalAlignment.Bottom:
                    originY = Height;
                    break;
                // Unlisted vertical values fall back to centring, while unlisted horizontal values
                // fall back to left alignment above.
                default:
                    originY = Height / 2;
                    break;
            }

            origin = new Vector2(originX, originY);

            // The origin is in unscaled text units and is also the pivot for rotation and scale.
            spriteBatch.DrawString(font, textString, Position, Color, Rotation, origin, Scale, this.spriteEffects, depth);

            base.OnManagedDraw(spriteBatch);
        }
    }
}
