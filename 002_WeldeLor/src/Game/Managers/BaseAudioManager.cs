/*
 * Contract for playing music for each stage, stopping it, and muting music and sounds separately.
 */
namespace WeldeLor.Game.Managers
{
    public abstract class BaseAudioManager
    {
        public abstract void PlaySplashMusic();
        public abstract void PlayMenuMusic();
        public abstract void PlayGameMusic();

        public abstract void StopMusic();

        public abstract void ToggleMuteMusic(bool isMute);
        public abstract void ToggleMuteSounds(bool isMute);
    }
}
