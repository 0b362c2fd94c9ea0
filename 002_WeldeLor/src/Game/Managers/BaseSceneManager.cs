/*
 * Contract for a scene manager. It advances and draws the current scene through Update and Draw,
 * and builds and disposes the splash, menu and game scenes through paired calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WeldeLor.Game.Managers
{
    public abstract class BaseSceneManager
    {
        // Methods
        public abstract void Update(GameTime gameTime);
        public abstract void Draw(SpriteBatch spriteBatch);

        // Scenes
        public abstract void CreateSplashScene();
        public abstract void DisposeSplashScene();

        public abstract void CreateMenuScene();
        public abstract void DisposeMenuScene();

        public abstract void CreateGameScene();
        public abstract void DisposeGameScene();
    }
}
