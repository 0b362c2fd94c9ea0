/*
 * Holds the container grey, plus a copy of it at alpha 204, 0.8 of 255.
 */
using Microsoft.Xna.Framework;

namespace Shared
{
	public static class CellContainerColor
	{
		public static Color Default {
			get { return new Color (55, 55, 55); }
		}

		public static Color Transparent {
			get { return new Color (Default, 204); }
		}
	}
}
