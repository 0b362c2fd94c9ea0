/*
 * Splash screen built on the shared loading scene, with its own textures, a 2.8 s loading delay
 * and an animated logo. Two timers registered together drive the logo: after 0.3 s it is shown
 * with fade-in and scale modifiers, and after 2.2 s a 0.5 s fade-out starts. DisposeScene tears
 * down the logo first, then the scene's own handlers, modifiers and parent link, and then runs the
 * base cleanup.
 */
using WeldeLor.Entity.Modifier;
using WeldeLor.Entity.Sprite;
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
    public class SplashScene : LoadingBaseScene
    {
        #region Constructors

        public SplashScene(Game game): base(game) {}

        #endregion

        #region Fields

        private Sprite cgLogoSprite;
        private FadeInModifier cgLogoFadeInModifier;
        private FadeOutModifier cgLogoFadeOutModifier;
        private ScaleModifier cgLogoScaleModifier;

        #endregion

        #region LoadingBaseScene Overrides

        public override void CreateScene()
        {
            RandomCellTexture = resourceManager.SplashRandomCell;
            WhiteGlowTexture = resourceManager.SplashWhiteGlow;
            CellContainerTexture = resourceManager.SplashCellContainer;
            // The value is 2.8 s here against 0.0 in LoadingScene; it is handed to the shared
            // loading scene before base.CreateScene runs.
            LoadingDelayTime = 2.8f;

            // Load and initialize the logo sprite and its modifiers.
            cgLogoSprite = new Sprite(resourceManager.CgLogo, Screen.Center);
            cgLogoFadeInModifier = new FadeInModifier(1.0f);
            cgLogoFadeOutModifier = new FadeOutModifier(0.5f);
            // These modifiers are made once here and registered later by the timers, so the timers
            // rely on these fields being set first.
            cgLogoScaleModifier = new ScaleModifier(2.2f, 0.8f, 1.0f);

            // Hide initial entity.
            HideEntity(cgLogoSprite);

            // Attach entity to the scene.
            AttachChild(cgLogoSprite);

            // Registered update handlers.
            RegisterUpdateHandler(EnterLogoTimer());
            // Both timers are registered together, so the fade-out starts 1.9 s after the logo
            // appears and ends about 2.7 s after this point.
            RegisterUpdateHandler(ExitLogoTimer());

            base.CreateScene();
        }

		public override void DisposeScene()
        {
            // Clear entities
            cgLogoSprite.ClearUpdateHandlers();
            cgLogoSprite.ClearDrawHandlers();
            cgLogoSprite.ClearEntityModifiers();
            cgLogoSprite.DetachSelf();
            cgLogoSprite.Dispose();
            cgLogoSprite = null;

            // Clear modifiers
            cgLogoFadeInModifier = null;
            cgLogoFadeOutModifier = null;
            cgLogoScaleModifier = null;

            // Clear scene
            ClearUpdateHandlers();
            ClearDrawHandlers();
            ClearEntityModifiers();
            DetachSelf();
            Dispose();

            base.DisposeScene();
        }

        #endregion

        #region Methods

        TimerHandler EnterLogoTimer()
        {
            return new TimerHandler(0.3f)
            {
                OnTimePassed = (gameTime) =>
                {
                    ShowEntity(cgLogoSprite);
                    cgLogoSprite.RegisterEntityModifier(cgLogoFadeInModifier);
                    cgLogoSprite.RegisterEntityModifier(cgLogoScaleModifier);
                }
            };
        }

        TimerHandler ExitLogoTimer()
        {
            return new TimerHandler(2.2f)
            {
                OnTimePassed = (gameTime) =>
                {
                    cgLogoSprite.RegisterEntityModifier(cgLogoFadeOutModifier);
                }
            };
        }

        #endregion
    }
}
