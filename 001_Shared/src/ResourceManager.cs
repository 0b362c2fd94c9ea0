/*
 * Holds every font, song, sound effect and texture the game draws or plays, loaded through the XNA
 * content pipeline of a single Game and grouped into three stages: splash, menu and game. A single
 * shared instance exists from the class's first use, and Ready must hand it the Game before any
 * Load method runs, because every load reads game.Content. Each public Load/Unload pair in the
 * IResourceManager region calls one graphics helper and one audio helper for its stage. Those
 * helpers set the auto-properties from asset names built by joining a folder field with a file
 * name. Unloading mostly sets properties to null rather than freeing assets. Several stages set
 * the same properties, so what a screen sees depends on the order in which stages were loaded and
 * unloaded.
 */
using WeldeLor.Game.Managers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace Shared
{
	/// <summary>
	/// Extends BaseResourceManager by overriding its stage load and unload methods. Callers reach
	/// it through Instance and read assets from the properties, which have private setters and stay
	/// null until their stage has loaded.
	/// </summary>
	public class ResourceManager : BaseResourceManager
	{
		/// <summary>
		/// Built by the static initializer, so the object exists before Ready is called; Ready only
		/// fills in its game field.
		/// </summary>
		private static readonly ResourceManager instance = new ResourceManager();
		/// <summary>
		/// Source of the ContentManager for every load. It is null until Ready runs, and a Load
		/// method called before that throws NullReferenceException, which the FileNotFoundException
		/// handlers do not catch.
		/// </summary>
		private Microsoft.Xna.Framework.Game game;

        /// <summary>
        /// Folder prefixes are joined to asset names with no separator or extension added, so each
        /// must keep its trailing slash. For example, graphicsMenuButtonsPath plus "play_button"
        /// gives "graphics/menu/buttons/play_button", which the content manager looks up under its
        /// root directory.
        /// </summary>
        private string fontsPath = "fonts/";
        private string musicPath = "music/";
        private string soundsPath = "sounds/";
        private string graphicsSplashPath = "graphics/splash/";
        private string graphicsMenuPath = "graphics/menu/";
        private string graphicsMenuTitlesPath = "graphics/menu/titles/";
        private string graphicsMenuButtonsPath = "graphics/menu/buttons/";
        private string graphicsShopPath = "graphics/menu/shop/";
        private string graphicsAboutPath = "graphics/menu/about/";
        private string graphicsHelpPath = "graphics/menu/help/";
        private string graphicsGamePath = "graphics/game/";
        private string graphicsGameButtonsPath = "graphics/game/buttons/";
        private string graphicsGameCellsPath = "graphics/game/cells/";
        private string graphicsGameInstructionsPath = "graphics/game/instructions/";
        private string graphicsGameNumbersPath = "graphics/game/numbers/";
        private string graphicsGameSkillsPath = "graphics/game/skills/";

		/// <summary>
		/// Public, so other code can create separate objects; those get no game from Ready, which
		/// writes only to the shared instance.
		/// </summary>
		public ResourceManager ()
		{
		}
				
		/// <summary>
		/// Returns the same object on every read; this is the instance Ready configures.
		/// </summary>
		public static ResourceManager Instance 
		{ 
			get {
				return instance; 
			}
		}

        // Fonts
        public SpriteFont ArialFont { get; private set; }
        public SpriteFont PipeDreamFont { get; private set; }

        // Music
        public Song MenuMusic { get; private set; }
        public Song GameMusic { get; private set; }

        // Sounds
        public SoundEffect SoundButton { get; private set; }
        public SoundEffect SoundNewCell { get; private set; }
        public SoundEffect SoundError { get; private set; }
        public SoundEffect SoundPoint { get; private set; }
        public SoundEffect SoundWarp { get; private set; }
        public SoundEffect SoundMorph { get; private set; }
        public SoundEffect SoundBomb { get; private set; }
        public SoundEffect SoundLink { get; private set; }

        // Splash Graphics
        public Texture2D CgLogo { get; private set; }
        public Texture2D SplashRandomCell { get; private set; }
        public Texture2D SplashWhiteGlow { get; private set; }
        public Texture2D SplashCellContainer { get; private set; }

        // Menu Graphics
        public Texture2D PlayButton { get; private set; }
        public Texture2D ShopButton { get; private set; }
        public Texture2D OptionsButton { get; private set; }
        public Texture2D HelpButton { get; private set; }
        public Texture2D AboutButton { get; private set; }
        public Texture2D CloseButton { get; private set; }
        public Texture2D BackButton { get; private set; }
        public Texture2D GameTitle { get; private set; }
        public Texture2D CellFaces { get; private set; }
        public Texture2D OverlayBg { get; private set; }
        public Texture2D MenuBg { get; private set; }

        // Shop Page graphics
        public Texture2D ShopTitle { get; private set; }
        public Texture2D ShopDisabledButton { get; private set; }
        public Texture2D ComingSoonText { get; private set; }
        public Texture2D CellPointsBoard { get; private set; }
        public Texture2D CellPointsIcon { get; private set; }

        // Options Page graphics
        public Texture2D OptionsTitle { get; private set; }
        public Texture2D OptionsSoundOnButton { get; private set; }
        public Texture2D OptionsSoundOffButton { get; private set; }
        public Texture2D OptionsMusicOnButton { get; private set; }
        public Texture2D OptionsMusicOffButton { get; private set; }
        public Texture2D OptionsRateButton { get; private set; }
        public Texture2D OptionsShareButton { get; private set; }

        // Help Page graphics
        public Texture2D HelpTitle { get; private set; }
        public Texture2D HelpMechanicsButton { get; private set; }
        public Texture2D HelpSkillsButton { get; private set; }
        public Texture2D HelpScoringButton { get; private set; }
        public Texture2D HelpCellPointsButton { get; private set; }
        public Texture2D HelpTutorialButton { get; private set; }
        public Texture2D HelpMechanicsInfo { get; private set; }
        public Texture2D HelpSkillsInfo { get; private set; }
        public Texture2D HelpScoringInfo { get; private set; }
        public Texture2D HelpCellPointsInfo { get; private set; }

        // About Page graphics
        public Texture2D AboutTitle { get; private set; }
        public Texture2D AboutGameTitle { get; private set; }
        public Texture2D AboutVersion { get; private set; }
        public Texture2D AboutCgButton { get; private set; }
        public Texture2D AboutFacebookButton { get; private set; }
        public Texture2D AboutTwitterButton { get; private set; }
        public Texture2D AboutCopyright { get; private set; }

        // Loading Graphics
        public Texture2D LoadingRandomCell { get; private set; }
        public Texture2D LoadingWhiteGlow { get; private set; }
        public Texture2D LoadingCellContainer { get; private set; }

        // Game Graphics
        public Texture2D[] NumbersText { get { return new[] { Zero, One, Two, Three, Four, Five, Six, Seven, Eight, Nine }; } }
        /// <summary>
        /// Zero through Nine fill NumbersText in order, so NumbersText[d] is the texture for digit
        /// d; for example, index 7 returns Seven. The array is rebuilt on every read, and its
        /// entries are null after UnloadGameGraphics until a later load assigns them again.
        /// </summary>
        public Texture2D Zero { get; private set; }
        public Texture2D One { get; private set; }
        public Texture2D Two { get; private set; }
        public Texture2D Three { get; private set; }
        public Texture2D Four { get; private set; }
        public Texture2D Five { get; private set; }
        public Texture2D Six { get; private set; }
        public Texture2D Seven { get; private set; }
        public Texture2D Eight { get; private set; }
        public Texture2D Nine { get; private set; }
        public Texture2D BlueCell { get; private set; }
        public Texture2D YellowCell { get; private set; }
        public Texture2D OrangeCell { get; private set; }
        public Texture2D GreenCell { get; private set; }
        public Texture2D RedCell { get; private set; }
        public Texture2D PinkCell { get; private set; }
        public Texture2D GrayCell { get; private set; }
        public Texture2D Warp { get; private set; }
        public Texture2D Morph { get; private set; }
        public Texture2D Bomb { get; private set; }
        public Texture2D Link { get; private set; }
        public Texture2D WarpDisabled { get; private set; }
        public Texture2D MorphDisabled { get; private set; }
        public Texture2D BombDisabled { get; private set; }
        public Texture2D LinkDisabled { get; private set; }
        public Texture2D WarpGlow { get; private set; }
        public Texture2D MorphGlow { get; private set; }
        public Texture2D BombGlow { get; private set; }
        public Texture2D LinkGlow { get; private set; }
        public Texture2D ScoreText { get; private set; }
        public Texture2D BestText { get; private set; }
        public Texture2D TurnsText { get; private set; }
        public Texture2D NextIcon { get; private set; }
        public Texture2D NextContainer { get; private set; }
        public Texture2D WhiteParticle { get; private set; }
        public Texture2D WhiteGlow { get; private set; }
        public Texture2D CellContainer { get; private set; }
        public Texture2D GameBg { get; private set; }
        public Texture2D PauseButton { get; private set; }
        public Texture2D ResumeButton { get; private set; }
        public Texture2D RestartButton { get; private set; }
        public Texture2D MainMenuButton { get; private set; }
        public Texture2D PausedText { get; private set; }
        public Texture2D PauseBg { get; private set; }
        public Texture2D GrayOverlay { get; private set; }
        public Texture2D GameOverText { get; private set; }
        public Texture2D GameOverBg { get; private set; }

        // Tutorial graphics
        public Texture2D WelcomeText { get; private set; }
        public Texture2D InstructText { get; private set; }
        public Texture2D CellPointsText { get; private set; }
        public Texture2D CellPoints2Text { get; private set; }
        public Texture2D SkillText { get; private set; }
        public Texture2D WarpText { get; private set; }
        public Texture2D MorphText { get; private set; }
        public Texture2D BombText { get; private set; }
        public Texture2D LinkText { get; private set; }
        public Texture2D EndingText { get; private set; }
        public Texture2D Hand { get; private set; }
        public Texture2D SkipAndPlayButton { get; private set; }
        public Texture2D NextButton { get; private set; }
        public Texture2D CompleteButton { get; private set; }
        public Texture2D InstructionBg { get; private set; }

		#region IResourceManager implementation

		/// <summary>
		/// Fonts are loaded in this stage and nowhere else, and no unload method clears them, so
		/// ArialFont and PipeDreamFont stay set for every later screen.
		/// </summary>
		public override void LoadSplashContents ()
		{
            LoadFonts();
			LoadSplashGraphics ();
			LoadSplashAudio ();
		}

		/// <summary>
		/// The audio helper does nothing, so only the splash textures are affected.
		/// </summary>
		public override void UnloadSplashContents ()
		{
			UnloadSplashGraphics ();
			UnloadSplashAudio ();	
		}
				
		/// <summary>
		/// Besides the menu pages, this also sets the digit textures Zero to Nine, which
		/// LoadGameGraphics sets again, and the three loading-screen textures.
		/// </summary>
		public override void LoadMenuContents ()
		{					
			LoadMenuGraphics ();
			LoadMenuAudio ();	
		}

		/// <summary>
		/// Clears only part of what LoadMenuContents set; UnloadMenuGraphics and UnloadMenuAudio
		/// decide which properties survive.
		/// </summary>
		public override void UnloadMenuContents ()
		{
			UnloadMenuGraphics ();
			UnloadMenuAudio ();	
		}

		/// <summary>
		/// Does not load SoundButton, which comes only from the menu stage, so SoundButton is set
		/// during play only if LoadMenuContents ran earlier.
		/// </summary>
		public override void LoadGameContents ()
		{	
			LoadGameGraphics ();
			LoadGameAudio ();	
		}

		/// <summary>
		/// Nulls the core game textures and all game sounds; fonts, SoundButton and the menu-stage
		/// textures are left as they are.
		/// </summary>
		public override void UnloadGameContents ()
		{
			UnloadGameGraphics ();
			UnloadGameAudio ();
		}

		/// <summary>
		/// Loads run in order inside one try block, so a missing asset stops the method at that
		/// line. Every later property then keeps its old value, which is null on the first run.
		/// </summary>
		protected override void LoadSplashGraphics ()
		{
            try
            {
                this.CgLogo = game.Content.Load<Texture2D>(graphicsSplashPath + "cg_logo");

                // Called just before RandomCellAsset is read, so the name used below comes from
                // this call rather than an earlier one; LoadMenuGraphics makes its own call before
                // picking the loading cell.
                CellRandomizer.Randomize();

                // RandomCellAsset supplies only the file name; it is joined to the cells folder,
                // so it must name an asset under graphics/game/cells/.
                this.SplashRandomCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + CellRandomizer.RandomCellAsset);
                // The content manager returns its cached object for a name it has already loaded.
                // This name is also used for LoadingWhiteGlow and WhiteGlow, so all three
                // properties can hold one texture.
                this.SplashWhiteGlow = game.Content.Load<Texture2D>(graphicsGamePath + "white_glow");
                this.SplashCellContainer = game.Content.Load<Texture2D>(graphicsGamePath + "cell_container_vertical"); ; // for Phone (vertical)
            }
            catch (FileNotFoundException fnf)
            {
                // The exception's text is built and discarded, so a missing file is neither logged
                // nor rethrown. Only FileNotFoundException is handled, and any other exception
                // from Load reaches the caller.
                fnf.ToString();
            }
		}

		/// <summary>
		/// Disposes only CgLogo; the other three are just dereferenced. The glow and vertical
		/// container names are also loaded for the loading and game screens, and the content
		/// manager hands out one cached object per name. Disposing them here would therefore
		/// dispose the texture those other properties use.
		/// </summary>
		protected override void UnloadSplashGraphics ()
		{
            // Throws NullReferenceException if CgLogo was never set, for example when its load
            // failed with FileNotFoundException. Clearing the reference after Dispose stops reads
            // of a disposed texture through this property.
            this.CgLogo.Dispose();
            this.CgLogo = null;

            this.SplashRandomCell = null;
            this.SplashWhiteGlow = null;
            this.SplashCellContainer = null;
		}

		/// <summary>
		/// Empty override; the splash stage has no audio.
		/// </summary>
		protected override void LoadSplashAudio ()
		{
			// No audio to load
		}

		protected override void UnloadSplashAudio ()		
		{
			// No audio to unload
		}			

		/// <summary>
		/// Loads everything the menu and its sub-pages draw in one try block, so a missing asset
		/// leaves every property after it unchanged for this call. The block ends with the
		/// loading-screen set.
		/// </summary>
		protected override void LoadMenuGraphics()
		{
            try
            {
                // Menu Graphics
                this.PlayButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "play_button");
                this.ShopButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "shop_button");
                this.OptionsButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "options_button");
                this.HelpButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "help_button");
                this.AboutButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "about_button");
                this.CloseButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "close_button");
                this.BackButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "back_button");
                this.GameTitle = game.Content.Load<Texture2D>(graphicsMenuPath + "game_title"); // for Phone
                this.CellFaces = game.Content.Load<Texture2D>(graphicsMenuPath + "cell_faces"); // for Phone
                this.OverlayBg = game.Content.Load<Texture2D>(graphicsMenuPath + "overlay_bg");
                this.MenuBg = game.Content.Load<Texture2D>(graphicsMenuPath + "menu_bg"); // for Phone

                // Game graphics
                this.Zero = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "0");
                // The digits are loaded in the menu stage as well as the game stage, and the
                // content manager's cache returns the same objects to both. Reloading them here
                // restores the digits after UnloadGameGraphics has cleared them.
                this.One = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "1");
                this.Two = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "2");
                this.Three = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "3");
                this.Four = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "4");
                this.Five = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "5");
                this.Six = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "6");
                this.Seven = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "7");
                this.Eight = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "8");
                this.Nine = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "9");

                // Shop Page graphics
                this.ShopTitle = game.Content.Load<Texture2D>(graphicsMenuTitlesPath + "shop_title");
                this.ShopDisabledButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "shop_disabled_button");
                this.ComingSoonText = game.Content.Load<Texture2D>(graphicsShopPath + "game_coming_soon_text"); // for Phone
                this.CellPointsBoard = game.Content.Load<Texture2D>(graphicsShopPath + "cp_board"); // for Phone
                // CellPointsIcon is also set by LoadGameGraphics and cleared only by
                // UnloadMenuGraphics, so after a stage change its value depends on which of those
                // two ran last.
                this.CellPointsIcon = game.Content.Load<Texture2D>(graphicsShopPath + "cp_icon"); // for Phone

                // Options Page graphics
                this.OptionsTitle = game.Content.Load<Texture2D>(graphicsMenuTitlesPath + "options_title");
                this.OptionsSoundOnButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "options_sound_on_button");
                this.OptionsSoundOffButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "options_sound_off_button");
                this.OptionsMusicOnButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "options_music_on_button");
                this.OptionsMusicOffButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "options_music_off_button");
                this.OptionsRateButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "options_rate_button"); // for Phone
                this.OptionsShareButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "options_share_button"); // for Phone

                // Help Page graphics
                this.HelpTitle = game.Content.Load<Texture2D>(graphicsMenuTitlesPath + "help_title");
                this.HelpMechanicsButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "help_mechanics_button");
                this.HelpSkillsButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "help_skills_button");
                this.HelpScoringButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "help_scoring_button");
                this.HelpCellPointsButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "help_cell_points_button"); // for Phone
                this.HelpTutorialButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "help_tutorial_button");
                this.HelpMechanicsInfo = game.Content.Load<Texture2D>(graphicsHelpPath + "help_mechanics_info");
                this.HelpSkillsInfo = game.Content.Load<Texture2D>(graphicsHelpPath + "help_skills_info");
                this.HelpScoringInfo = game.Content.Load<Texture2D>(graphicsHelpPath + "help_scoring_info");
                this.HelpCellPointsInfo = game.Content.Load<Texture2D>(graphicsHelpPath + "help_cell_points_info"); // for Phone

                // About Page graphics
                this.AboutTitle = game.Content.Load<Texture2D>(graphicsMenuTitlesPath + "about_title");
                this.AboutGameTitle = game.Content.Load<Texture2D>(graphicsAboutPath + "about_game_title"); // for Phone
                this.AboutVersion = game.Content.Load<Texture2D>(graphicsAboutPath + "about_version"); // for Phone
                this.AboutCgButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "about_cg_button");
                this.AboutFacebookButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "about_facebook_button");
                this.AboutTwitterButton = game.Content.Load<Texture2D>(graphicsMenuButtonsPath + "about_twitter_button");
                this.AboutCopyright = game.Content.Load<Texture2D>(graphicsAboutPath + "about_copyright");

                // Loading Graphics
                CellRandomizer.Randomize();

                // Uses the cell chosen by the Randomize call just above. It is set again on every
                // menu load and is not cleared by UnloadMenuGraphics.
                this.LoadingRandomCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + CellRandomizer.RandomCellAsset);
                this.LoadingWhiteGlow = game.Content.Load<Texture2D>(graphicsGamePath + "white_glow");
                // Same vertical container asset as SplashCellContainer, so it shares that cached
                // texture; the game stage loads the horizontal one instead.
                this.LoadingCellContainer = game.Content.Load<Texture2D>(graphicsGamePath + "cell_container_vertical"); ; // for Phone (vertical)
            }
            catch (FileNotFoundException fnf)
            {
                // As in LoadSplashGraphics, the message is dropped and the method returns with the
                // remaining properties unchanged.
                fnf.ToString();
            }
		}

		/// <summary>
		/// Only these ten properties are cleared. The other menu buttons, overlay, options, help,
		/// about, digit and loading textures keep their references. Nothing is disposed or unloaded
		/// from the content manager here; the properties simply stop pointing at the textures.
		/// </summary>
		protected override void UnloadMenuGraphics()
		{
            // Menu Graphics
            this.PlayButton = null;
            this.ShopButton = null;
            this.GameTitle = null;
            this.CellFaces = null;
            this.MenuBg = null;

            // Shop Page graphics
            this.ShopTitle = null;
            this.ShopDisabledButton = null;
            this.ComingSoonText = null;
            this.CellPointsBoard = null;
            this.CellPointsIcon = null;
		}

		/// <summary>
		/// Both loads share one try block, so a missing menu_music file also leaves SoundButton
		/// unset.
		/// </summary>
		protected override void LoadMenuAudio()
		{
            try
            {
                this.MenuMusic = game.Content.Load<Song>(musicPath + "menu_music");

                this.SoundButton = game.Content.Load<SoundEffect>(soundsPath + "sound_button");
            }
            catch (FileNotFoundException fnf)
            {
                fnf.ToString();
            }

		}

		protected override void UnloadMenuAudio()
		{            
            // Only the song is cleared; SoundButton stays set, so it remains available after the
            // menu unloads.
            this.MenuMusic = null;
		}			

		/// <summary>
		/// Loads play-screen textures, then the tutorial set, in one try block. A missing
		/// play-screen asset therefore also skips every tutorial load after it.
		/// </summary>
		protected override void LoadGameGraphics()
		{
            try
            {
                this.Zero = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "0");
                this.One = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "1");
                this.Two = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "2");
                this.Three = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "3");
                this.Four = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "4");
                this.Five = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "5");
                this.Six = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "6");
                this.Seven = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "7");
                this.Eight = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "8");
                this.Nine = game.Content.Load<Texture2D>(graphicsGameNumbersPath + "9");
                this.BlueCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + "blue_cell");
                this.YellowCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + "yellow_cell");
                this.OrangeCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + "orange_cell");
                this.GreenCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + "green_cell");
                this.RedCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + "red_cell");
                this.PinkCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + "pink_cell");
                this.GrayCell = game.Content.Load<Texture2D>(graphicsGameCellsPath + "gray_cell");
                this.Warp = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "warp");
                this.Morph = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "morph");
                this.Bomb = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "bomb");
                this.Link = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "link");
                this.WarpDisabled = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "warp_disabled");
                this.MorphDisabled = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "morph_disabled");
                this.BombDisabled = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "bomb_disabled");
                this.LinkDisabled = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "link_disabled");
                this.WarpGlow = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "warp_glow");
                this.MorphGlow = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "morph_glow");
                this.BombGlow = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "bomb_glow");
                this.LinkGlow = game.Content.Load<Texture2D>(graphicsGameSkillsPath + "link_glow");
                this.ScoreText = game.Content.Load<Texture2D>(graphicsGamePath + "score_text");
                this.BestText = game.Content.Load<Texture2D>(graphicsGamePath + "best_text");
                this.TurnsText = game.Content.Load<Texture2D>(graphicsGamePath + "turns_text");
                this.NextIcon = game.Content.Load<Texture2D>(graphicsGamePath + "icon_next");
                this.NextContainer = game.Content.Load<Texture2D>(graphicsGamePath + "next_container");
                // Loaded from the shop folder, not a game folder, and reassigns the property the
                // menu stage also sets.
                this.CellPointsIcon = game.Content.Load<Texture2D>(graphicsShopPath + "cp_icon");
                this.WhiteParticle = game.Content.Load<Texture2D>(graphicsGamePath + "white_particle");
                // white_glow is the same asset as the splash and loading glow, so these properties
                // can point at one cached texture.
                this.WhiteGlow = game.Content.Load<Texture2D>(graphicsGamePath + "white_glow");
                this.CellContainer = game.Content.Load<Texture2D>(graphicsGamePath + "cell_container_horizontal"); // for Tablet (Horizontal)
                this.GameBg = game.Content.Load<Texture2D>(graphicsGamePath + "game_bg");
                this.PauseButton = game.Content.Load<Texture2D>(graphicsGameButtonsPath + "pause_button");
                this.ResumeButton = game.Content.Load<Texture2D>(graphicsGameButtonsPath + "resume_button");
                this.RestartButton = game.Content.Load<Texture2D>(graphicsGameButtonsPath + "restart_button");
                this.MainMenuButton = game.Content.Load<Texture2D>(graphicsGameButtonsPath + "main_menu_button");
                this.PausedText = game.Content.Load<Texture2D>(graphicsGamePath + "paused_text");
                // PauseBg and GameOverBg load the menu overlay_bg, the same asset as OverlayBg, so
                // the three share one cached texture. Nulling one property does not clear the
                // others.
                this.PauseBg = game.Content.Load<Texture2D>(graphicsMenuPath + "overlay_bg");
                this.GrayOverlay = game.Content.Load<Texture2D>(graphicsGamePath + "gray_overlay");
                this.GameOverText = game.Content.Load<Texture2D>(graphicsGamePath + "game_over_text");
                this.GameOverBg = game.Content.Load<Texture2D>(graphicsMenuPath + "overlay_bg");

                // Instruction graphics
                this.WelcomeText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "welcome_text");
                this.InstructText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "instruct_text");
                this.CellPointsText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "cellpoints_text");
                this.CellPoints2Text = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "cellpoints2_text");
                this.SkillText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "skill_text");
                this.WarpText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "warp_text");
                this.MorphText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "morph_text");
                this.BombText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "bomb_text");
                this.LinkText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "link_text");
                this.EndingText = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "ending_text");
                this.Hand = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "hand");
                this.SkipAndPlayButton = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "skip_and_play_button");
                this.NextButton = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "next_button");
                this.CompleteButton = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "complete_button");
                this.InstructionBg = game.Content.Load<Texture2D>(graphicsGameInstructionsPath + "instruction_bg");
            }
            catch (FileNotFoundException fnf)
            {
                fnf.ToString();
            }
		}

		/// <summary>
		/// Clears the core play textures. The disabled and glow skill textures, CellPointsIcon and
		/// every tutorial texture are not cleared here, so they keep their references after the
		/// game stage unloads.
		/// </summary>
		protected override void UnloadGameGraphics()
		{
            // Clearing the digits also makes the NumbersText entries null until LoadMenuGraphics
            // or LoadGameGraphics assigns them again.
            this.Zero = null;
            this.One = null;
            this.Two = null;
            this.Three = null;
            this.Four = null;
            this.Five = null;
            this.Six = null;
            this.Seven = null;
            this.Eight = null;
            this.Nine = null;
            this.BlueCell = null;
            this.YellowCell = null;
            this.OrangeCell = null;
            this.GreenCell = null;
            this.RedCell = null;
            this.PinkCell = null;
            this.GrayCell = null;
            this.Warp = null;
            this.Morph = null;
            this.Bomb = null;
            this.Link = null;
            this.ScoreText = null;
            this.BestText = null;
            this.TurnsText = null;
            this.NextIcon = null;
            this.NextContainer = null;
            this.WhiteParticle = null;
            this.WhiteGlow = null;
            this.CellContainer = null;
            this.GameBg = null;
            this.PauseButton = null;
            this.ResumeButton = null;
            this.RestartButton = null;
            this.MainMenuButton = null;
            this.PausedText = null;
            this.PauseBg = null;
            this.GrayOverlay = null;
            this.GameOverText = null;
			this.GameOverBg = null;
		}

		/// <summary>
		/// Game music and the seven gameplay sounds share one try block, so a failure on an early
		/// file leaves the later sound properties as they were.
		/// </summary>
		protected override void LoadGameAudio()
		{
            try
            {
                this.GameMusic = game.Content.Load<Song>(musicPath + "game_music");

                this.SoundNewCell = game.Content.Load<SoundEffect>(soundsPath + "sound_new_cell");
                this.SoundError = game.Content.Load<SoundEffect>(soundsPath + "sound_error");
                this.SoundPoint = game.Content.Load<SoundEffect>(soundsPath + "sound_point");
                this.SoundWarp = game.Content.Load<SoundEffect>(soundsPath + "sound_warp");
                this.SoundMorph = game.Content.Load<SoundEffect>(soundsPath + "sound_morph");
                this.SoundBomb = game.Content.Load<SoundEffect>(soundsPath + "sound_bomb");
                this.SoundLink = game.Content.Load<SoundEffect>(soundsPath + "sound_link");
            }
            catch (FileNotFoundException fnf)
            {
                fnf.ToString();
            }
		}

		/// <summary>
		/// Clears exactly the properties LoadGameAudio sets.
		/// </summary>
		protected override void UnloadGameAudio()		
		{
            this.GameMusic = null;
            this.SoundNewCell = null;
            this.SoundError = null;
            this.SoundPoint = null;
            this.SoundWarp = null;
            this.SoundMorph = null;
            this.SoundBomb = null;
            this.SoundLink = null;
		}

        #endregion

        #region Fonts
        /// <summary>
        /// Public and outside the stage methods, so it can be called on its own, though it still
        /// needs Ready first. Calling it again gets the content manager's cached fonts back.
        /// </summary>
        public void LoadFonts()
        {
            try
            {
                // Labels
                this.ArialFont = game.Content.Load<SpriteFont>(fontsPath + "arial");
                this.PipeDreamFont = game.Content.Load<SpriteFont>(fontsPath + "pipeDream");
            }
            catch (FileNotFoundException fnf)
            {
                fnf.ToString();
            }
        }
        #endregion

        #region Ready
        /// <summary>
        /// Must run before any Load method, since every load goes through game.Content. Calling it
        /// again changes the Game used by later loads but reloads nothing already set.
        /// </summary>
        public static void Ready(Microsoft.Xna.Framework.Game game)
        {
            instance.game = game;
        }
        #endregion
    }
}
