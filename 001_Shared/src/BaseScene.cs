/*
 * Base for the game's scenes. The constructor stores the game and the ResourceManager singleton,
 * then has the subclass build its content through CreateScene. Two helpers switch an entity's
 * visibility and activity together.
 */
using Microsoft.Xna.Framework;
using WeldeLor.Engine.Handler;
using WeldeLor.Entity;
using WeldeLor.Entity.Scene;

namespace Shared
{
    /// <summary>
    /// Class hides complexity of a scene.
    /// </summary>
    public abstract class BaseScene : Scene
    {
        #region Constructors

        protected BaseScene(Game game)
        {
            this.game = game;
            this.resourceManager = ResourceManager.Instance;
            // This runs the subclass override before the subclass constructor body. Overrides can
            // use game and resourceManager, set just above, but nothing the subclass constructor
            // assigns.
            CreateScene();
        }

        #endregion

        #region Properties

        protected Game game;
        protected ResourceManager resourceManager;
        public abstract SceneType SceneType { get; }

        #endregion

        #region Scene Overrides

        public abstract void CreateScene();
        public abstract void OnBackKeyPress();
        public abstract void DisposeScene();

        #endregion

        #region Helpers

        protected void ShowEntity(IEntity entity)
        {
            entity.IsVisible = true;
            entity.IsActive = true;
        }

        protected void HideEntity(IEntity entity)
        {
            entity.IsVisible = false;
            entity.IsActive = false;
        }

        #endregion
    }
}
