/*
 * Loading screen that gives the shared loading scene its own textures and no extra delay.
 */
using Microsoft.Xna.Framework;

namespace Shared
{
    public class LoadingScene : LoadingBaseScene
    {
        #region Constructors

        public LoadingScene(Game game): base(game) {}

        #endregion

        #region LoadingBaseScene Overrides

        public override SceneType SceneType
        {
            get { return SceneType.Loading; }
        }

        public override void CreateScene()
        {
            // The textures and delay are set before base.CreateScene, so the shared code builds
            // with these values.
            RandomCellTexture = resourceManager.LoadingRandomCell;
            WhiteGlowTexture = resourceManager.LoadingWhiteGlow;
            CellContainerTexture = resourceManager.LoadingCellContainer;
            LoadingDelayTime = 0.0f;

            base.CreateScene();
        }

        #endregion
    }
}
