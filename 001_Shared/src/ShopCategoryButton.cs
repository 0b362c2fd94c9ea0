/*
 * A button with no behaviour of its own; it passes its texture, position and frame grid to
 * ButtonSprite.
 */
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
	public class ShopCategoryButton : ButtonSprite
	{
		public ShopCategoryButton (Texture2D texture, Vector2 position, int rowCount, int columnCount)
			: base (texture, position, rowCount, columnCount)
		{
		}
	}
}
