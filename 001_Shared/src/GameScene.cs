/*
 * Runs the main board game: CreateScene builds the 9x9 container grid, HUD, skill buttons, pause
 * and game-over panels, then registers one per-frame handler that switches between OnPauseGame,
 * OnResumeGame and OnGameOver. During play the player taps a cell and then a container, and the
 * cell walks there along an A* path. After a short timer, DetectScore removes flagged groups, and
 * if nothing scored, AttachCells drops the previewed next cells into random free containers.
 * UpdateAllCells rebuilds same-colour groups and flags those of six or more, and large matches
 * earn cellPoints that the four skills spend. Each move saves the board, LoadLastGame restores it,
 * and a full board ends the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeldeLor.Engine.Handler;
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Entity;
using WeldeLor.Entity.Modifier;
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
	public class GameScene : BaseScene
	{
		#region Basic/Basic
		
		// The number of rows for the cell containers
		private const int CellContainerRowCount = 9;

		// The number of columns for the cell containers
		private const int CellContainerColumnCount = 9;

		// The speed of moving a cell
		private const float CellMoveSpeed = 0.18f;

		// The speed of scaling a cell
		private const float CellScaleSpeed = 0.25f;

		// The speed timer for matching 
		private const float CellMatchSpeed = 0.1f;

		// The speed fading the highlighted cell container
		private const float HighlightFadeSpeed = 1f;

		/// <summary>
		/// Only created and attached in tutorial mode; otherwise stays null.
		/// </summary>
		private Entity tutorialLayer;
		private Entity bgLayer;
		/// <summary>
		/// Holds the cell container grid and the white selection glow; hidden together with
		/// cellLayer and hudLayer while paused or after game over.
		/// </summary>
		private Entity containerLayer;
		private Entity cellLayer;
		private Entity hudLayer;
		private Entity pausedLayer;
		private Entity gameOverLayer;

		/// <summary>
		/// These three are attached to the scene only while shown, through ShowLayer and HideLayer.
		/// </summary>
		private OptionsLayer optionsLayer;
		private HelpLayer helpLayer;
		private AboutLayer aboutLayer;

		private Sprite scoreText;
		private Sprite bestText;
		private Sprite turnsText;
		private Sprite pausedText;
		private Sprite gameOverText;

		private Sprite nextIcon;
		private Sprite nextContainer;
		private Sprite cellPointsIcon;
		private Sprite cellPointsContainer;
		/// <summary>
		/// Glow shown behind the selected cell, tinted with its colour; the warp skill shrinks it,
		/// and StopSelectAnimation restores its 0.45 scale.
		/// </summary>
		private Sprite whiteGlow;

		private Sprite warpDisabledSkill;
		private Sprite morphDisabledSkill;
		private Sprite bombDisabledSkill;
		private Sprite linkDisabledSkill;

		private Sprite warpGlowSkill;
		private Sprite morphGlowSkill;
		private Sprite bombGlowSkill;
		private Sprite linkGlowSkill;

		private Sprite gameBg;
		private Sprite pauseBg;
		private Sprite gameOverBg;
		private Sprite grayOverlay;

		private WarpSkill warpSkill;
		private MorphSkill morphSkill;
		private BombSkill bombSkill;
		private LinkSkill linkSkill;
		private ButtonSprite pauseButton;
		private ButtonSprite resumeButton;
		private ButtonSprite restartButton;
		private ButtonSprite mainMenuButton;
		private ButtonSprite optionsButton;
		private ButtonSprite helpButton;
		private ButtonSprite aboutButton;

		/// <summary>
		/// Sequence of per-step moves for the cell travelling along a path; non-null only while
		/// that move is running, and UpdateCellContainers polls it every frame to detect arrival.
		/// </summary>
		private SequenceEntityModifier pathSequenceEntityModifier;

		/// <summary>
		/// Looping bounce on the selected cell; kept so the warp skill can unregister it before its
		/// own scale animation.
		/// </summary>
		private LoopEntityModifier bounceLoopEntityModifier;

		/// <summary>
		/// Search from the last run; HighlightPath reads its PathTaken while the move is running.
		/// </summary>
		private AStarSearch aStar;
		private CellGenerator cellGenerator;
		private CellContainerMatrix cellContainerMatrix;
		/// <summary>
		/// Destination of the current move or warp; ClearSelectedCell binds the cell to it.
		/// </summary>
		private CellContainer currentSelectedCellContainer;
		/// <summary>
		/// Source container of the selected cell; DeselectCellContainer clears it, and a tapped
		/// container is ignored while it is null.
		/// </summary>
		private CellContainer lastSelectedCellContainer;
		private Cell selectedCell;

		private NumberDisplay scoreDisplay;
		private NumberDisplay bestDisplay;
		private NumberDisplay turnsDisplay;
		private NumberDisplay cellPointsDisplay;
		private RateDialog rateDialog;

		private Random random;
		/// <summary>
		/// Every cell on the board; removed cells are taken out by DetectScore, and the count
		/// decides when the board is full.
		/// </summary>
		private List<Cell> allCells;
		/// <summary>
		/// Cells waiting to be placed on the board by the next AttachCells run.
		/// </summary>
		private List<Cell> nextCells;
		/// <summary>
		/// Preview copies of nextCells shown in nextContainer; SaveCurrentGame stores their types
		/// as the upcoming batch.
		/// </summary>
		private List<Cell> displayCells;

		private int nextCellsCount;
		private int nextColorsCount;
		private int matchesCount;
		private int turnsCount;
		private int score;
		private int best;
		/// <summary>
		/// Points earned from big matches and spent by skills; a float because a 7-cell match adds
		/// 0.25.
		/// </summary>
		private float cellPoints;

		/// <summary>
		/// Set by ComputeScore; a move that scored does not bring in new cells or count a turn.
		/// </summary>
		private bool hasScored;
		/// <summary>
		/// Asks UpdateGame to rerun UpdateAllCells once on the next frame.
		/// </summary>
		private bool willCellsUpdate;
		/// <summary>
		/// True while an attach timer is placing cells; it blocks pausing and the full-board
		/// game-over check.
		/// </summary>
		private bool isAttachingCells;
		/// <summary>
		/// Set by every skill before its match runs, so ComputeScore gives no cell points for that
		/// match; ComputeScore then resets it.
		/// </summary>
		private bool isSkillUsed;
		private bool isPaused;
		private bool isGameOver;
		/// <summary>
		/// The next four flags make OnResumeGame and OnPauseGame run their setup once per switch:
		/// each setup sets its own flag and clears the other.
		/// </summary>
		private bool isResumeInitialized;
		private bool isPauseInitialized;
		private bool isGameOverInitialized;
		/// <summary>
		/// Becomes true the first frame this scene is current, so game music starts only once.
		/// </summary>
		private bool isGameSceneShowing;
		#endregion

		#region Propeties/Properties
		public GameScene(Game game) : base(game) { }

		// The list of all cells inside the container
		public List<Cell> AllCells
		{
			get { return allCells; }
		}

		// The 'warp cell' skill
		public WarpSkill WarpSkill
		{
			get { return warpSkill; }
		}

		// The 'morph colors' skill
		public MorphSkill MorphSkill
		{
			get { return morphSkill; }
		}

		// The 'destroys neighbor cells' skill
		public BombSkill BombSkill
		{
			get { return bombSkill; }
		}

		// The 'destroys cells of the same color' skill
		public LinkSkill LinkSkill
		{
			get { return linkSkill; }
		}

		// The cell points in the crush bar
		public float CellPoints
		{
			get { return cellPoints; }
			set { cellPoints = value; }
		}

		/// <summary>
		/// True while a cell is tapped and waiting for a destination or a skill.
		/// </summary>
		public bool HasSelectedCell
		{
			get { return selectedCell != null; }
		}

		public bool IsTutorialMode { get; private set; }

		public override SceneType SceneType
		{
			get { return SceneType.Game; }
		}
		#endregion

		// Load scene
		public override void CreateScene()
		{
			// Tutorial runs on the first play (stored play count of 1 or less) or when the options
			// tutorial button was pressed; that request is consumed right after.
			IsTutorialMode = DataManager.LoadPlayTimes() <= 1 || OptionsLayer.IsTutorialButtonPressed;
			OptionsLayer.IsTutorialButtonPressed = false;

			// Arriving through restart or main menu resets the tutorial state kept by
			// InstructionManager.
			if (RestartButton.IsClicked || MainMenuButton.IsClicked)
				InstructionManager.Instance.ResetTutorial();

			rateDialog = new RateDialog(Game.Activity.ApplicationContext.PackageName);

			#region Layers
			bgLayer = new Entity();
			containerLayer = new Entity();
			cellLayer = new Entity();
			hudLayer = new Entity();
			pausedLayer = new Entity();
			gameOverLayer = new Entity();
			optionsLayer = new OptionsLayer();
			helpLayer = new HelpLayer();
			aboutLayer = new AboutLayer();
			
			// Pause and game-over panels start hidden; the update handler reveals them.
			HideEntity( pausedLayer );
			HideEntity( gameOverLayer );
			#endregion

			#region Load/Attach
			AttachChild(bgLayer);
			AttachChild(containerLayer);
			AttachChild(cellLayer);
			AttachChild(hudLayer);
			AttachChild(pausedLayer);
			AttachChild(gameOverLayer);
			
			random = new Random();
			allCells = new List<Cell>();
			nextCells = new List<Cell>();
			displayCells = new List<Cell>();
			
			cellGenerator = new CellGenerator();
			
			// Spacing is given as scaled -9 horizontally and 9 vertically between containers.
			cellContainerMatrix = new CellContainerMatrix(
					resourceManager.CellContainer, 
					Vector2.Zero, 
					CellContainerRowCount,
					CellContainerColumnCount,
					Resolution.ScaledWidth(-9f),
					Resolution.ScaledHeight(9f));
			// Centres the grid horizontally using its width, spacing, half a scaled container
			// width and a fixed 17.3 scaled offset, with its top at 275 scaled units.
			cellContainerMatrix.SetPosition(new Vector2(Screen.DeviceWidth / 2f - cellContainerMatrix.MatrixWidth / 2f - cellContainerMatrix.SpacingX + Resolution.ScaledWidth(cellContainerMatrix.CellContainers[0, 0].Width) / 2f - Resolution.ScaledWidth(17.3f), Resolution.ScaledHeight(275f)));
			cellContainerMatrix.AttachTo(containerLayer);

			nextIcon = new Sprite(resourceManager.NextIcon, Screen.Center);
			nextIcon.Scale = 0.7f;
			// Dividing by the device size and multiplying back cancels out, so the icon centre
			// sits half its scaled size plus 10 scaled units from the top-left corner.
			var nextIconPivotX = Resolution.ScaledWidth(nextIcon.Width / 2f + 10f) / Screen.DeviceWidth;
			var nextIconPivotY = Resolution.ScaledHeight(nextIcon.Height / 2f + 10f) / Screen.DeviceHeight;
			nextIcon.Position = new Vector2(Screen.DeviceWidth * nextIconPivotX, Screen.DeviceHeight * nextIconPivotY);
			
			nextContainer = new Sprite(resourceManager.NextContainer, Screen.Center);
			nextContainer.Position = new Vector2(nextIcon.PositionX + Resolution.ScaledWidth(nextContainer.Width / 2.5f), nextIcon.Position.Y + Resolution.ScaledHeight(2f));
			
			var hasSavedGame = DataManager.LoadHasSavedGame();

			// A saved game is restored only outside the tutorial; otherwise a fresh game starts
			// with 3 next cells, 5 colours and zeroed counters.
			if (!IsTutorialMode && hasSavedGame)
				LoadLastGame();
			else
			{
				nextCellsCount = 3;
				nextColorsCount = 5;
				matchesCount = 0;
				turnsCount = 0;
				score = 0;
				cellPoints = 0f;
			}

			// The best score is loaded in every mode, including after LoadLastGame.
			best = DataManager.LoadBestScore();
			hasScored = false;
			willCellsUpdate = false;
			isAttachingCells = false;
			isSkillUsed = false;
			isPaused = false;
			isGameOver = false;
			isResumeInitialized = false;
			// Starting as if paused lets the first OnResumeGame call perform its setup, since that
			// setup needs isPauseInitialized true and isResumeInitialized false.
			isPauseInitialized = true;
			isGameOverInitialized = false;
			isGameSceneShowing = false;
			
			gameBg = new Sprite(resourceManager.GameBg, Screen.Center);
			
			whiteGlow = new Sprite(resourceManager.WhiteGlow, Screen.Center);
			whiteGlow.Scale = 0.45f;
			HideEntity(whiteGlow);

			cellPointsIcon = new Sprite(resourceManager.CellPointsIcon, Screen.Center);
			cellPointsIcon.Scale = 0.7f;
			// The pivot adds the next icon and next container widths, placing the cell-points icon
			// just right of the next-cells preview.
			var pivotX = Resolution.ScaledWidth(cellPointsIcon.Width / 2f + nextIcon.Width / 2f + nextContainer.Width + 10f) / Screen.DeviceWidth;
			var pivotY = Resolution.ScaledHeight(cellPointsIcon.Height / 2f + 10f) / Screen.DeviceHeight;
			cellPointsIcon.Position = new Vector2(Screen.DeviceWidth * pivotX, Screen.DeviceHeight * pivotY);
			
			cellPointsContainer = new Sprite(resourceManager.NextContainer, Screen.Center);
			cellPointsContainer.Position = new Vector2(cellPointsIcon.PositionX + Resolution.ScaledWidth(cellPointsContainer.Width / 2.5f), cellPointsIcon.Position.Y + Resolution.ScaledHeight(3f));
			hudLayer.AttachChild(cellPointsContainer);

			hudLayer.AttachChild(cellPointsIcon);
			
			scoreText = new Sprite(resourceManager.ScoreText, Screen.Center);
			scoreText.Scale = 0.4f;
			scoreText.PositionY = Screen.DeviceHeight * 0.11f;
			
			bestText = new Sprite(resourceManager.BestText, Screen.Center);
			bestText.Scale = 0.4f;
			bestText.PositionY = Screen.DeviceHeight * 0.0615f;
			
			turnsText = new Sprite(resourceManager.TurnsText, Vector2.Zero);
			turnsText.Scale = 0.8f;
			var turnsPivotX = Resolution.ScaledWidth(turnsText.Width / 2f + 5f) / Screen.DeviceWidth;
			var turnsPivotY = Resolution.ScaledHeight(turnsText.Height / 2f + 10f) / Screen.DeviceHeight;
			turnsText.Position = new Vector2(Screen.DeviceWidth * turnsPivotX, Screen.DeviceHeight * turnsPivotY);
			
			pauseBg = new Sprite(resourceManager.PauseBg, Screen.Center);
			pauseBg.Scale = 0.75f;
			
			pausedText = new Sprite(resourceManager.PausedText, Screen.Center);
			pausedText.PositionY = pauseBg.PositionY - Resolution.ScaledHeight(pauseBg.Height / 2f) + Resolution.ScaledHeight(20f);
			
			gameOverBg = new Sprite(resourceManager.GameOverBg, Screen.Center);
			gameOverBg.Scale = 0.75f;
			
			gameOverText = new Sprite(resourceManager.GameOverText, Screen.Center);
			gameOverText.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(20f);
			
			grayOverlay = new Sprite(resourceManager.GrayOverlay, Screen.Center);
			
			warpGlowSkill = new Sprite(resourceManager.WarpGlow, new Vector2(Screen.DeviceWidth * 0.17f, Screen.DeviceHeight * 0.92f));
			warpGlowSkill.Scale = 0.74f;
			
			morphGlowSkill = new Sprite(resourceManager.MorphGlow, new Vector2(Screen.DeviceWidth * 0.39f, Screen.DeviceHeight * 0.92f));
			morphGlowSkill.Scale = 0.74f;
			
			bombGlowSkill = new Sprite(resourceManager.BombGlow, new Vector2(Screen.DeviceWidth * 0.61f, Screen.DeviceHeight * 0.92f));
			bombGlowSkill.Scale = 0.74f;
			
			linkGlowSkill = new Sprite(resourceManager.LinkGlow, new Vector2(Screen.DeviceWidth * 0.83f, Screen.DeviceHeight * 0.92f));
			linkGlowSkill.Scale = 0.74f;	
			
			warpDisabledSkill = new Sprite(resourceManager.WarpDisabled, new Vector2(Screen.DeviceWidth * 0.17f, Screen.DeviceHeight * 0.92f));
			warpDisabledSkill.Scale = 0.75f;
			
			morphDisabledSkill = new Sprite(resourceManager.MorphDisabled, new Vector2(Screen.DeviceWidth * 0.39f, Screen.DeviceHeight * 0.92f));
			morphDisabledSkill.Scale = 0.75f;
			
			bombDisabledSkill = new Sprite(resourceManager.BombDisabled, new Vector2(Screen.DeviceWidth * 0.61f, Screen.DeviceHeight * 0.92f));
			bombDisabledSkill.Scale = 0.75f;
			
			linkDisabledSkill = new Sprite(resourceManager.LinkDisabled, new Vector2(Screen.DeviceWidth * 0.83f, Screen.DeviceHeight * 0.92f));
			linkDisabledSkill.Scale = 0.75f;
			
			warpSkill = new WarpSkill(resourceManager.Warp, new Vector2(Screen.DeviceWidth * 0.17f, Screen.DeviceHeight * 0.92f), 1, 2, warpDisabledSkill, warpGlowSkill);
			warpSkill.Scale = 0.74f;
			// Pressing any skill button cancels the current cell selection, so a skill toggled
			// next acts on the cell tapped after it.
			warpSkill.Released += (sender, e) =>
			{
				StopSelectAnimation();
				DeselectCell();
			};

			morphSkill = new MorphSkill(resourceManager.Morph, new Vector2(Screen.DeviceWidth * 0.39f, Screen.DeviceHeight * 0.92f), 1, 2, morphDisabledSkill, morphGlowSkill);
			morphSkill.Scale = 0.74f;
			morphSkill.Released += (sender, e) =>
			{
				StopSelectAnimation();
				DeselectCell();
			};
			
			bombSkill = new BombSkill(resourceManager.Bomb, new Vector2(Screen.DeviceWidth * 0.61f, Screen.DeviceHeight * 0.92f), 1, 2, bombDisabledSkill, bombGlowSkill);
			bombSkill.Scale = 0.74f;
			bombSkill.Released += (sender, e) =>
			{
				StopSelectAnimation();
				DeselectCell();
			};

			linkSkill = new LinkSkill(resourceManager.Link, new Vector2(Screen.DeviceWidth * 0.83f, Screen.DeviceHeight * 0.92f), 1, 2, linkDisabledSkill, linkGlowSkill);
			linkSkill.Scale = 0.74f;
			linkSkill.Released += (sender, e) =>
			{
				StopSelectAnimation();
				DeselectCell();
			};

			HideEntity(warpGlowSkill);
			HideEntity(morphGlowSkill);
			HideEntity(bombGlowSkill);
			HideEntity(linkGlowSkill);

			pauseButton = new ButtonSprite(resourceManager.PauseButton, Screen.Center, 1, 2);
			pauseButton.Scale = 0.85f;
			var pauseButtonPivotX = (Screen.DeviceWidth - Resolution.ScaledWidth(pauseButton.Width / 2f + 10f)) / Screen.DeviceWidth;
			var pauseButtonPivotY = Resolution.ScaledHeight(pauseButton.Height / 2f + 10f) / Screen.DeviceHeight;
			pauseButton.Position = new Vector2(Screen.DeviceWidth * pauseButtonPivotX, Screen.DeviceHeight * pauseButtonPivotY);
			// Only sound and handler cleanup happen here; the actual pause comes from the update
			// handler reading IsReleased.
			pauseButton.Released += (sender, e) =>
				{
					AudioManager.Instance.SoundButton.Play();
					pauseButton.ClearUpdateHandlers();
				};

			resumeButton = new ButtonSprite(resourceManager.ResumeButton, Screen.Center, 1, 2);
			resumeButton.Scale = 0.8f;
			resumeButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.21f);
			resumeButton.Released += (sender, e) =>
				{
					AudioManager.Instance.SoundButton.Play();
					// Delays the cleanup by ButtonEffects.ReleaseDelay; unpausing itself is read
					// from IsReleased in the update handler.
					var timer = new TimerHandler(ButtonEffects.ReleaseDelay);
					timer.OnTimePassed = gameTime => 
					{
						resumeButton.ClearUpdateHandlers();
					};
					resumeButton.RegisterUpdateHandler(timer);
				};

			// Restart and main menu buttons use their own subclasses and get no Released handler
			// here; their static IsClicked flags are checked when the scene is next created.
			restartButton = new RestartButton(resourceManager.RestartButton, Screen.Center, 1, 2);
			restartButton.Scale = 0.8f;
			restartButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.32f);

			mainMenuButton = new MainMenuButton(resourceManager.MainMenuButton, Screen.Center, 1, 2);
			mainMenuButton.Scale = 0.8f;
			mainMenuButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.43f);
			
			optionsButton = new ButtonSprite(resourceManager.OptionsButton, Screen.Center, 1, 2);
			optionsButton.Scale = 0.8f;
			optionsButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.54f);
			optionsButton.Released += (sender, e) =>
				{
					AudioManager.Instance.SoundButton.Play();
					// After the release delay, ShowLayer hides the pause panel and disables its
					// buttons, and the options layer's own buttons are then activated.
					var timer = new TimerHandler(ButtonEffects.ReleaseDelay);
					timer.OnTimePassed = gameTime =>
					{
						ShowLayer(optionsLayer);
						LayerManager.Instance.ActivateOptionsButtons(optionsLayer);
						optionsButton.ClearUpdateHandlers();
					};
					optionsButton.RegisterUpdateHandler(timer);
				};

			helpButton = new ButtonSprite(resourceManager.HelpButton, Screen.Center, 1, 2);
			helpButton.Scale = 0.8f;
			helpButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.65f);
			helpButton.Released += (sender, e) =>
				{
					AudioManager.Instance.SoundButton.Play();
					var timer = new TimerHandler(ButtonEffects.ReleaseDelay);
					timer.OnTimePassed = gameTime =>
					{
						ShowLayer(helpLayer);
						LayerManager.Instance.ActivateHelpButtons(helpLayer);
						helpButton.ClearUpdateHandlers();
					};
					helpButton.RegisterUpdateHandler(timer);
				};

			aboutButton = new ButtonSprite(resourceManager.AboutButton, Screen.Center, 1, 2);
			aboutButton.Scale = 0.8f;
			aboutButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.76f);
			aboutButton.Released += (sender, e) =>
				{
					AudioManager.Instance.SoundButton.Play();
					var timer = new TimerHandler(ButtonEffects.ReleaseDelay);
					timer.OnTimePassed = gameTime =>
					{
						ShowLayer(aboutLayer);
						LayerManager.Instance.ActivateAboutButtons(aboutLayer);
						aboutButton.ClearUpdateHandlers();
					};

					aboutButton.RegisterUpdateHandler(timer);
				};

			bestDisplay = new NumberDisplay();
			// Best and turns displays live on the pause panel, score and cell points on the HUD,
			// so each is visible only with its layer.
			bestDisplay.Attach(pausedLayer);
			
			scoreDisplay = new NumberDisplay();
			// Centred horizontally by subtracting half the display width; OnResumeGame repeats
			// this every frame because the width changes with the number of digits.
			scoreDisplay.Update(Screen.Center.X - scoreDisplay.Width / 2f, Screen.DeviceHeight * 0.1585f - scoreDisplay.Height / 2f);
			scoreDisplay.Attach(hudLayer);

			turnsDisplay = new NumberDisplay();
			turnsDisplay.Scale = 0.45f;
			turnsDisplay.Update(turnsText.PositionX + Resolution.ScaledWidth(turnsText.Width / 2f), turnsText.PositionY - turnsDisplay.Height / 2f + Resolution.ScaledHeight(18f));
			turnsDisplay.Attach(pausedLayer);

			cellPointsDisplay = new NumberDisplay();
			cellPointsDisplay.Scale = 0.45f;
			cellPointsDisplay.Update(cellPointsIcon.PositionX + Resolution.ScaledWidth(45f), cellPointsContainer.PositionY + Resolution.ScaledHeight(15f) - cellPointsDisplay.Height / 2f);
			cellPointsDisplay.Attach(hudLayer);
			#endregion

			#region Tutorial/Game
			if (IsTutorialMode)
			{
				// Initialize tutorial
				tutorialLayer = new Entity();
				AttachChild(tutorialLayer);

				// InstructionManager needs the matrix, layer and scene set before Initialize
				// drives the tutorial.
				InstructionManager.Instance.CellContainerMatrix = cellContainerMatrix;
				InstructionManager.Instance.TutorialLayer = tutorialLayer;
				InstructionManager.Instance.GameScene = this;
				InstructionManager.Instance.Initialize();
			}
			else
			{
				// Initialize game

				if (!hasSavedGame)
				{
					// Initalize map if there is no saved game
					GenerateNextCells(nextCellsCount);
					AttachCells();
				}
			}
			#endregion

			#region Attach/Adjust
			bgLayer.AttachChild(gameBg);

			bgLayer.AttachChild(grayOverlay);
			containerLayer.AttachChild(whiteGlow);
			
			hudLayer.AttachChild(warpSkill);
			hudLayer.AttachChild(morphSkill);
			hudLayer.AttachChild(bombSkill);
			hudLayer.AttachChild(linkSkill);
			
			hudLayer.AttachChild(nextContainer);
			hudLayer.AttachChild(nextIcon);
			
			hudLayer.AttachChild(scoreText);
			
			hudLayer.AttachChild(pauseButton);
			
			pauseBg.AttachChild(pausedText);
			pauseBg.AttachChild(resumeButton);
			pauseBg.AttachChild(restartButton);
			pauseBg.AttachChild(mainMenuButton);
			
			pauseBg.AttachChild(optionsButton);
			pauseBg.AttachChild(helpButton);
			pauseBg.AttachChild(aboutButton);
			
			pausedLayer.AttachChild(pauseBg);
			pausedLayer.AttachChild(bestText);
			pausedLayer.AttachChild(turnsText);
			
			gameOverBg.AttachChild(gameOverText);
			
			gameOverLayer.AttachChild(gameOverBg);
			#endregion

			// No banner while playing; pause and game over request it again.
			AdManager.DisposeBannerAd();

			#region Update
			LayerManager.Instance.Scene = this;
			var updateHandler = new UpdateHandler
			{
				OnEveryUpdate = gameTime =>
				{
					// Pausing is refused while cells are being attached, so the release is acted
					// on once attaching ends if the flag is still set.
					if (pauseButton.IsReleased && isAttachingCells == false)
						isPaused = true;
					if (resumeButton.IsReleased)
						isPaused = false;

					// Pause is checked first, so a full board is not detected and game over cannot
					// start while paused.
					if (isPaused == true)
					{
						OnPauseGame();
						pauseButton.IsReleased = false;
					}
					else
					{
						// 81 or more cells with no attach running means no move can follow, so the
						// game ends.
						if (isAttachingCells == false && allCells.Count >= CellContainerRowCount * CellContainerColumnCount)
							isGameOver = true;

						if (isGameOver == true)
							OnGameOver();
						else
						{
							OnResumeGame();
							resumeButton.IsReleased = false;
						}
					}

					// Music starts the first frame this scene is the current one, not when it is
					// created.
					if (SceneManager.Instance.CurrentScene.SceneType == SceneType.Game && isGameSceneShowing == false)
					{
						isGameSceneShowing = true;
						AudioManager.Instance.PlayGameMusic();
					}
				}
			};
			RegisterUpdateHandler(updateHandler);	
			#endregion
		}

		/// <summary>
		/// Back key is ignored in this scene.
		/// </summary>
		public override void OnBackKeyPress() { }

		public override void DisposeScene()
		{
			// Clears tutorial state when the scene goes away, so a later tutorial starts from the
			// beginning.
			InstructionManager.Instance.ResetTutorial();
		}

		private void OnResumeGame()
		{
			// Setup runs once after each pause; afterwards only the per-frame work below happens.
			if (!isResumeInitialized && isPauseInitialized)
			{
				#region Resume Game Initialization
				RegisterTouchArea(pauseButton);

				DeactivateButtons();

				HideEntity(grayOverlay);
				HideEntity(pausedLayer);
				ShowEntity(hudLayer);
				ShowEntity(cellLayer);
				ShowEntity(containerLayer);
				
				AdManager.DisposeBannerAd();

				// The matrix touch is registered only if not already, as the matrix tracks that
				// state itself.
				if (cellContainerMatrix.IsTouchRegistered == false)
					cellContainerMatrix.RegisterTouch();

				ActivateAllCells();

				if (IsTutorialMode)
					InstructionManager.Instance.OnInitialResume();
				#endregion

				isResumeInitialized = true;

				isPauseInitialized = false; // Invalidate this flag
			}

			UpdateGame();

			// Don't let the player move cells in tutorial level
			if (IsTutorialMode && allCells.Count > 0)
			{
				DeactivateAllCells();

				if (isAttachingCells == false)
					RegisterTouchArea(allCells[0]);
			}

			// Refreshed every frame and recentred so the value stays centred as its digit count
			// changes.
			scoreDisplay.Value = score;
			scoreDisplay.Update(Screen.Center.X - scoreDisplay.Width / 2f, Screen.DeviceHeight * 0.1585f - scoreDisplay.Height / 2f);
			// The float is truncated for display, so 6.75 points shows as 6.
			cellPointsDisplay.Value = (int) cellPoints;
			cellPointsDisplay.Update(cellPointsIcon.PositionX + Resolution.ScaledWidth(45f), cellPointsContainer.PositionY + Resolution.ScaledHeight(15f) - cellPointsDisplay.Height / 2f);
		}

		private void OnPauseGame()
		{
			// Mirror of the resume setup, run once after each resume.
			if (!isPauseInitialized && isResumeInitialized)
			{
				#region Pause Game Initialization
				UnregisterTouchArea(pauseButton);

				ActivateButtons();

				ShowEntity(grayOverlay);
				ShowEntity(pausedLayer);
				HideEntity(hudLayer);
				HideEntity(cellLayer);
				HideEntity(containerLayer);
				
				AdManager.RequestBannerAd();

				if (cellContainerMatrix.IsTouchRegistered == true)
					cellContainerMatrix.UnregisterTouch();

				DeactivateAllCells();

				if (IsTutorialMode)
					InstructionManager.Instance.OnInitialPause();
				#endregion

				isPauseInitialized = true;
				isResumeInitialized = false; // Invalidate this flag
			}

			// Polls the close buttons of the options, help and about layers.
			UpdateButtons();

			bestDisplay.Value = best;
			// Best and turns are refreshed only while paused, since their displays sit on the
			// pause panel.
			bestDisplay.Update(Screen.Center.X - bestDisplay.Width / 2f, Screen.DeviceHeight * 0.11f - bestDisplay.Height / 2f);

			turnsDisplay.Value = turnsCount;
			turnsDisplay.Update(turnsText.PositionX + Resolution.ScaledWidth(turnsText.Width / 2f), turnsText.PositionY - turnsDisplay.Height / 2f + Resolution.ScaledHeight(18f));
		}

		private void OnGameOver()
		{
			// Runs only once per scene, because isGameOverInitialized is never cleared here.
			if (!isGameOverInitialized)
			{
				// Remove score, best and restart and main menu buttons
				// *Will be added again later in code
				scoreText.DetachSelf();
				// Score and best texts and the restart and main menu buttons are moved from their
				// old parents onto the game-over panel with new scale and positions.
				bestText.DetachSelf();
				restartButton.DetachSelf();
				mainMenuButton.DetachSelf();

				// Keeps the larger of the stored best and this game's score before saving it.
				best = best > score ? best : score;
				DataManager.SaveBestScore(best);

				scoreText.Scale = 0.6f;
				scoreText.PositionX = gameOverBg.PositionX - Resolution.ScaledWidth(gameOverBg.Width / 2f) + Resolution.ScaledWidth(gameOverBg.Width * 0.3f);
				scoreText.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.3f);
				
				bestText.Scale = 0.6f;
				bestText.PositionX = gameOverBg.PositionX - Resolution.ScaledWidth(gameOverBg.Width / 2f) + Resolution.ScaledWidth(gameOverBg.Width * 0.3f);
				bestText.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.42f);

				// Five or more digits shift the number's centre left, to 55 % of the panel width
				// instead of 60 %: a score of 12345 uses 0.55, a score of 9999 uses 0.6.
				var scoreDisplayPivotX = score.ToString().Length >= 5 ? 0.55f : 0.6f;
				var bestDisplayPivotX = best.ToString().Length >= 5 ? 0.55f : 0.6f;

				var finalScoreDisplay = new NumberDisplay();
				finalScoreDisplay.Value = score;
				finalScoreDisplay.Scale = 0.7f;
				finalScoreDisplay.Update(gameOverBg.PositionX - Resolution.ScaledWidth(gameOverBg.Width / 2f) + Resolution.ScaledWidth(gameOverBg.Width * scoreDisplayPivotX) - finalScoreDisplay.Width / 2f, scoreText.PositionY + Resolution.ScaledHeight(10f) - finalScoreDisplay.Height / 2f);
				finalScoreDisplay.Attach(gameOverBg);
				
				var finalBestDisplay = new NumberDisplay();
				finalBestDisplay.Value = best;
				finalBestDisplay.Scale = 0.7f;
				finalBestDisplay.Update(gameOverBg.PositionX - Resolution.ScaledWidth(gameOverBg.Width / 2f) + Resolution.ScaledWidth(gameOverBg.Width * bestDisplayPivotX) - finalBestDisplay.Width / 2f, bestText.PositionY + Resolution.ScaledHeight(10f) - finalBestDisplay.Height / 2f);
				finalBestDisplay.Attach(gameOverBg);
				
				restartButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.65f);
				mainMenuButton.PositionY = gameOverBg.PositionY - Resolution.ScaledHeight(gameOverBg.Height / 2f) + Resolution.ScaledHeight(gameOverBg.Height * 0.76f);

				gameOverBg.AttachChild(scoreText);
				gameOverBg.AttachChild(bestText);
				gameOverBg.AttachChild(restartButton);
				gameOverBg.AttachChild(mainMenuButton);

				// Only restart and main menu stay touchable; the pause button and the board are
				// disabled.
				UnregisterTouchArea(pauseButton);

				RegisterTouchArea(restartButton);
				RegisterTouchArea(mainMenuButton);

				ShowEntity(grayOverlay);
				ShowEntity(gameOverLayer);
				
				HideEntity(hudLayer);
				HideEntity(cellLayer);
				HideEntity(containerLayer);

				AdManager.RequestBannerAd();

				if (cellContainerMatrix.IsTouchRegistered == true)
					cellContainerMatrix.UnregisterTouch();

				DeactivateAllCells();

				// Clears the saved-game flag so the next launch starts fresh instead of restoring
				// a finished board.
				DataManager.SaveHasSavedGame(false);

				// Asks for a rating when the play count is a multiple of 3 and the game is neither
				// rated nor declined; an interstitial follows on multiples of 5, so a play count
				// of 15 triggers both.
				if (DataManager.LoadPlayTimes() % 3 == 0 && !DataManager.LoadIsGameRated() && RateDialog.IsNoPressed == false)
					rateDialog.ShowAlert("Rate Cell Crush!", "Did you like the game? If so, please rate us and write a review so we can improve your gaming experience. Thank you! - Example Studio");

				if (DataManager.LoadPlayTimes() % 5 == 0)
					AdManager.RequestInterstitialAd();

				isGameOverInitialized = true; // Since this should only called once
			}
		}

		private void UpdateGame()
		{
			// Update cells
			if (willCellsUpdate)
			{
				UpdateAllCells();
				willCellsUpdate = false; // Do only once
			}

			// Return crush cells to normal after using skills
			UpdateSkill(linkSkill);
			UpdateSkill(bombSkill);
			UpdateSkill(morphSkill);
			UpdateSkill(warpSkill);

			// Cell is touched
			var touchedCell = allCells.SingleOrDefault(x => x.IsSelected == true);
			if (touchedCell != null)
			{
				// Any earlier selection, its bounce and its source container are cleared before
				// the new cell is taken.
				StopSelectAnimation();
				DeselectCell();
				DeselectCellContainer();

				// Remember the touched cell
				selectedCell = touchedCell;

				// Remember the last selected cell container
				lastSelectedCellContainer = touchedCell.CellContainer;

				// Show white glow behind the selected cell
				whiteGlow.Position = touchedCell.Position;
				whiteGlow.Color = touchedCell.CellTint;
				ShowEntity(whiteGlow);

				// Play selected cell animation
				var initialSelectedCellScale = selectedCell.Scale;
				// Bounces between the cell's scale and 1.2 times it, 0.3 s each way, looped: a
				// scale of 0.5 swings between 0.5 and 0.6.
				var maxSelectedCellScale = initialSelectedCellScale * 1.2f;
				var scaleUpSelectedCell = new ScaleModifier(0.3f, initialSelectedCellScale, maxSelectedCellScale);
				var scaleDownSelectedCell = new ScaleModifier(0.3f, maxSelectedCellScale, initialSelectedCellScale);
				var selectedCellSequence = new SequenceEntityModifier(scaleUpSelectedCell, scaleDownSelectedCell);
				bounceLoopEntityModifier = new LoopEntityModifier(selectedCellSequence);
				selectedCell.RegisterEntityModifier(bounceLoopEntityModifier);

				// Toggle morph skill if possible
				if (morphSkill.IsToggled == true)
					ActivateMorphSkill();

				// Toggle bomb skill if possible
				if (bombSkill.IsToggled == true)
					ActivateBombSkill();

				// Toggle link skill if possible
				if (linkSkill.IsToggled == true)
					ActivateLinkSkill();
				
				// Container taps are not handled in the same frame a cell was picked.
				return;
			}

			// Wait until next cell container is touched and move the selected cell 

			// Cell is selected
			if (HasSelectedCell)
			{
				if (cellContainerMatrix.IsTouchRegistered == false)
					cellContainerMatrix.RegisterTouch();
				
				// In the tutorial only the container chosen by InstructionManager accepts the tap.
				if (IsTutorialMode)
				{
					cellContainerMatrix.UnregisterTouch();
					RegisterTouchArea(InstructionManager.Instance.FinalCellContainer);
				}

				UpdateCellContainers();
			}
		}

		/// <summary>
		/// Polls the grid each frame while a cell is selected: first it finishes or animates a
		/// running move, then it handles one tapped container, either by warping or by starting a
		/// path move.
		/// </summary>
		private void UpdateCellContainers()
		{
			var cellContainers = cellContainerMatrix.CellContainers;
			var matrixRows = cellContainers.GetLength(0);
			var matrixCols = cellContainers.GetLength(1);
			
			CellContainer currentCellContainer;
			for (var i = 0; i < matrixRows; i++)
			{
				for (var j = 0; j < matrixCols; j++)
				{
					currentCellContainer = cellContainers[i, j];

					// Movement of selected cell is done
					if (pathSequenceEntityModifier != null)
					{
						// The arrival work sets pathSequenceEntityModifier to null, so it runs
						// once and later iterations skip this block.
						if (pathSequenceEntityModifier.IsEffectDone == true)
						{
							// The source container is emptied before ClearSelectedCell puts the
							// cell into the destination container.
							cellContainerMatrix.CellContainers[lastSelectedCellContainer.RowIndex, lastSelectedCellContainer.ColumnIndex].Cell = null;
							
							// Deselect cell container
							DeselectCellContainer();

							// Clear the select cell
							ClearSelectedCell();

							// Update cells
							willCellsUpdate = true;
							// Groups are rebuilt at once with the cell in its new place, so the
							// match below sees the new arrangement.
							UpdateAllCells();

							// Wait 6 ticks
							var timer = new TimerHandler(CellMatchSpeed);
							// After the delay a non-scoring move brings in the next batch and
							// counts a turn, while a scoring move only re-enables the cells; the
							// tutorial does neither.
							timer.OnTimePassed = gameTime =>
								{
									// Execute match algorithm
									DetectScore();

									if (IsTutorialMode == false)
									{
										if (hasScored == false)
										{
											// Move cells from next map
											AttachCells();
											
											// Update cells
											UpdateAllCells();

											// Move turn to the next round
											turnsCount++;
										}
										else
											ActivateAllCells();
									}

									// The timer removes itself, so it fires only once.
									UnregisterUpdateHandler(timer);
								};
							RegisterUpdateHandler(timer);

							pathSequenceEntityModifier = null;
						}
						else
						{
							// While moving, the container being approached fades its tint each
							// frame, and the grid scan stops there.
							HighlightPath();
							return;
						}
					}
					
					// Touched container is selected
					if (currentCellContainer.IsSelected == true)
					{
						// Source container is not yet selected
						if (lastSelectedCellContainer == null)
						{
							currentCellContainer.IsSelected = false;
							return;
						}

						// Initialize skills
						if (warpSkill.IsToggled == true)
							ActivateWarpSkill(currentCellContainer);
						else
						{
							// Set up A* search algorithm
							aStar = new AStarSearch(cellContainerMatrix, lastSelectedCellContainer, currentCellContainer);

							// Check if there's a path between source and destination container
							if (aStar.IsPathBlocked == false)
							{
								// Stop all touched cell from firing events
								if (cellContainerMatrix.IsTouchRegistered == true)
									cellContainerMatrix.UnregisterTouch();
								DeactivateAllCells();
								StopSelectAnimation();
								
								// Move touched cell to the new container
								var moveEntityModifiers = new IEntityModifier[aStar.PathTaken.Count - 1];
								for (var k = 0; k < moveEntityModifiers.Length; k++)
								{
									var moveEntityModifier = new MoveModifier(CellMoveSpeed, aStar.PathTaken[k].PositionX, aStar.PathTaken[k].PositionY, aStar.PathTaken[k + 1].PositionX, aStar.PathTaken[k + 1].PositionY);
									moveEntityModifiers[k] = moveEntityModifier;

									// Highlight the current path
									if (k > 0)
										aStar.PathTaken[k].Color = selectedCell.CellTint;
								}

								// Highlight the destination
								currentCellContainer.Color = selectedCell.CellTint;

								pathSequenceEntityModifier = new SequenceEntityModifier(moveEntityModifiers);
								selectedCell.RegisterEntityModifier(pathSequenceEntityModifier);

								currentCellContainer.IsSelected = false;
								currentSelectedCellContainer = currentCellContainer;

								// The board is saved as soon as the move starts, while the matrix
								// still shows the cell in its source container.
								if (IsTutorialMode == false)
									SaveCurrentGame();
							}
							else
							{
								// With no path the error sound plays and only the container is
								// unselected; the cell stays selected for another try.
								AudioManager.Instance.SoundError.Play();
								
								// Path is blocked, denied movement
								currentCellContainer.IsSelected = false;
							}

							// At most one tapped container is handled per frame.
							return;
						}
					}
				}
			}
		}

		private void UpdateButtons()
		{
			// Toggles the options in pause mode
			if (optionsLayer.CloseButton.IsReleased)
			{
				LayerManager.Instance.DeactivateOptionsButtons(optionsLayer);
				HideLayer(optionsLayer);
				// Resetting the flag stops the same release from closing the layer again next
				// frame.
				optionsLayer.CloseButton.IsReleased = false;	// Invalidate flag
			}
			
			// Toggles the help in pause mode
			if (helpLayer.CloseButton.IsReleased)
			{
				LayerManager.Instance.DeactivateHelpButtons(helpLayer);
				HideLayer(helpLayer);
				helpLayer.CloseButton.IsReleased = false;	// Invalidate flag
			}
			
			// Toggles the about in pause mode
			if (aboutLayer.CloseButton.IsReleased)
			{
				LayerManager.Instance.DeactivateAboutButtons(aboutLayer);
				HideLayer(aboutLayer);
				aboutLayer.CloseButton.IsReleased = false;	// Invalidate flag
			}
		}

		private void UpdateSkill(BaseSkill skill)
		{
			// Check if it is possible to use the skill
			if (cellPoints >= skill.CellPointRequirement)
			{
				HideEntity(skill.DisabledSkill);
				RegisterTouchArea(skill);
			}
			else
			{
				ShowEntity(skill.DisabledSkill);
				UnregisterTouchArea(skill);
			}

			// Only one skill may be toggled: the toggled one glows, and the other three lose their
			// glow and toggle.
			if (skill.IsToggled)
			{
				if (skill is WarpSkill)
				{
					ShowEntity(warpSkill.GlowSkill);
					
					HideEntity(morphSkill.GlowSkill);
					HideEntity(bombSkill.GlowSkill);
					HideEntity(linkSkill.GlowSkill);
					
					morphSkill.IsToggled = false;
					bombSkill.IsToggled = false;
					linkSkill.IsToggled = false;
				}
				else if (skill is MorphSkill)
				{
					ShowEntity(morphSkill.GlowSkill);
					
					HideEntity(warpSkill.GlowSkill);
					HideEntity(bombSkill.GlowSkill);
					HideEntity(linkSkill.GlowSkill);
					
					warpSkill.IsToggled = false;
					bombSkill.IsToggled = false;
					linkSkill.IsToggled = false;
				}
				else if (skill is BombSkill)
				{
					ShowEntity(bombSkill.GlowSkill);
					
					HideEntity(warpSkill.GlowSkill);
					HideEntity(morphSkill.GlowSkill);
					HideEntity(linkSkill.GlowSkill);
					
					warpSkill.IsToggled = false;
					morphSkill.IsToggled = false;
					linkSkill.IsToggled = false;
				}
				else if (skill is LinkSkill)
				{
					ShowEntity(linkSkill.GlowSkill);
					
					HideEntity(warpSkill.GlowSkill);
					HideEntity(morphSkill.GlowSkill);
					HideEntity(bombSkill.GlowSkill);
					
					warpSkill.IsToggled = false;
					morphSkill.IsToggled = false;
					bombSkill.IsToggled = false;
				}
			}
			else
			{
				if (skill is WarpSkill)
					HideEntity(warpSkill.GlowSkill);
				else if (skill is MorphSkill)
					HideEntity(morphSkill.GlowSkill);
				else if (skill is BombSkill)
					HideEntity(bombSkill.GlowSkill);
				else if (skill is LinkSkill)
					HideEntity(linkSkill.GlowSkill);
			}
		}

		/// <summary>
		/// Spins the selected cell a full turn while shrinking it to zero over 0.3 s, then places
		/// it in the target container and clears the selection; after CellMatchSpeed the board is
		/// matched and the cost is deducted.
		/// </summary>
		private void ActivateWarpSkill(CellContainer cellContainer)
		{
			// Shrinks the glow to zero; StopSelectAnimation later puts back its 0.45 scale.
			var warpCellFadeEntityModifier = new ScaleModifier(0.3f, whiteGlow.Scale, 0f);
			var rotateOutSelectedCell = new RotationModifier(0.3f, selectedCell.Rotation, MathHelper.TwoPi);
			var scaleOutSelectedCell = new ScaleModifier(0.3f, selectedCell.Scale, 0f);
			var parallelEntityModifier = new ParallelEntityModifier(rotateOutSelectedCell, scaleOutSelectedCell);
			parallelEntityModifier.EffectDone += (sender, e) =>
				{
					// Move the selected cell to the warp cell
					selectedCell.Position = cellContainer.Position;
					// Rotation is reset after the full turn so the cell lands upright.
					selectedCell.Rotation = 0f;
					cellContainer.IsSelected = false;
					currentSelectedCellContainer = cellContainer;
					
					// The source container is emptied before ClearSelectedCell puts the cell into
					// the new one.
					cellContainerMatrix.CellContainers[lastSelectedCellContainer.RowIndex, lastSelectedCellContainer.ColumnIndex].Cell = null;
					
					// Deselect cell container
					DeselectCellContainer();
					
					// Stop activated animation
					StopSelectAnimation();
					
					// Clear the selected cell
					ClearSelectedCell();
					
					// Update cells
					UpdateAllCells();
					
					// Set here so the match below grants no cell points.
					isSkillUsed = true;
					
					// Wait 6 ticks
					var timer = new TimerHandler(CellMatchSpeed);
					timer.OnTimePassed = gameTime =>
						{
							// Execute match algorithms
							MatchCells();
							
							// Deduct cell points on crush bar
							cellPoints -= warpSkill.CellPointRequirement;
							
							// Toggle warp skill off
							warpSkill.IsToggled = false;
							warpSkill.UseCount++;
							
							AudioManager.Instance.SoundWarp.Play();
							
							UnregisterUpdateHandler(timer);
						};
					RegisterUpdateHandler(timer);
					
				};

			selectedCell.RegisterEntityModifier(parallelEntityModifier);
			
			// Stop selected bounce animation
			selectedCell.UnregisterEntityModifier(bounceLoopEntityModifier);
			
			// Fade out glow animation
			whiteGlow.RegisterEntityModifier(warpCellFadeEntityModifier);
		}

		/// <summary>
		/// Recolours the selected cell to match one of its neighbours of a different type, chosen
		/// at random, so it may join that neighbour's group; with no such neighbour the skill
		/// untoggles and costs nothing.
		/// </summary>
		private void ActivateMorphSkill()
		{
			var morphSpots = new List<Cell>();
			for (var i = 0; i < selectedCell.CellContainer.Neighbors.Count; i++)
			{
				var cell = selectedCell.CellContainer.Neighbors[i].Cell;
				if (cell != null)
				{
					if (cell.CellType.Equals(selectedCell.CellType) == false)
						morphSpots.Add(cell);
				}
			}

			if (morphSpots.Count > 0)
			{
				var randomIndex = random.Next(morphSpots.Count);
				var chosenMorphCell = morphSpots[randomIndex];
				
				// Fades the cell's colour to the chosen neighbour's tint over 0.3 s before the
				// texture and type are swapped.
				var colorMorphing = new ColorModifier(0.3f, selectedCell.Color, chosenMorphCell.CellTint);
				colorMorphing.EffectDone += (sender, e) =>
					{
						selectedCell.Texture = chosenMorphCell.Texture;
						selectedCell.Width = chosenMorphCell.FrameWidth;
						selectedCell.Height = chosenMorphCell.FrameHeight;
						selectedCell.Scale = chosenMorphCell.Scale;
						selectedCell.Color = chosenMorphCell.Color;
						selectedCell.CellType = chosenMorphCell.CellType;
						selectedCell.CellTint = chosenMorphCell.CellTint;
						selectedCell.Position = selectedCell.CellContainer.Position;
						
						// Group links on both sides are cleared so the old colour's group is
						// rebuilt without this cell by UpdateAllCells.
						for (var i = 0; i < selectedCell.ConnectedCells.Count; i++)
							selectedCell.ConnectedCells[i].ConnectedCells.Clear();
						selectedCell.ConnectedCells.Clear();
						
						StopSelectAnimation();
						DeselectCell();
						DeselectCellContainer();
						
						UpdateAllCells();
						
						isSkillUsed = true;
						
						// Wait 6 ticks
						var timer = new TimerHandler(CellMatchSpeed);
						timer.OnTimePassed = gameTime =>
							{
								// Execute match algorithm
								MatchCells();
								
								// Deduct cell points on crush bar
								cellPoints -= morphSkill.CellPointRequirement;
								
								// Toggle morph skill off
								morphSkill.IsToggled = false;
								morphSkill.UseCount++;
								
								AudioManager.Instance.SoundMorph.Play();
								
								UnregisterUpdateHandler(timer);
							};
						RegisterUpdateHandler(timer);
					};
				selectedCell.RegisterEntityModifier(colorMorphing);
			}
			else
				morphSkill.IsToggled = false;
		}

		/// <summary>
		/// Flags the selected cell and every occupied neighbour for destruction, flashes their
		/// containers, and after CellMatchSpeed runs the match that removes them, deducting the
		/// cost.
		/// </summary>
		private void ActivateBombSkill()
		{
			// Adjacent spots containers
			var cellContainers = new List<CellContainer>();

			for (var i = 0; i < selectedCell.CellContainer.Neighbors.Count; i++)
			{
				var neighborCell = selectedCell.CellContainer.Neighbors[i].Cell;
				
				if (neighborCell != null)
				{
					cellContainers.Add(neighborCell.CellContainer);
					neighborCell.WillBeDestroyed = true;
				}
			}
			// Only containers holding a cell are in this list, so Cell is never null in the
			// highlight loop below.
			cellContainers.Add(selectedCell.CellContainer);
			
			selectedCell.WillBeDestroyed = true;

			StopSelectAnimation();
			DeselectCell();
			DeselectCellContainer();

			isSkillUsed = true;
			
			// Highlight the adjacent spots
			for (var i = 0; i < cellContainers.Count; i++)
			{
				var currentCellContainer = cellContainers[i];
				// Each container fades in 0.2 s to its cell's tint at alpha 204, then in 0.4 s to
				// transparent.
				var targetHighlightColor = new Color(currentCellContainer.Cell.CellTint, 204);
				var highlightAdjacentSpots = new ColorModifier(0.2f, currentCellContainer.Color, targetHighlightColor);
				var clearAdjacentSpots = new ColorModifier(0.4f, targetHighlightColor, CellContainerColor.Transparent);
				var sequenceEntityModifier = new SequenceEntityModifier(highlightAdjacentSpots, clearAdjacentSpots);
				currentCellContainer.RegisterEntityModifier(sequenceEntityModifier);
			}

			// Wait 6 ticks
			var timer = new TimerHandler(CellMatchSpeed);
			timer.OnTimePassed = gameTime =>
				{
					cellContainers.Clear();

					// Execute match algorithms
					MatchCells();

					// Deduct cell points on crush bar
					cellPoints -= bombSkill.CellPointRequirement;

					// Toggle bomb skill off
					bombSkill.IsToggled = false;
					bombSkill.UseCount++;

					AudioManager.Instance.SoundBomb.Play();

					UnregisterUpdateHandler(timer);
				};
			RegisterUpdateHandler(timer);
		}

		private void ActivateLinkSkill()
		{
			// Every cell with the same tint is flagged, the selected cell included, whether or not
			// they touch.
			for (var i = 0; i < allCells.Count; i++)
			{
				if (allCells[i].CellTint == selectedCell.CellTint)
					allCells[i].WillBeDestroyed = true;
			}
			
			StopSelectAnimation();
			DeselectCell();
			
			// Deselect cell container
			DeselectCellContainer();
			
			isSkillUsed = true;
			
			// Wait 6 ticks
			var timer = new TimerHandler(CellMatchSpeed);
			timer.OnTimePassed = gameTime =>
				{
					// Execute match algorithms
					MatchCells();
					
					// Deduct cell points on crush bar
					cellPoints -= linkSkill.CellPointRequirement;
					
					// Toggle link skill off
					linkSkill.IsToggled = false;
					linkSkill.UseCount++;
					
					AudioManager.Instance.SoundLink.Play();
					
					UnregisterUpdateHandler(timer);
				};
			RegisterUpdateHandler(timer);
		}

		private void StopSelectAnimation()
		{
			// The glow is hidden even with no selection; the cell scale, the glow scale and their
			// modifiers are reset only when a cell is selected.
			HideEntity(whiteGlow);
			
			if (HasSelectedCell)
			{
				// Resetting to the default scale undoes a bounce stopped halfway.
				selectedCell.Scale = Cell.DefaultScale;
				selectedCell.ClearEntityModifiers();

				whiteGlow.Scale = 0.45f;
				whiteGlow.ClearEntityModifiers();
			}
		}

		private void DeselectCell()
		{
			if (HasSelectedCell)
			{
				selectedCell.IsSelected = false;
				selectedCell = null;
			}
		}

		/// <summary>
		/// Needs selectedCell and currentSelectedCellContainer set; it binds the cell to its
		/// destination container both ways and clears its group links for the next UpdateAllCells.
		/// </summary>
		private void ClearSelectedCell()
		{
			// Clear all effects
			selectedCell.ClearEntityModifiers();
			
			// Return the selected cell to "cell container"
			selectedCell.CellContainer = currentSelectedCellContainer;
			
			// Return the selected cell to "all cells" container
			for (var i = 0; i < selectedCell.ConnectedCells.Count; i++)
				selectedCell.ConnectedCells[i].ConnectedCells.Clear();
			
			selectedCell.ConnectedCells.Clear();
			selectedCell.IsSelected = false;
			cellContainerMatrix.CellContainers[currentSelectedCellContainer.RowIndex, currentSelectedCellContainer.ColumnIndex].Cell = selectedCell;

			// Clear reference
			selectedCell = null;
		}

		private void DeselectCellContainer()
		{
			if (lastSelectedCellContainer != null)
			{
				// Goes through the matrix by row and column index to unselect the source
				// container.
				cellContainerMatrix.CellContainers[lastSelectedCellContainer.RowIndex, lastSelectedCellContainer.ColumnIndex].IsSelected = false;
				lastSelectedCellContainer = null;
			}
		}

		private void HighlightPath()
		{
			// CurrentIndex is the running step, so index + 1 in PathTaken is the container the
			// cell is heading to; that container fades from its tint to transparent over
			// HighlightFadeSpeed seconds.
			var currentPath = aStar.PathTaken[pathSequenceEntityModifier.CurrentIndex + 1];
			var clearEntityModifier = new ColorModifier(HighlightFadeSpeed, currentPath.Color, CellContainerColor.Transparent);
			currentPath.RegisterEntityModifier(clearEntityModifier);
		}

		/// <summary>
		/// Used after skills: the same match and refill as a normal move, but no turn is counted.
		/// </summary>
		private void MatchCells()
		{
			DetectScore();

			if (IsTutorialMode == false && hasScored == false)
			{
				// Move cells from next map
				AttachCells();
				
				// Update cells
				UpdateAllCells();
			}
		}

		private void DetectScore()
		{
			var removedCells = 0;
			// Three passes over the list, each refreshing cells before checking their flags.
			for (var i = 0; i < 3; i++)
			{
				// Iterates backwards so RemoveAt does not skip the element after a removed one.
				for (var j = allCells.Count - 1; j >= 0; j--)
				{
					// Remove the destroyed cell and display a different animation
					allCells[j].UpdateCell();

					if (allCells[j].WillBeDestroyed)
					{
						RemoveCell(allCells[j]);

						allCells.RemoveAt(j);
						removedCells++;
					}
				}
			}

			// Compute the score
			ComputeScore(removedCells);
		}

		/// <summary>
		/// Tiers by removed count: 15+ gives 18 points each and 8 cell points, 12+ gives 16 and 6,
		/// 10+ gives 14 and 4, 8+ gives 12 and 2, and 6–7 give 10 each; cell points only come when
		/// no skill was used. For example 10 cells give 140 score and 4 cell points.
		/// </summary>
		private void ComputeScore(int removedCellsCount)
		{
			if (removedCellsCount >= 15)
			{
				// Determine the cell points earned
				// *Only points if skill is not used
				score += removedCellsCount * 18;

				if (isSkillUsed == false)
					cellPoints += 8f;
			}
			else if (removedCellsCount >= 12)
			{
				// Determine the cell points earned
				// *Only points if skill is not used
				score += removedCellsCount * 16;
				
				if (isSkillUsed == false)
					cellPoints += 6f;
			}
			else if (removedCellsCount >= 10)
			{
				// Determine the cell points earned
				// *Only points if skill is not used
				score += removedCellsCount * 14;
				
				if (isSkillUsed == false)
					cellPoints += 4f;
			}
			else if (removedCellsCount >= 8)
			{
				// Determine the cell points earned
				// *Only points if skill is not used
				score += removedCellsCount * 12;
				
				if (isSkillUsed == false)
					cellPoints += 2f;
			}
			else if (removedCellsCount >= 6)
			{
				// Determine the cell points earned
				// *Only points if skill is not used
				score += removedCellsCount * 10;
				
				// Of the 6–7 tier only exactly 7 cells earn cell points (0.25); 6 cells earn none.
				if (isSkillUsed == false && removedCellsCount == 7)
					cellPoints += 0.25f;
			}
			
			// Play the point sound
			if (removedCellsCount >= 6)
			{
				hasScored = true;
				matchesCount++;
				
				AudioManager.Instance.SoundPoint.Play();
			}
			else
				// Nothing was matched, move new cells
				hasScored = false;

			// Reset on every call, so a skill's no-points rule covers only the one match that
			// follows it.
			isSkillUsed = false;
		}

		private void GenerateNextCells(int cellCount)
		{
			// The colour variety is re-read from turnsCount on every call.
			nextColorsCount = DetermineNextColorsCount();

			for (var i = 0; i < cellCount; i++)
			{
				var nextCell = cellGenerator.Randomize(nextColorsCount);
				// Each board cell grows from 0 to the default scale; its copy goes to displayCells
				// for the preview.
				var initialScale = new ScaleModifier(CellScaleSpeed, 0f, Cell.DefaultScale);
				nextCell.RegisterEntityModifier(initialScale);
				nextCells.Add(nextCell);
				displayCells.Add(nextCell.CreateCopy());
			}
		}
		
		/// <summary>
		/// Rebuilds the preview batch from saved types; nextColorsCount is left unchanged.
		/// </summary>
		private void GenerateNextCells(CellType[] cellTypes)
		{
			for (var i = 0; i < cellTypes.Length; i++)
			{
				var nextCell = cellGenerator.Generate(cellTypes[i]);
				var initialScale = new ScaleModifier(CellScaleSpeed, 0f, Cell.DefaultScale);
				nextCell.RegisterEntityModifier(initialScale);
				nextCells.Add(nextCell);
				displayCells.Add(nextCell.CreateCopy());
			}
		}

		private void DisplayNextCells()
		{
			for (var i = 0; i < displayCells.Count; i++)
			{
				// The preview shrinks as the batch grows: 0.25 for up to three cells, 0.2 for four
				// and 0.16 for five or more.
				var scale = CellScaleSpeed;
				
				if (displayCells.Count >= 5)
					scale = 0.16f;
				else if (displayCells.Count >= 4)
					scale = 0.2f;

				var displayCell = displayCells[i];
				displayCell.Scale = scale;
				// Each copy sits one scaled width plus 3 further right, starting 23 scaled units
				// past the next icon, so the first sits at one step and the third at three steps.
				displayCell.Position = new Vector2(nextIcon.PositionX + Resolution.ScaledWidth(23f) + Resolution.ScaledWidth(displayCells[i].Width + 3f) * (i + 1), nextContainer.PositionY - Resolution.ScaledHeight(5f));
				// Copies are not on the board, so they get id 0 and no container.
				displayCell.CellId = 0;
				displayCell.CellContainer = null;
				
				var showCell = new ScaleModifier(CellScaleSpeed, 0f, scale);
				displayCell.RegisterEntityModifier(showCell);
				
				nextContainer.AttachChild(displayCells[i]);
			}
		}

		/// <summary>
		/// A repeating timer places one cell from nextCells every CellScaleSpeed seconds into a
		/// random free container; after the last one it clears the batch and its preview, prepares
		/// and shows the next batch, checks for matches and unlocks the board.
		/// </summary>
		private void AttachCells()
		{
			var index = 0;
			var attachTimer = new TimerHandler(CellScaleSpeed, true);
			attachTimer.OnTimePassed = gameTime =>
				{
					if (index < nextCells.Count)
					{
						// Pausing is blocked for as long as this timer is placing cells.
						isAttachingCells = true;
						pauseButton.IsActive = false;

						// Stop attaching when the map is full
						if (allCells.Count >= CellContainerRowCount * CellContainerColumnCount)
						{
							index = nextCells.Count;
							// Jumping index to the end makes the next tick take the finishing
							// branch.
							return;
						}

						// Determine random cell container in map
						int randomRow, randomCol;
						CellContainer cellContainer;
						do
						{
							randomRow = random.Next(CellContainerRowCount);
							randomCol = random.Next(CellContainerColumnCount);
							cellContainer = cellContainerMatrix.CellContainers[randomRow,randomCol];
						}
						while (cellContainer.IsOccupied);
						
						var cell = nextCells[index];
						// Ids follow insertion order: the first cell placed on an empty board gets
						// 0.
						cell.CellId = allCells.Count;
						cell.Scale = Cell.DefaultScale;
						cell.Position = cellContainer.Position;
						cell.CellContainer = cellContainer;
						cell.IsSelected = false;
						
						cellContainer.Cell = cell;
						allCells.Add(cell);
						cellLayer.AttachChild(cell);
						
						index += 1;
						AudioManager.Instance.SoundNewCell.Play();
						
						// Update cells appearance
						willCellsUpdate = true;
						UpdateAllCells();
						DeactivateAllCells();
					}
					else
					{
						if (nextCells.Count > 0)
						{
							// Remove initial scale transformation of cells
							for (var i = 0; i < nextCells.Count; i++)
								nextCells[i].ClearEntityModifiers();

							nextCells.Clear();
						}

						if (displayCells.Count > 0)
						{
							// Hide preview cells
							for (var i = 0; i < displayCells.Count; i++)
							{
								var hideCells = new ScaleModifier(CellScaleSpeed, CellScaleSpeed, 0f);
								displayCells[i].RegisterEntityModifier(hideCells);
							}
							
							for (var i = 0; i < displayCells.Count; i++)
							{
								displayCells[i].ClearEntityModifiers();
								displayCells[i].DetachSelf();
								displayCells[i].Dispose();
							}
							
							displayCells.Clear();
						}
						
						// The new batch size is chosen from turnsCount before the next cells are
						// generated.
						nextCellsCount = DetermineNextCellsCount();
						
						// Generate next batch of cells
						GenerateNextCells(nextCellsCount);
						DisplayNextCells();
						
						// Attach cells to map
						DetectScore();
						ActivateAllCells();
						isAttachingCells = false;
						
						pauseButton.IsActive = true;

						// The timer removes itself once the batch and its follow-up are done.
						UnregisterUpdateHandler(attachTimer);
					}
				};
			RegisterUpdateHandler(attachTimer);
		}

		// Add special cell (irridescent) from external objects
		public void GenerateCell(CellType cellType)
		{
			// The cell joins nextCells without a preview copy, so it is placed in the next
			// AttachCells run.
			var nextCell = cellGenerator.Generate(cellType);
			var initialScale = new ScaleModifier(CellScaleSpeed, 0f, Cell.DefaultScale);
			nextCell.RegisterEntityModifier(initialScale);
			nextCells.Add(nextCell);
		}
		
		// Add cells from loaded data
		public void AttachCells(CellContainer[] cellContainers)
		{
			var index = 0;
			var attachTimer = new TimerHandler(CellScaleSpeed, true);
			attachTimer.OnTimePassed = gameTime =>
				{
					if (index < nextCells.Count)
					{
						isAttachingCells = true;
						pauseButton.IsActive = false;
						
						var cellContainer = cellContainers[index];

						// Stop attaching when the map is full
						if (allCells.Count >= CellContainerRowCount * CellContainerColumnCount)
						{
							index = nextCells.Count;
							return;
						}
						
						var cell = nextCells[index];
						cell.CellId = allCells.Count;
						cell.Scale = Cell.DefaultScale;
						cell.Position = cellContainer.Position;
						cell.CellContainer = cellContainer;
						cell.IsSelected = false;
						
						cellContainer.Cell = cell;
						allCells.Add(cell);
						cellLayer.AttachChild(cell);
						
						index += 1;
						AudioManager.Instance.SoundNewCell.Play();
						
						// Update cells appearance
						willCellsUpdate = true;
						UpdateAllCells();
						DeactivateAllCells();
					}
					else
					{
						if (nextCells.Count > 0)
						{
							// Remove initial scale transformation of cells
							for (var i = 0; i < nextCells.Count; i++)
								nextCells[i].ClearEntityModifiers();

							nextCells.Clear();
						}

						if (displayCells.Count > 0)
						{
							// Hide preview cells
							for (var i = 0; i < displayCells.Count; i++)
							{
								var hideCells = new ScaleModifier(CellScaleSpeed, CellScaleSpeed, 0f);
								displayCells[i].RegisterEntityModifier(hideCells);
							}
							
							for (var i = 0; i < displayCells.Count; i++)
							{
								displayCells[i].ClearEntityModifiers();
								displayCells[i].DetachSelf();
								displayCells[i].Dispose();
							}
							
							displayCells.Clear();
						}

						// Attach cells to map
						DetectScore();
						// The batch size is updated, but no new cells are generated or shown here.
						nextCellsCount = DetermineNextCellsCount();
						ActivateAllCells();
						isAttachingCells = false;
						
						pauseButton.IsActive = true;

						UnregisterUpdateHandler(attachTimer);
					}
				};
			RegisterUpdateHandler(attachTimer);
		}

		/// <summary>
		/// Plays a burst in the cell's tint at its position, resets the cell's flags and links, and
		/// returns it to the pool for its type; callers remove it from allCells themselves, as
		/// DetectScore does.
		/// </summary>
		public void RemoveCell(Cell cell)
		{
			var particleEffect = new CellExplodeEffect(cell.CellTint, cell.PositionX, cell.PositionY);
			particleEffect.EmitterPosition = new Vector2(cell.PositionX, cell.PositionY);
			AttachChild(particleEffect);
			
			cell.CellMood = CellMood.Lonely;
			
			cell.ConnectedCells.Clear();
			cell.IsSelected = false;
			cell.IsDestroyed = false;
			cell.WillBeDestroyed = false;
			
			// Return this cell object to the pool
			switch (cell.CellType)
			{
				case CellType.BlueCell:
					cellGenerator.BlueCellPool.ReturnItem(cell);
				break;
				case CellType.YellowCell:
					cellGenerator.YellowCellPool.ReturnItem(cell);
				break;
				case CellType.OrangeCell:
					cellGenerator.OrangeCellPool.ReturnItem(cell);
				break;
				case CellType.GreenCell:
					cellGenerator.GreenCellPool.ReturnItem(cell);
				break;
				case CellType.RedCell:
					cellGenerator.RedCellPool.ReturnItem(cell);
				break;
				case CellType.PinkCell:
					cellGenerator.PinkCellPool.ReturnItem(cell);
				break;
				case CellType.GrayCell:
					cellGenerator.GrayCellPool.ReturnItem(cell);
				break;
				// Types outside the seven listed go to the blue pool.
				default:
					cellGenerator.BlueCellPool.ReturnItem(cell);
				break;
			}
			
			// Unregister the touch of this cell
			UnregisterTouchArea(cell);

			// Destroy this instance
			cell.DestroyCell();
		}

		/// <summary>
		/// 3 cells up to turn 10, 4 for turns 11–20, 5 from turn 21.
		/// </summary>
		private int DetermineNextCellsCount()
		{
			var nextCellsCount = 3;

			if (turnsCount > 20)
				nextCellsCount = 5;
			else if (turnsCount > 10)
				nextCellsCount = 4;

			return nextCellsCount;
		}

		/// <summary>
		/// 5 colours up to turn 10, 6 for turns 11–20, 7 from turn 21.
		/// </summary>
		private int DetermineNextColorsCount()
		{
			var nextColorsCount = 5;

			if (turnsCount > 20)
				nextColorsCount = 7;
			else if (turnsCount > 10)
				nextColorsCount = 6;

			return nextColorsCount;
		}

		/// <summary>
		/// Rebuilds each cell's same-tint group through its container's neighbours, then flags
		/// groups of six or more and spreads the flag through their links.
		/// </summary>
		private void UpdateAllCells()
		{
			// Connected Cells Detection
			for (var i = 0; i < allCells.Count; i++)
			{
				// We want to clear cells from previous update
				allCells[i].ConnectedCells.Clear();
				
				// Check if neighbors are the same color
				for (var k = 0; k < allCells[i].CellContainer.Neighbors.Count; k++)
				{
					// First, occupied neighbours with the same tint as this cell are linked
					// directly.
					if (allCells[i].CellContainer.Neighbors[k].Cell != null && allCells[i].CellContainer.Neighbors[k].Cell.CellTint == allCells[i].CellTint)
						allCells[i].ConnectedCells.Add(allCells[i].CellContainer.Neighbors[k].Cell);
				}
				
				// Check neighbor's neighbors if their colors are also the same
				var containerCount = allCells[i].ConnectedCells.Count;
				var currentContainer = 0;
				if (containerCount > 0)
				{
					do
					{
						for (var k = 0; k < allCells[i].ConnectedCells[currentContainer].ConnectedCells.Count; k++)
						{
							if (allCells[i].ConnectedCells.Contains(allCells[i].ConnectedCells[currentContainer].ConnectedCells[k]) == false && allCells[i].ConnectedCells[currentContainer].ConnectedCells[k] != allCells[i])
							{
								allCells[i].ConnectedCells.Add(allCells[i].ConnectedCells[currentContainer].ConnectedCells[k]);
								
								// Important: Adjust count limit to the new list, so the loop would check this new found cell too
								containerCount++;
							}
						}
						
						// Increment only the current container index to check for another connected cells
						currentContainer++;
					} while (currentContainer < containerCount);
				}		
			}

			// Cells to Be Destroyed Detection
			// Primary Check
			for (var i = 0; i < allCells.Count; i++)
			{
				// A cell with 5 or more links, itself not counted, is in a group of at least six
				// and is flagged.
				if (allCells[i].ConnectedCells.Count >= 5)
					allCells[i].WillBeDestroyed = true;
			}
			
			// Secondary Check
			for (var i = 0; i < allCells.Count; i++)
			{
				for (var j = 0; j < allCells[i].ConnectedCells.Count; j++)
				{
					// A cell is also flagged when one of its links has 5 or more links of its own.
					if (allCells[i].ConnectedCells[j].ConnectedCells.Count >= 5)
						allCells[i].WillBeDestroyed = true;
				}
			}
			
			for (var j = 0; j < allCells.Count; j++)
			{
				for (var k = 0; k < allCells[j].ConnectedCells.Count; k++)
				{
					// Every flagged cell flags all its links, so a whole group goes together.
					if (allCells[j].WillBeDestroyed)
						allCells[j].ConnectedCells[k].WillBeDestroyed = true;
				}
			}
			
			// Update cell appearance if destroyed
			for (var i = 0; i < allCells.Count; i++)
				allCells[i].UpdateCell();
		}

		private void ActivateAllCells()
		{
			for (var i = 0; i < allCells.Count; i++)
				RegisterTouchArea(allCells[i]);
		}

		private void DeactivateAllCells()
		{
			for (var i = 0; i < allCells.Count; i++)
				UnregisterTouchArea(allCells[i]);
		}

		/// <summary>
		/// Saves the preview types, the type and grid index of every board cell, and the counters,
		/// then marks a saved game as present.
		/// </summary>
		private void SaveCurrentGame()
		{
			GameState gameState = new GameState();
			List<CellType> nextCellTypes = new List<CellType>();
			List<CellType> cellTypes = new List<CellType>();
			List<Vector2> cellPositions = new List<Vector2>();

			// Save next cells
			for (var i = 0; i < displayCells.Count; i++)
				nextCellTypes.Add(displayCells[i].CellType);

			// Save cell positions
			for (var i = 0; i < CellContainerRowCount; i++)
			{
				for (var j = 0; j < CellContainerColumnCount; j++)
				{
					// The matrix is read as [j, i] and stored as (j, i), so X is always the first
					// matrix index, matching how LoadLastGame reads it.
					var cell = cellContainerMatrix.CellContainers[j,i].Cell;

					if (cell != null)
					{
						cellTypes.Add(cell.CellType);
						cellPositions.Add(new Vector2(j, i));
					}
				}
			}

			// Save current state
			gameState.AllCellsList = cellTypes;
			gameState.NextCellsList = nextCellTypes;
			gameState.CellContainersList = cellPositions;
			gameState.NextCellsCount = nextCellsCount;
			gameState.NextColorsCount = nextColorsCount;
			gameState.MatchesCount = matchesCount;
			gameState.TurnsCount = turnsCount;
			gameState.Score = score;
			gameState.CellPoints = cellPoints;

			DataManager.SaveGameState(gameState);
			
			DataManager.SaveHasSavedGame(true);
		}

		/// <summary>
		/// Restores the counters, then rebuilds every saved cell straight into its container with
		/// no animation, recreates and shows the preview batch, and rebuilds the groups once.
		/// </summary>
		private void LoadLastGame()
		{
			var gameState = DataManager.LoadGameState();

			// Load states
			nextCellsCount = gameState.NextCellsCount;
			nextColorsCount = gameState.NextColorsCount;
			matchesCount = gameState.MatchesCount;
			turnsCount = gameState.TurnsCount;
			score = gameState.Score;
			cellPoints = gameState.CellPoints;

			// AllCellsList and CellContainersList are read in parallel, so entry i of one belongs
			// to entry i of the other.
			for (var i = 0; i < gameState.AllCellsList.Count; i++)
			{
				var x = (int) gameState.CellContainersList[i].X;
				var y = (int) gameState.CellContainersList[i].Y;
				var cellContainer = cellContainerMatrix.CellContainers[x, y];

				var cell = cellGenerator.Generate(gameState.AllCellsList[i]);
				cell.CellId = allCells.Count;
				cell.Scale = Cell.DefaultScale;
				cell.Position = cellContainer.Position;
				cell.CellContainer = cellContainer;
				cell.IsSelected = false;

				allCells.Add(cell);
				cellLayer.AttachChild(cell);
				
				cellContainer.Cell = cell;
			}

			GenerateNextCells(gameState.NextCellsList.ToArray());
			DisplayNextCells();
			
			// Update cells appearance
			UpdateAllCells();
		}

		/// <summary>
		/// Swaps the pause panel for the given layer, which is attached on the scene itself, and
		/// disables the pause buttons behind it.
		/// </summary>
		private void ShowLayer(Entity layer)
		{
			DeactivateButtons();
			HideEntity(pausedLayer);
			AttachChild(layer);
		}

		/// <summary>
		/// Undoes ShowLayer: it detaches the layer, shows the pause panel again and re-enables its
		/// buttons.
		/// </summary>
		private void HideLayer(Entity layer)
		{
			layer.DetachSelf();
			ShowEntity(pausedLayer);
			ActivateButtons();
		}

		private void ActivateButtons()
		{
			RegisterTouchArea(resumeButton);
			
			RegisterTouchArea(restartButton);
			RegisterTouchArea(mainMenuButton);
			
			RegisterTouchArea(optionsButton);
			RegisterTouchArea(helpButton);
			RegisterTouchArea(aboutButton);
		}

		private void DeactivateButtons()
		{
			UnregisterTouchArea(resumeButton);
			
			UnregisterTouchArea(restartButton);
			UnregisterTouchArea(mainMenuButton);
			
			UnregisterTouchArea(optionsButton);
			UnregisterTouchArea(helpButton);
			UnregisterTouchArea(aboutButton);
		}
	}
}
