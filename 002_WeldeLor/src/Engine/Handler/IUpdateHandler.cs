/*
 * Contract for objects advanced with game time and returned to their start by Reset.
 */
using Microsoft.Xna.Framework;

namespace WeldeLor.Engine.Handler
{
    public interface IUpdateHandler
    {
        void OnUpdate(GameTime gameTime);
        void Reset();
    }
}
