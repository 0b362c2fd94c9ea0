/*
 * Options toggle for sound effects, kept in step with the saved sound-on flag in DataManager. The
 * constructor applies the flag to the master effect volume and the texture. A release flips and
 * saves the flag, and each update re-reads it to choose the texture.
 */
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
    public class SoundButton : ButtonSprite
    {
        #region Constructors

        public SoundButton(Texture2D texture, Vector2 position, int rowCount, int columnCount) : base(texture, position, rowCount, columnCount)
        {
            if (DataManager.LoadIsSoundOn())
            {
                Texture = ResourceManager.Instance.OptionsSoundOnButton;
                AudioManager.Instance.ToggleMuteSounds(false);
            }
            else
            {
                Texture = ResourceManager.Instance.OptionsSoundOffButton;
                AudioManager.Instance.ToggleMuteSounds(true);
            }

            Released += (sender, e) =>
            {
                // The click starts before the toggle, so when sounds are being turned on it starts
                // while the master volume is still 0.
                AudioManager.Instance.SoundButton.Play();

                if (DataManager.LoadIsSoundOn())
                {
                    DataManager.SaveIsSoundOn(false);
                    AudioManager.Instance.ToggleMuteSounds(true);
                }
                else
                {
                    DataManager.SaveIsSoundOn(true);
                    AudioManager.Instance.ToggleMuteSounds(false);
                }
            };
        }

        #endregion

        #region ButtonSprite Overrides

        protected override void OnManagedUpdate(GameTime gameTime)
        {
            // Reading the flag every frame lets the texture follow the setting without the release
            // handler ever setting Texture.
            if (DataManager.LoadIsSoundOn())
            {
                Texture = ResourceManager.Instance.OptionsSoundOnButton;
            }
            else
            {
                Texture = ResourceManager.Instance.OptionsSoundOffButton;   
            }

            base.OnManagedUpdate(gameTime);
        }

        #endregion
    }
}
