/*
 * A process-wide singleton holding one scene. Each Activate or Deactivate call passes one layer's
 * buttons to SetTouch, which registers or unregisters every one of them with that scene. Scene
 * must be set before any call and changed when another scene shows the layers; while it is null,
 * any call throws.
 */
using WeldeLor.Entity.Scene;

namespace Shared
{
    /// <summary>
    /// Registers the buttons of the options, help and about layers as touch areas of the scene that shows them.
    /// </summary>
    public class LayerManager
    {
        #region LayerManager Singleton

        /// <summary>
        /// Created once with the type, so every caller shares the same Scene.
        /// </summary>
        static readonly LayerManager instance = new LayerManager();

        public static LayerManager Instance { get { return instance; } }

        #endregion

        #region Properties

        public BaseScene Scene { get; set; }

        #endregion

        #region Methods

        public void ActivateOptionsButtons(OptionsLayer optionsLayer)
        {
            // Each Activate and its Deactivate list the same buttons; a button left out of one
            // stays registered after its layer closes.
            SetTouch(true, optionsLayer.SoundButton, optionsLayer.MusicButton, optionsLayer.RateButton, optionsLayer.ShareButton, optionsLayer.CloseButton);
        }

        public void DeactivateOptionsButtons(OptionsLayer optionsLayer)
        {
            SetTouch(false, optionsLayer.SoundButton, optionsLayer.MusicButton, optionsLayer.RateButton, optionsLayer.ShareButton, optionsLayer.CloseButton);
        }

        public void ActivateHelpButtons(HelpLayer helpLayer)
        {
            SetTouch(true, helpLayer.MechanicsButton, helpLayer.SkillsButton, helpLayer.ScoringButton, helpLayer.CellPointsButton, helpLayer.TutorialButton, helpLayer.CloseButton);
        }

        public void DeactivateHelpButtons(HelpLayer helpLayer)
        {
            SetTouch(false, helpLayer.MechanicsButton, helpLayer.SkillsButton, helpLayer.ScoringButton, helpLayer.CellPointsButton, helpLayer.TutorialButton, helpLayer.CloseButton);
        }

        public void ActivateAboutButtons(AboutLayer aboutLayer)
        {
            SetTouch(true, aboutLayer.AboutCgButton, aboutLayer.AboutFacebookButton, aboutLayer.AboutTwitterButton, aboutLayer.CloseButton);
        }

        public void DeactivateAboutButtons(AboutLayer aboutLayer)
        {
            SetTouch(false, aboutLayer.AboutCgButton, aboutLayer.AboutFacebookButton, aboutLayer.AboutTwitterButton, aboutLayer.CloseButton);
        }

        /// <summary>
        /// An empty list does nothing. Whether a second Activate registers a button twice depends
        /// on the scene's RegisterTouchArea.
        /// </summary>
        void SetTouch(bool isTouchable, params ITouchArea[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (isTouchable)
                    Scene.RegisterTouchArea(buttons[i]);
                else
                    Scene.UnregisterTouchArea(buttons[i]);
            }
        }

        #endregion
    }
}
