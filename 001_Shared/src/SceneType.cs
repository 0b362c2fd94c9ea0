/*
 * Five scene kinds, numbered by declaration order from Splash 0 to Shop 4.
 */
namespace Shared
{
    public enum SceneType
    {
        Splash,
        Menu,
        Loading,
        Game, 
        Shop
    }
}
