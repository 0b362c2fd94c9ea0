/*
 * Keeps one instance of each scene and routes the game's update and draw calls to whichever scene
 * is current. Ready must store the Game before any Create method runs, because every scene is
 * built with it. Each Create method loads that scene's resources through ResourceManager before
 * building it, and each Dispose method unloads them and releases the scene. SetScene then points
 * the current and last scene at the stored objects chosen by SceneType.
 */
using WeldeLor.Game.Managers;
using Microsoft.Xna.Framework;

namespace Shared
{
    public class SceneManager : BaseSceneManager
    {
        private static readonly SceneManager instance = new SceneManager();

        /// <summary>
        /// An explicit static constructor keeps the compiler from marking the type beforefieldinit,
        /// so instance is created when the type is first used.
        /// </summary>
        static SceneManager() { }

        public SceneManager() { }

        public static SceneManager Instance
        {
            get { return instance; }
        }

        private Game game;

        private BaseScene splashScene;
        private BaseScene menuScene;
        private BaseScene loadingScene;
        private BaseScene gameScene;
        private BaseScene shopScene;
        private BaseScene currentScene;
        private BaseScene lastScene;

        public BaseScene CurrentScene
        {
            get { return currentScene; }
        }

        public BaseScene LastScene
        {
            get { return lastScene; }
        }

        public override void Update(GameTime gameTime)
        {
            // currentScene is read again after OnBackKeyPress, so a scene switch made during that
            // call is the one that receives OnUpdate.
            if (currentScene != null)
                currentScene.OnBackKeyPress();

            if (currentScene != null)
                currentScene.OnUpdate(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            if (currentScene != null)
                currentScene.OnDraw(spriteBatch);
        }

        public override void CreateSplashScene()
        {
            ResourceManager.Instance.LoadSplashContents();

            splashScene = new SplashScene(game);
            // The splash scene becomes both current and last, so LastScene is not null from the
            // start.
            currentScene = splashScene;
            lastScene = splashScene;
        }

        public override void DisposeSplashScene()
        {
            ResourceManager.Instance.UnloadSplashContents();

            splashScene.DisposeScene();
            // Only the splashScene field is cleared; currentScene and lastScene keep whatever they
            // held.
            splashScene = null;
        }

        public override void CreateMenuScene()
        {
            ResourceManager.Instance.LoadMenuContents();

            menuScene = new MenuScene(game);
            // The loading scene is created together with the menu and has no Dispose method of its
            // own in this class.
            loadingScene = new LoadingScene(game);
        }

        public override void DisposeMenuScene()
        {
            ResourceManager.Instance.UnloadMenuContents();

            menuScene.DisposeScene();
            menuScene = null;
        }

        public override void CreateGameScene()
        {
            ResourceManager.Instance.LoadGameContents();

            gameScene = new GameScene(game);
        }

        public override void DisposeGameScene()
        {
            ResourceManager.Instance.UnloadGameContents();

            gameScene.DisposeScene();
            gameScene = null;
        }

        public void CreateShopScene()
        {
        }

        public void DisposeShopScene()
        {
            shopScene.DisposeScene();
            shopScene = null;
        }

        /// <summary>
        /// For SetScene(Menu, Loading), currentScene becomes loadingScene and lastScene becomes
        /// menuScene.
        /// </summary>
        public void SetScene(SceneType fromScene, SceneType toScene)
        {
            SetCurrentScene(toScene);
            SetLastScene(fromScene);
        }

        public void SetCurrentScene(SceneType sceneType)
        {
            // Selects the stored field rather than building a new scene. A type whose scene was
            // never created or has been disposed yields null, and then Update and Draw do nothing.
            switch (sceneType)
            {
                case SceneType.Splash:
                    currentScene = splashScene;
                    break;
                case SceneType.Menu:
                    currentScene = menuScene;
                    break;
                case SceneType.Loading:
                    currentScene = loadingScene;
                    break;
                case SceneType.Game:
                    currentScene = gameScene;
                    break;
                case SceneType.Shop:
                    currentScene = shopScene;
                    break;
                // Any other value leaves currentScene unchanged.
                default:
                    break;
            }
        }

        public void SetLastScene(SceneType sceneType)
        {
            switch (sceneType)
            {
                case SceneType.Splash:
                    lastScene = splashScene;
                    break;
                case SceneType.Menu:
                    lastScene = menuScene;
                    break;
                case SceneType.Loading:
                    lastScene = loadingScene;
                    break;
                case SceneType.Game:
                    lastScene = gameScene;
                    break;
                case SceneType.Shop:
                    lastScene = shopScene;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Must be called before CreateSplashScene and the other Create methods, since they pass
        /// this Game to each new scene.
        /// </summary>
        public static void Ready(Game game)
        {
            instance.game = game;
        }
    }
}
