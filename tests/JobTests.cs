/*
 * Drives the whole game through GameHost, frame by frame. Each test builds a host, reaches the
 * menu from the splash, and enters the loading and game scenes by tapping entities read from
 * private fields. It then checks scene types, counters saved by DataManager, and lines written to
 * the console. Jobs holds the shared steps: after a tap they wait either a fixed time or until a
 * condition holds. Saved values live in one data folder for the whole run, and tests run one at a
 * time, so each test presets the DataManager values its path reads before it builds the host.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Microsoft.Xna.Framework;
using Shared;
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using Xunit;

namespace CellCrush.Tests
{
	// Steps shared by the job tests: reaching a scene through the game's own flow, tapping its buttons, reading the
	// console lines the stand-ins print.
	static class Jobs
	{
		public const string Package = "com.example.cellcrush";

		/// <summary>
		/// The cast throws InvalidCastException when the current scene is of another type, so
		/// callers wait for the scene type first.
		/// </summary>
		public static T Current<T>() where T : BaseScene
		{
			return (T)SceneManager.Instance.CurrentScene;
		}

		/// <summary>
		/// Comes back after the menu scene has run one update of its own, so the next tap is not
		/// handled on the very frame the menu appeared.
		/// </summary>
		public static GameHost AtMenu()
		{
			var host = new GameHost();
			// With the default limit of 20 s, this waits at most 600 frames of 1/30 s.
			host.StepUntil(() => host.CurrentSceneType == SceneType.Menu);
			host.Step();
			return host;
		}

		// Taps a button of the current scene (by its private field) and lets its 0.2 s delay pass.
		public static void Press(GameHost host, string button)
		{
			// GameHost.Field throws MissingFieldException when no type in the scene's hierarchy
			// declares a field with that name.
			Press(host, GameHost.Field<Entity>(SceneManager.Instance.CurrentScene, button));
		}

		public static void Press(GameHost host, Entity button)
		{
			host.Tap(button);
			// StepSeconds rounds up, so this is at least 9 frames, which is longer than the 0.2 s
			// the buttons wait before acting.
			host.StepSeconds(0.3f);
		}

		// From the menu, Play: the loading scene, then the game once the board is laid.
		public static GameScene Play(GameHost host)
		{
			return Play(host, GameHost.Field<Entity>(SceneManager.Instance.CurrentScene, "playButton"));
		}

		public static GameScene Play(GameHost host, Entity button)
		{
			host.Tap(button);
			// Waiting for Loading first proves the tap took effect before the wait for a game
			// scene begins.
			host.StepUntil(() => host.CurrentSceneType == SceneType.Loading);
			return WaitForGame(host);
		}

		// The game scene once its first cells are laid on the board.
		public static GameScene WaitForGame(GameHost host)
		{
			host.StepUntil(() => host.CurrentSceneType == SceneType.Game);
			var game = Current<GameScene>();
			// A scene counts as ready only when it has cells and its private attaching flag is
			// off, so the cells are laid and none is still being added.
			host.StepUntil(() => game.AllCells.Count > 0 && !GameHost.Field<bool>(game, "isAttachingCells"));
			return game;
		}

		// One move: the first cell to a free spot next to it, then the new cells it brings.
		public static void Move(GameHost host, GameScene game)
		{
			// The count is read before the move, so the wait below can tell when exactly one turn
			// has passed.
			int turns = GameHost.Field<int>(game, "turnsCount");
			var cell = game.AllCells[0];
			host.Tap(cell);
			// First throws InvalidOperationException when every neighbour of the first cell is
			// occupied.
			host.Tap(cell.CellContainer.Neighbors.First(c => !c.IsOccupied));
			// The move is done once the turn count has risen by one and the new cells have
			// finished attaching.
			host.StepUntil(() => GameHost.Field<int>(game, "turnsCount") == turns + 1 && !GameHost.Field<bool>(game, "isAttachingCells"));
		}

		// The console lines written while the action runs.
		public static string Output(Action action)
		{
			var saved = Console.Out;
			var writer = new StringWriter();
			Console.SetOut(writer);
			// The finally block puts the previous writer back even when the action throws, so
			// later output is not captured by a writer no one reads.
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(saved);
			}
			return writer.ToString();
		}

		public static string View(string address)
		{
			// The line format that opening an address is expected to print, used with
			// Assert.Contains.
			return "StartActivity: action=android.intent.action.VIEW data=" + address;
		}
	}

	public class StartTests
	{
		[Fact]
		public void SplashLoadsToTheMenuAndCountsAnOpen()
		{
			// a frame before any scene is created does nothing
			new SceneManager().Update(new GameTime());

			// Read before the host is built, because the constructor's first frame already counts
			// one open.
			int openTimes = DataManager.LoadOpenTimes();
			using (var host = new GameHost())
			{
				Assert.Equal(openTimes + 1, DataManager.LoadOpenTimes());
				Assert.Equal(SceneType.Splash, host.CurrentSceneType);
				var splash = Jobs.Current<SplashScene>();
				host.StepUntil(() => GameHost.Field<bool>(splash, "isLoadingDone"));
				// The splash stays current on the frame its loading ends and moves to the menu
				// only on a later frame.
				Assert.Equal(SceneType.Splash, host.CurrentSceneType);
				host.StepUntil(() => host.CurrentSceneType == SceneType.Menu);
			}
		}
	}

	public class GameJobTests
	{
		/// <summary>
		/// Play count 5 and no saved game make Play lead to a normal game rather than the tutorial.
		/// </summary>
		static GameHost MenuBeforeANormalGame()
		{
			DataManager.SavePlayTimes(5);
			DataManager.SaveHasSavedGame(false);
			RateDialog.IsNoPressed = true;
			return Jobs.AtMenu();
		}

		[Fact]
		public void PauseShowsThePanelAndItsResumeRestartAndMainMenuWork()
		{
			using (var host = MenuBeforeANormalGame())
			{
				var game = Jobs.Play(host);
				var paused = GameHost.Field<Entity>(game, "pausedLayer");
				Jobs.Press(host, "pauseButton");
				Assert.True(paused.IsVisible);
				Jobs.Press(host, "resumeButton");
				Assert.False(paused.IsVisible);

				// A move is what sets the saved-game flag, which the restart below must clear.
				Jobs.Move(host, game);
				Assert.True(DataManager.LoadHasSavedGame());
				int playTimes = DataManager.LoadPlayTimes();
				Jobs.Press(host, "pauseButton");
				Jobs.Press(host, "restartButton");
				var fresh = Jobs.WaitForGame(host);
				Assert.NotSame(game, fresh);
				Assert.False(fresh.IsTutorialMode);
				Assert.Equal(0, GameHost.Field<int>(fresh, "turnsCount"));
				// A restarted game starts over, with a turn count of 0 and 3 cells on the board.
				Assert.Equal(3, fresh.AllCells.Count);
				Assert.False(DataManager.LoadHasSavedGame());
				Assert.Equal(playTimes + 1, DataManager.LoadPlayTimes());

				Jobs.Press(host, "pauseButton");
				// A plain Tap, not Press, because the waits below cover the delay until the
				// Loading scene and then the menu appear.
				host.Tap(GameHost.Field<Entity>(fresh, "mainMenuButton"));
				host.StepUntil(() => host.CurrentSceneType == SceneType.Loading);
				host.StepUntil(() => host.CurrentSceneType == SceneType.Menu);
			}
		}

		[Fact]
		public void PausePanelHelpTutorialReplacesTheGameWithTheTutorial()
		{
			using (var host = MenuBeforeANormalGame())
			{
				var game = Jobs.Play(host);
				// from a normal game, then from the tutorial itself
				for (int round = 0; round < 2; round++)
				{
					Jobs.Press(host, "pauseButton");
					Jobs.Press(host, "helpButton");
					host.Tap(GameHost.Field<HelpLayer>(game, "helpLayer").TutorialButton);
					// Right after the tap the current scene is still a game scene; no Loading
					// scene has been entered.
					Assert.Equal(SceneType.Game, host.CurrentSceneType);
					var tutorial = Jobs.WaitForGame(host);
					Assert.NotSame(game, tutorial);
					Assert.True(tutorial.IsTutorialMode, "round " + round);
					// The second round opens the pause panel and help of the tutorial itself.
					game = tutorial;
				}
			}
		}

		[Fact]
		public void TutorialNextWalksTheStepsAndSkipStartsANormalGame()
		{
			// Play count 0 makes Play load the tutorial.
			DataManager.SavePlayTimes(0);
			DataManager.SaveHasSavedGame(false);
			using (var host = Jobs.AtMenu())
			{
				var game = Jobs.Play(host);
				var tutorial = InstructionManager.Instance;
				// Reads the private step index of the InstructionManager singleton each time it is
				// called.
				Func<int> step = () => GameHost.Field<int>(tutorial, "instructionIndex");
				Assert.Equal(0, step());

				// welcome: waits for the first cell; instruct: waits for it to be moved and its group crushed
				host.Tap(game.AllCells[0]);
				// Tapping the first cell moves the tutorial from the welcome step to step 1 within
				// that tap.
				Assert.Equal(1, step());
				host.Tap(tutorial.FinalCellContainer);
				// Step 2 is reached only after the moved cell's group is crushed, which takes more
				// frames, hence the wait.
				host.StepUntil(() => step() == 2);

				var next = GameHost.Field<ButtonSprite>(tutorial, "nextButton");
				Assert.True(next.IsVisible);
				Jobs.Press(host, next);
				// Each Next press advances the index by exactly one: 2, then 3, then 4.
				Assert.Equal(3, step());
				Jobs.Press(host, next);
				Assert.Equal(4, step());

				int playTimes = DataManager.LoadPlayTimes();
				Jobs.Press(host, GameHost.Field<ButtonSprite>(tutorial, "skipAndPlayButton"));
				var normal = Jobs.WaitForGame(host);
				Assert.NotSame(game, normal);
				Assert.False(normal.IsTutorialMode);
				// Leaving the tutorial by skipping counts as one more play.
				Assert.Equal(playTimes + 1, DataManager.LoadPlayTimes());
			}
		}

		[Fact]
		public void MenuBannerLoadsAndTheActivityLifeCycleReachesIt()
		{
			using (var host = new GameHost())
			{
				string shown = Jobs.Output(() => host.StepUntil(() => host.CurrentSceneType == SceneType.Menu
					&& GameHost.Field<bool>(Jobs.Current<MenuScene>(), "isMenuSceneShowing")));
				// The menu's banner prints its load line while the scene appears, so output is
				// captured over the whole wait.
				Assert.Contains("AdView: ad loaded (", shown);

				Assert.Contains("AdView: resumed (", Jobs.Output(host.Activity.PerformResume));
				Assert.Contains("AdView: paused (", Jobs.Output(host.Activity.PerformPause));
				// Each Perform call on the activity passes its life-cycle step on to the banner,
				// which prints a line for it.
				Assert.Contains("AdView: destroyed (", Jobs.Output(host.Activity.PerformDestroy));
			}
		}
	}

	public class NavigationRuleTests
	{
		[Fact]
		public void NavigationManagerMovesBetweenScenesCountsPlaysAndDropsTheSavedGame()
		{
			// The play count in this test rises 4, 5, 6, 7, 8: once for PlayGame, once for the
			// restart, and once for each of the two PlayGame(true) calls.
			DataManager.SavePlayTimes(4);
			DataManager.SaveHasSavedGame(false);
			RateDialog.IsNoPressed = true;
			using (var host = Jobs.AtMenu())
			{
				var scenes = SceneManager.Instance;
				var menu = scenes.CurrentScene;
				// Called while the menu is current, this leaves the same menu scene in place.
				NavigationManager.ShopToMenu();
				Assert.Same(menu, scenes.CurrentScene);

				NavigationManager.PlayGame(false);
				Assert.Equal(SceneType.Menu, NavigationManager.FromScene);
				// PlayGame switches to the Loading scene at once, without any frame being stepped.
				Assert.Equal(SceneType.Loading, host.CurrentSceneType);
				Assert.Same(menu, scenes.LastScene);
				Assert.Equal(5, DataManager.LoadPlayTimes());
				var game = Jobs.WaitForGame(host);

				// a restart drops the saved game and keeps where the game came from
				DataManager.SaveHasSavedGame(true);
				NavigationManager.RestartGame();
				var restarted = Jobs.WaitForGame(host);
				Assert.NotSame(game, restarted);
				Assert.False(DataManager.LoadHasSavedGame());
				Assert.Equal(6, DataManager.LoadPlayTimes());
				Assert.Equal(SceneType.Menu, NavigationManager.FromScene);

				// in a game: the tutorial Help asks for, then leaving it (skip and play) for a normal game
				OptionsLayer.IsTutorialButtonPressed = true;
				NavigationManager.PlayGame(true);
				var tutorial = Jobs.WaitForGame(host);
				Assert.True(tutorial.IsTutorialMode);
				Assert.Equal(SceneType.Game, NavigationManager.FromScene);
				NavigationManager.PlayGame(true);
				game = Jobs.WaitForGame(host);
				Assert.NotSame(tutorial, game);
				Assert.False(game.IsTutorialMode);
				Assert.Equal(8, DataManager.LoadPlayTimes());

				NavigationManager.BackToMenu();
				// BackToMenu sets MainMenuButton.IsClicked, which stays set while Loading is
				// current and is cleared once the menu is reached.
				Assert.True(MainMenuButton.IsClicked);
				Assert.Equal(SceneType.Loading, host.CurrentSceneType);
				Assert.Same(game, scenes.LastScene);
				host.StepUntil(() => host.CurrentSceneType == SceneType.Menu);
				Assert.False(MainMenuButton.IsClicked);
				// Going back to the menu does not count a play.
				Assert.Equal(8, DataManager.LoadPlayTimes());
			}
		}
	}

	public class DataManagerRuleTests
	{
		[Fact]
		public void WithoutTheirFilesTheValuesHaveTheirDefaults()
		{
			var store = IsolatedStorageFile.GetUserStoreForApplication();
			// Deleting every .txt file from the application's user store removes all saved values,
			// so every load below falls back to its default.
			foreach (string file in store.GetFileNames("*.txt"))
				store.DeleteFile(file);

			Assert.True(DataManager.LoadIsSoundOn());
			Assert.True(DataManager.LoadIsMusicOn());
			Assert.False(DataManager.LoadIsGameRated());
			Assert.Equal(0, DataManager.LoadOpenTimes());
			Assert.Equal(0, DataManager.LoadPlayTimes());
			Assert.Equal(0, DataManager.LoadBestScore());
			Assert.False(DataManager.LoadHasSavedGame());
		}

		[Fact]
		public void ASavedValueIsReadBackAlsoWhenItOverwritesALongerOne()
		{
			DataManager.SaveBestScore(123456);
			Assert.Equal(123456, DataManager.LoadBestScore());
			// A 1-digit value written over a 6-digit one must read back alone; if the file kept
			// the longer text, leftover digits would follow it.
			DataManager.SaveBestScore(7);
			Assert.Equal(7, DataManager.LoadBestScore());

			DataManager.SaveIsGameRated(false);
			// The same check for a boolean written over a different value.
			DataManager.SaveIsGameRated(true);
			Assert.True(DataManager.LoadIsGameRated());
		}
	}
}
