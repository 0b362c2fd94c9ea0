/*
 * Options toggle for music, driven by the saved music-on flag in DataManager. The constructor
 * applies the saved flag to the mute state and the texture. A release flips the flag, saves it and
 * applies the new mute state. Every update re-reads the flag to pick the texture.
 */
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
    public class MusicButton : ButtonSprite
    {
        #region Constructors

        public MusicButton(Texture2D texture, Vector2 position, int rowCount, int columnCount) : base(texture, position, rowCount, columnCount)
        {
            // Applying the saved setting here means the music volume matches the stored preference
            // as soon as this button is built.
            if (DataManager.LoadIsMusicOn())
            {
                Texture = ResourceManager.Instance.OptionsMusicOnButton;
                AudioManager.Instance.ToggleMuteMusic(false);
            }
            else
            {
                Texture = ResourceManager.Instance.OptionsMusicOffButton;
                AudioManager.Instance.ToggleMuteMusic(true);
            }

            Released += (sender, e) =>
            {
                AudioManager.Instance.SoundButton.Play();

                // Example: with music on, a release saves false and sets the MediaPlayer volume to
                // 0, and the next update shows the off texture.
                if (DataManager.LoadIsMusicOn())
                {
                    DataManager.SaveIsMusicOn(false);
                    AudioManager.Instance.ToggleMuteMusic(true);
                }
                else
                {
                    DataManager.SaveIsMusicOn(true);
                    AudioManager.Instance.ToggleMuteMusic(false);   
                }
            };
        }

        #endregion

        #region ButtonSprite Overrides

        protected override void OnManagedUpdate(GameTime gameTime)
        {
            if (DataManager.LoadIsMusicOn())
            {
                Texture = ResourceManager.Instance.OptionsMusicOnButton;
            }
            else
            {
                Texture = ResourceManager.Instance.OptionsMusicOffButton;
            }

            base.OnManagedUpdate(gameTime);
        }

        #endregion
    }
}
