/*
 * Button that, when released, plays the click sound and then returns to the menu through
 * NavigationManager after the shared release delay.
 */
using WeldeLor.Entity.Sprite;
using WeldeLor.Engine.Handler;
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
    public class MainMenuButton : ButtonSprite
    {
        #region Constructors

        public MainMenuButton(Texture2D texture, Vector2 position, int rowCount, int columnCount): base(texture, position, rowCount, columnCount)
        {
            Released += (sender, e) =>
            {
                AudioManager.Instance.SoundButton.Play();

                RegisterUpdateHandler(new TimerHandler(ButtonEffects.ReleaseDelay)
                {
                    OnTimePassed = (gameTime) =>
                    {
                        NavigationManager.BackToMenu();
                        // Clears every update handler on this button, including the timer that
                        // just fired, so the navigation runs once per release.
                        ClearUpdateHandlers();
                    }
                });
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        public static bool IsClicked { get; set; }

        #endregion
    }
}
