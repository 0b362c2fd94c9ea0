namespace Shared
{
    /// <summary>
    /// Registers the buttons of the options, help and about layers as touch areas of the scene that shows them.
    /// </summary>
    public class LayerManager
    {
        #region LayerManager Singleton

        static readonly LayerManager instance = new LayerManager();

        public static LayerManager Instance { get { return instance; } }

        #endregion

        #region Properties

        public BaseScene Scene { get; set; }

        #endregion

        #region Methods

        public void ActivateOptionsButtons(OptionsLayer optionsLayer)
        {
            Scene.RegisterTouchArea(optionsLayer.SoundButton);
            Scene.RegisterTouchArea(optionsLayer.MusicButton);
            Scene.RegisterTouchArea(optionsLayer.RateButton);
            Scene.RegisterTouchArea(optionsLayer.ShareButton);
            Scene.RegisterTouchArea(optionsLayer.CloseButton);
        }

        public void DeactivateOptionsButtons(OptionsLayer optionsLayer)
        {
            Scene.UnregisterTouchArea(optionsLayer.SoundButton);
            Scene.UnregisterTouchArea(optionsLayer.MusicButton);
            Scene.UnregisterTouchArea(optionsLayer.RateButton);
            Scene.UnregisterTouchArea(optionsLayer.ShareButton);
            Scene.UnregisterTouchArea(optionsLayer.CloseButton);
        }

        public void ActivateHelpButtons(HelpLayer helpLayer)
        {
            Scene.RegisterTouchArea(helpLayer.MechanicsButton);
            Scene.RegisterTouchArea(helpLayer.SkillsButton);
            Scene.RegisterTouchArea(helpLayer.ScoringButton);
            Scene.RegisterTouchArea(helpLayer.CellPointsButton);
            Scene.RegisterTouchArea(helpLayer.TutorialButton);
            Scene.RegisterTouchArea(helpLayer.CloseButton);
        }

        public void DeactivateHelpButtons(HelpLayer helpLayer)
        {
            Scene.UnregisterTouchArea(helpLayer.MechanicsButton);
            Scene.UnregisterTouchArea(helpLayer.SkillsButton);
            Scene.UnregisterTouchArea(helpLayer.ScoringButton);
            Scene.UnregisterTouchArea(helpLayer.CellPointsButton);
            Scene.UnregisterTouchArea(helpLayer.TutorialButton);
            Scene.UnregisterTouchArea(helpLayer.CloseButton);
        }

        public void ActivateAboutButtons(AboutLayer aboutLayer)
        {
            Scene.RegisterTouchArea(aboutLayer.AboutCgButton);
            Scene.RegisterTouchArea(aboutLayer.AboutFacebookButton);
            Scene.RegisterTouchArea(aboutLayer.CloseButton);
        }

        public void DeactivateAboutButtons(AboutLayer aboutLayer)
        {
            Scene.UnregisterTouchArea(aboutLayer.AboutCgButton);
            Scene.UnregisterTouchArea(aboutLayer.AboutFacebookButton);
            Scene.UnregisterTouchArea(aboutLayer.CloseButton);
        }

        #endregion
    }
}
