/*
 * Three cell moods; declaration order gives Lonely 0, Neutral 1, Ecstatic 2.
 */
namespace Shared
{
    public enum CellMood
    {
        Lonely,
        Neutral,
        Ecstatic
    }
}
