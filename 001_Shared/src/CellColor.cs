/*
 * Supplies the tint for each of the seven cell colours, read by Cell's constructor and by
 * CellRandomizer. Each getter builds a new Color on every read, and all of them use alpha 204,
 * about 80% opacity (204 / 255 = 0.8).
 */
namespace Shared
{
	public static class CellColor
	{
		public static Microsoft.Xna.Framework.Color Blue {
			get { return new Microsoft.Xna.Framework.Color (81, 245, 239, 204); }
		}

		public static Microsoft.Xna.Framework.Color Yellow {
			get { return new Microsoft.Xna.Framework.Color (225, 245, 80, 204); }
		}

		public static Microsoft.Xna.Framework.Color Orange {
			get { return new Microsoft.Xna.Framework.Color (255, 152, 74, 204); }
		}

		public static Microsoft.Xna.Framework.Color Green {
			get { return new Microsoft.Xna.Framework.Color (153, 255, 93, 204); }
		}

		public static Microsoft.Xna.Framework.Color Red {
			get { return new Microsoft.Xna.Framework.Color (252, 44, 87, 204); }
		}

		public static Microsoft.Xna.Framework.Color Pink {
			get { return new Microsoft.Xna.Framework.Color (252, 214, 247, 204); }
		}

		public static Microsoft.Xna.Framework.Color Gray {
			get { return new Microsoft.Xna.Framework.Color (215, 215, 215, 204); }
		}
	}
}
