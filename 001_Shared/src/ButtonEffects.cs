/*
 * Holds one shared float constant, ReleaseDelay, set to 0.2.
 */
namespace Shared
{
	public static class ButtonEffects
	{
		public const float ReleaseDelay = 0.2f;
	}
}
