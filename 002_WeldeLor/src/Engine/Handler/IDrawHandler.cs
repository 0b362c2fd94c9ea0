/*
 * Contract for objects drawn with the SpriteBatch passed in.
 */
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Engine.Handler
{
    public interface IDrawHandler
    {
        void OnDraw(SpriteBatch spriteBatch);
    }
}
