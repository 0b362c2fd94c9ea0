/*
 * Seven coloured cell kinds, then None, which takes the value 7.
 */
namespace Shared
{
    public enum CellType
    {
        BlueCell,
        YellowCell,
        OrangeCell,
        GreenCell,
        RedCell,
        PinkCell,
        GrayCell,
        None
    }
}
