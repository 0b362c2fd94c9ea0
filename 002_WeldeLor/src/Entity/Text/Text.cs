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
        protected TextVerticalAlignment textVerticalAlignment = TextVerticalAlignment.Center;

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
            this.Width = this.font.MeasureString(this.textString).X;
            this.Height = this.font.MeasureString(this.textString).Y;

            Vector2 origin;

            float positionX;
            switch (textHorizontalAlignment)
            {
                case TextHorizontalAlignment.Left:
                    positionX = 0;
                    break;
                case TextHorizontalAlignment.Center:
                    positionX = Width / 2;
                    break;
                case TextHorizontalAlignment.Right:
                    positionX = Width;
                    break;
                default:
                    positionX = 0;
                    break;
            }

            float positionY;
            switch (textVerticalAlignment)
            {
                case TextVerticalAlignment.Top:
                    positionY = 0;
                    break;
                case TextVerticalAlignment.Center:
                    positionY = Height / 2;
                    break;
                case TextVerticalAlignment.Bottom:
                    positionY = Height;
                    break;
                default:
                    positionY = Height / 2;
                    break;
            }

            origin = new Vector2(positionX, positionY);

            spriteBatch.DrawString(font, textString, Position, Color, Rotation, origin, Scale, this.spriteEffects, depth);

            base.OnManagedDraw(spriteBatch);
        }
    }
}
