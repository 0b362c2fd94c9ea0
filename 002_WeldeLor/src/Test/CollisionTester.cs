/*
 * Builds a one-pixel outline of a sprite's collision rectangle in the chosen colour, with a
 * transparent interior. It writes the outline into the sprite's texture and attaches the sprite to
 * the given entity so the rectangle can be seen.
 */
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;

namespace WeldeLor.Test
{
    public static class CollisionTester
    {
        public static void ShowRectangle(Sprite sprite, Color rectangleColor, IEntity entity)
        {
            int width = sprite.CollisionRectangle.Width;
            int height = sprite.CollisionRectangle.Height;

            // Pixels are stored row by row at x + y × width, so for a 4 by 3 rectangle only the
            // inner pixels (1, 1) and (2, 1) stay transparent. The texture must match the
            // rectangle's size to take this array.
            Color[] colors = new Color[width * height];

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    bool isPrint = false;
                    // d runs over the outline's thickness, one pixel.
                    for (int d = 0; d < 1; d++)
                    {
                        if (x == d || y == d || x == (width - 1) - d || y == (height - 1) - d)
                        {
                            colors[x + y * width] = rectangleColor;
                            isPrint = true;
                            break;
                        }
                    }
                    if (!isPrint)
                    {
                        colors[x + y * width] = Color.Transparent;
                    }
                }
            }

            sprite.Texture.SetData(colors);

            entity.AttachChild(sprite);
        }
    }
}
