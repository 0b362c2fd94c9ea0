/*
 * Static scene switching. PlayGame and RestartGame add one to the saved play count before starting
 * a game. Inside the game scene a new game is built with CreateGameScene and then set with Game as
 * both scene types; BackToMenu, and PlayGame from outside a game, hand SceneType.Loading to
 * SetScene instead.
 */
namespace Shared
{
    /// <summary>
    /// Moves between the scenes. Every new game counts one play.
    /// </summary>
    public static class NavigationManager
    {
        #region Properties

        // Where the current game was started from
        public static SceneType FromScene { get; private set; }

        #endregion

        #region Methods

        public static void PlayGame(bool isInGame)
        {
            CountPlay();

            if (isInGame)
            {
                FromScene = SceneType.Game;
                // FromScene is set before the scene changes, so the new game can read where it was
                // started from.
                NewGameInPlace();
            }
            else
            {
                FromScene = SceneType.Menu;
                SceneManager.Instance.SetScene(SceneType.Menu, SceneType.Loading);
            }
        }

        public static void RestartGame()
        {
            RestartButton.IsClicked = true;
            // The saved game is marked absent before the new game replaces it.
            DataManager.SaveHasSavedGame(false);

            CountPlay();
            NewGameInPlace();
        }

        public static void BackToMenu()
        {
            MainMenuButton.IsClicked = true;

            SceneManager.Instance.SetScene(SceneType.Game, SceneType.Loading);
        }

        public static void ShopToMenu()
        {
            SceneManager.Instance.SetScene(SceneType.Shop, SceneType.Menu);
        }

        static void CountPlay()
        {
            // Read, add one, write back: 4 saved plays become 5.
            DataManager.SavePlayTimes(DataManager.LoadPlayTimes() + 1);
        }

        static void NewGameInPlace()
        {
            SceneManager.Instance.CreateGameScene();
            SceneManager.Instance.SetScene(SceneType.Game, SceneType.Game);
        }

        #endregion
    }
}
