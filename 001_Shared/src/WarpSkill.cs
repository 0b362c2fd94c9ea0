/*
 * Sets the two cost fields inherited from BaseSkill, baseCellPointRequirement to 5 and
 * cellPointIncreaseValue to 2; everything else comes from the base constructor.
 */
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
	public class WarpSkill : BaseSkill
	{
		public WarpSkill (Texture2D texture, Vector2 position, int rowCount, int columnCount,
		                 Sprite disabledSkill, Sprite glowSkill)
			: base (texture, position, rowCount, columnCount, disabledSkill, glowSkill)
		{
			baseCellPointRequirement = 5;
			cellPointIncreaseValue = 2;
		}
	}
}
