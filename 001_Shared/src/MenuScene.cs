/*
 * Main menu screen. CreateScene attaches a background layer and a menu panel; the panel's overlay
 * carries the play, shop, options, help and about buttons. The options, help and about layers are
 * created but left unattached. Each working button plays a click and acts after the shared release
 * delay, and the options, help and about buttons swap the menu panel for their layer through
 * ShowLayer. A per-frame handler starts the menu music and the banner ad once, then polls each
 * layer's close button and reverses the swap through HideLayer.
 */
using WeldeLor.Engine.Handler;
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using WeldeLor.Entity.Scene;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Shared
{
    public class MenuScene : BaseScene
    {
        #region Constructors

        public MenuScene(Game game) : base(game) {}

        #endregion

        #region BaseScene Overrides

        public override SceneType SceneType
        {
            get { return Shared.SceneType.Menu; }
        }

        public override void CreateScene()
        {
            // Cleared so the update handler below starts the music and the ad on the first frame
            // this scene is current.
            isMenuSceneShowing = false;

            #region Create Layers

            bgLayer = new Entity();
            menuLayer = new Entity();
            // These three layers are only attached to the scene by ShowLayer, when their button is
            // used.
            optionsLayer = new OptionsLayer();
            helpLayer = new HelpLayer();
            aboutLayer = new AboutLayer();

            AttachChild(bgLayer);
            AttachChild(menuLayer);

            #endregion

            #region MenuScene Layer

            gameTitle = new Sprite(resourceManager.GameTitle, Screen.Center);
            // Vertical positions are fractions of the device height, so the layout follows the
            // screen size. For example, on an 800-pixel-high screen, 0.088 puts the title at about
            // 70 pixels.
            gameTitle.PositionY = Screen.DeviceHeight * 0.088f;
            cellFaces = new Sprite(resourceManager.CellFaces, Screen.Center);
            cellFaces.PositionY = Screen.DeviceHeight * 0.2729f;
            overlayBg = new Sprite(resourceManager.OverlayBg, Screen.Center);
            overlayBg.PositionY = Screen.DeviceHeight * 0.5898f;
            menuBg = new Sprite(resourceManager.MenuBg, Screen.Center);
            // The 1 and 2 are passed as the row and column counts of the button texture.
            playButton = new ButtonSprite(resourceManager.PlayButton, Screen.Center, 1, 2);
            playButton.PositionY = Screen.DeviceHeight * 0.4577f;
            playButton.Released += (sender, e) =>
            {
                AudioManager.Instance.SoundButton.Play();

                // The action waits ButtonEffects.ReleaseDelay on a timer attached to the button.
                // The callback clears the button's update handlers so it fires only once.
                playButton.RegisterUpdateHandler(new TimerHandler(ButtonEffects.ReleaseDelay)
                {
                    OnTimePassed = (gameTime) =>
                    {
                        NavigationManager.PlayGame(false);
                        playButton.ClearUpdateHandlers();
                    }
                });
            };

            // Shop is a plain sprite with the disabled texture and no release action. The
            // coming-soon text is attached to it as a child.
            shopButton = new Sprite(resourceManager.ShopDisabledButton, Screen.Center);
            shopButton.PositionY = Screen.DeviceHeight * 0.537f;
            comingSoonText = new Sprite(ResourceManager.Instance.ComingSoonText, Screen.Center);
            comingSoonText.PositionX = Resolution.ScaledWidth(430);
            comingSoonText.PositionY = Screen.DeviceHeight * 0.522f;

            optionsButton = new ButtonSprite(resourceManager.OptionsButton, Screen.Center, 1, 2);
            optionsButton.PositionY = Screen.DeviceHeight * 0.6162f;
            optionsButton.Released += (sender, e) =>
            {
                AudioManager.Instance.SoundButton.Play();

                optionsButton.RegisterUpdateHandler(new TimerHandler(ButtonEffects.ReleaseDelay)
                {
                    OnTimePassed = (gameTime) =>
                    {
                        // The layer is attached first, then LayerManager enables that layer's own
                        // buttons.
                        ShowLayer(optionsLayer);
                        LayerManager.Instance.ActivateOptionsButtons(optionsLayer);
                        optionsButton.ClearUpdateHandlers();
                    }
                });
            };

            helpButton = new ButtonSprite(resourceManager.HelpButton, Screen.Center, 1, 2);
            helpButton.PositionY = Screen.DeviceHeight * 0.6954f;
            helpButton.Released += (sender, e) =>
            {
                AudioManager.Instance.SoundButton.Play();

                helpButton.RegisterUpdateHandler(new TimerHandler(ButtonEffects.ReleaseDelay)
                {
                    OnTimePassed = (gameTime) =>
                    {
                        ShowLayer(helpLayer);
                        LayerManager.Instance.ActivateHelpButtons(helpLayer);
                        helpButton.ClearUpdateHandlers();
                    }
                });
            };

            aboutButton = new ButtonSprite(resourceManager.AboutButton, Screen.Center, 1, 2);
            aboutButton.PositionY = Screen.DeviceHeight * 0.7746f;
            aboutButton.Released += (sender, e) =>
            {
                AudioManager.Instance.SoundButton.Play();

                aboutButton.RegisterUpdateHandler(new TimerHandler(ButtonEffects.ReleaseDelay)
                {
                    OnTimePassed = (gameTime) =>
                    {
                        ShowLayer(aboutLayer);
                        LayerManager.Instance.ActivateAboutButtons(aboutLayer);
                        aboutButton.ClearUpdateHandlers();
                    }
                });
            };

            // Only registered sprites receive touches. ShowLayer and HideLayer unregister and
            // re-register this same set of five sprites.
            RegisterTouchArea(playButton);
            RegisterTouchArea(shopButton);
            RegisterTouchArea(optionsButton);
            RegisterTouchArea(helpButton);
            RegisterTouchArea(aboutButton);

            bgLayer.AttachChild(menuBg);
            shopButton.AttachChild(comingSoonText);
            // The buttons and the cell faces hang off overlayBg, which sits in menuLayer with the
            // title. ShowLayer hides the panel through menuLayer, and bgLayer is never hidden.
            overlayBg.AttachChild(cellFaces);
            overlayBg.AttachChild(playButton);
            overlayBg.AttachChild(shopButton);
            overlayBg.AttachChild(optionsButton);
            overlayBg.AttachChild(helpButton);
            overlayBg.AttachChild(aboutButton);

            menuLayer.AttachChild(overlayBg);
            menuLayer.AttachChild(gameTitle);

            #endregion

            // LayerManager keeps this scene. Its activate and deactivate calls, here and in
            // UpdateButtons, go through the same singleton.
            LayerManager.Instance.Scene = this;

            #region Update Handler

            var updateHandler = new UpdateHandler
            {
                OnEveryUpdate = (gameTime) =>
                {
                    // The flag limits the music and the ad request to the first frame on which the
                    // scene manager reports the menu as current. Later frames go straight to
                    // UpdateButtons.
                    if (SceneManager.Instance.CurrentScene.SceneType == Shared.SceneType.Menu && !isMenuSceneShowing)
                    {
                        isMenuSceneShowing = true;
                        AudioManager.Instance.PlayMenuMusic();
                        AdManager.RequestBannerAd();
                    }

                    UpdateButtons();
                }
            };

            RegisterUpdateHandler(updateHandler);

            #endregion
        }

        public override void OnBackKeyPress()
        {
            
        }

        public override void DisposeScene()
        {
            
        }

        #endregion

        #region Fields

        private Entity bgLayer, menuLayer;
        private OptionsLayer optionsLayer;
        private HelpLayer helpLayer;
        private AboutLayer aboutLayer;
        private Sprite gameTitle, cellFaces, overlayBg, menuBg, comingSoonText;
        private ButtonSprite playButton;
        private Sprite shopButton;
        private ButtonSprite optionsButton, helpButton, aboutButton;
        /// <summary>
        /// Set to true once the music and the ad have started; only CreateScene sets it back to
        /// false.
        /// </summary>
        bool isMenuSceneShowing;

        #endregion

        #region Methods

        /// <summary>
        /// Polls each layer's close button every frame. IsReleased is reset after handling, so one
        /// release closes the layer once and is not seen again on the next frame.
        /// </summary>
        void UpdateButtons()
        {
            // Update buttons
            if (optionsLayer.CloseButton.IsReleased)
            {
                // The layer's buttons are deactivated before the layer is detached, the reverse of
                // the order used when it opens.
                LayerManager.Instance.DeactivateOptionsButtons(optionsLayer);
                HideLayer(optionsLayer);
                optionsLayer.CloseButton.IsReleased = false;
            }

            if (helpLayer.CloseButton.IsReleased)
            {
                LayerManager.Instance.DeactivateHelpButtons(helpLayer);
                HideLayer(helpLayer);
                helpLayer.CloseButton.IsReleased = false;
            }

            if (aboutLayer.CloseButton.IsReleased)
            {
                LayerManager.Instance.DeactivateAboutButtons(aboutLayer);
                HideLayer(aboutLayer);
                aboutLayer.CloseButton.IsReleased = false;
            }
        }

        /// <summary>
        /// The menu touch areas are removed first, so taps cannot reach the hidden menu buttons
        /// while the layer is up. Then menuLayer is made invisible and inactive, and the layer is
        /// attached.
        /// </summary>
        void ShowLayer(Entity layer)
        {
            DeactivateButtons();
            HideEntity(menuLayer);
            AttachChild(layer);
        }

        /// <summary>
        /// Reverse of ShowLayer: detach the layer, show the menu panel, then register the menu
        /// buttons again.
        /// </summary>
        void HideLayer(Entity layer)
        {
            layer.DetachSelf();
            ShowEntity(menuLayer);
            ActivateButtons();
        }

        void ActivateButtons()
        {
            RegisterTouchArea(playButton);
            RegisterTouchArea(shopButton);
            RegisterTouchArea(optionsButton);
            RegisterTouchArea(helpButton);
            RegisterTouchArea(aboutButton);
        }

        /// <summary>
        /// Must stay in step with ActivateButtons and with the registrations in CreateScene, which
        /// list the same five sprites.
        /// </summary>
        void DeactivateButtons()
        {
            UnregisterTouchArea(playButton);
            UnregisterTouchArea(shopButton);
            UnregisterTouchArea(optionsButton);
            UnregisterTouchArea(helpButton);
            UnregisterTouchArea(aboutButton);
        }

        #endregion
    }
}
