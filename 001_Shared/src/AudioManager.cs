/*
 * Wraps XNA audio for the game. Sound properties build clips from effects loaded in
 * ResourceManager. The music overrides pass ResourceManager songs to MediaPlayer. The mute toggles
 * switch the music volume or the sound-effect master volume between 0 and 1. The shared object is
 * reached through Instance, and Ready sets songs to loop.
 */
using WeldeLor.Game.Managers;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Shared
{
    public class AudioManager : BaseAudioManager
    {
        #region Constructors

        public AudioManager()
        {
            
        }

        #endregion

        #region AudioManager Singleton

        /// <summary>
        /// Created once, when the class is first used. The public constructor still allows other
        /// instances, but every instance drives the same static MediaPlayer and SoundEffect state.
        /// </summary>
        static readonly AudioManager instance = new AudioManager();

        public static AudioManager Instance { get { return instance; } }

        #endregion

        #region Properties

        /// <summary>
        /// Each read builds a new SoundEffectInstance, so button clicks can overlap. Code that
        /// needs to stop a clip later must keep the returned object rather than read the property
        /// again.
        /// </summary>
        public SoundEffectInstance SoundButton { get { return ResourceManager.Instance.SoundButton.CreateInstance(); } }
        public SoundEffectInstance SoundNewCell { get { return ResourceManager.Instance.SoundNewCell.CreateInstance(); } }
        public SoundEffectInstance SoundError { get { return ResourceManager.Instance.SoundError.CreateInstance(); } }
        public SoundEffectInstance SoundPoint { get { return ResourceManager.Instance.SoundPoint.CreateInstance(); } }
        public SoundEffectInstance SoundWarp { get { return ResourceManager.Instance.SoundWarp.CreateInstance(); } }
        public SoundEffectInstance SoundMorph { get { return ResourceManager.Instance.SoundMorph.CreateInstance(); } }
        public SoundEffectInstance SoundBomb { get { return ResourceManager.Instance.SoundBomb.CreateInstance(); } }
        public SoundEffectInstance SoundLink { get { return ResourceManager.Instance.SoundLink.CreateInstance(); } }

        #endregion

        #region BaseAudioManager Overrides

        /// <summary>
        /// Left empty, so no music plays on the splash screen.
        /// </summary>
        public override void PlaySplashMusic() { }

        public override void PlayMenuMusic()
        {
            MediaPlayer.Play(ResourceManager.Instance.MenuMusic);
        }

        public override void PlayGameMusic()
        {
            MediaPlayer.Play(ResourceManager.Instance.GameMusic);
        }

        public override void StopMusic()
        {
            MediaPlayer.Stop();
        }

        /// <summary>
        /// Muting sets the volume to 0 instead of stopping, so the current song keeps playing
        /// silently and is heard again once the volume is back to 1.
        /// </summary>
        public override void ToggleMuteMusic(bool isMute)
        {
            if (isMute)
            {
                MediaPlayer.Volume = 0;
            }
            else
            {
                MediaPlayer.Volume = 1;
            }
        }

        public override void ToggleMuteSounds(bool isMute)
        {
            if (isMute)
            {
                SoundEffect.MasterVolume = 0;
            }
            else
            {
                SoundEffect.MasterVolume = 1;
            }
        }

        #endregion

        #region Methods

        public static void Ready()
        {
            MediaPlayer.IsRepeating = true;
        }

        #endregion
    }
}
