/*
 * Declares paired load and unload operations for three stages: splash, menu and game. Each stage
 * has one public content call and separate protected graphics and audio calls. The class has no
 * state and no bodies, so a derived manager must implement all eighteen members and decide how the
 * public calls use the protected ones.
 */
namespace WeldeLor.Game.Managers
{
    public abstract class BaseResourceManager
    {
        public abstract void LoadSplashContents();
        public abstract void UnloadSplashContents();

        public abstract void LoadMenuContents();
        public abstract void UnloadMenuContents();

        public abstract void LoadGameContents();
        public abstract void UnloadGameContents();

        protected abstract void LoadSplashGraphics();
        protected abstract void UnloadSplashGraphics();
        protected abstract void LoadSplashAudio();
        protected abstract void UnloadSplashAudio();

        protected abstract void LoadMenuGraphics();
        protected abstract void UnloadMenuGraphics();
        protected abstract void LoadMenuAudio();
        protected abstract void UnloadMenuAudio();

        protected abstract void LoadGameGraphics();
        protected abstract void UnloadGameGraphics();
        protected abstract void LoadGameAudio();
        protected abstract void UnloadGameAudio();
    }
}
