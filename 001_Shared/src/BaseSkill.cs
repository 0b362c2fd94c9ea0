/*
 * A skill button that flips IsToggled on each release and carries two overlay sprites as children,
 * a glow and a disabled look. Its cell point cost grows by a fixed step for each use.
 */
using System;
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
	public class BaseSkill : ButtonSprite
	{
		protected int baseCellPointRequirement;
		protected int cellPointIncreaseValue;

		public BaseSkill (Texture2D texture, Vector2 position, int rowCount, int columnCount,
		                  Sprite disabledSkill, Sprite glowSkill)
			: base (texture, position, rowCount, columnCount)
		{
			DisabledSkill = disabledSkill;
			GlowSkill = glowSkill;

			// Drawn over the skill
			AttachChild (GlowSkill);
			AttachChild (DisabledSkill);

			Released += (object sender, EventArgs e) => {
				IsToggled = !IsToggled;
			};
		}

		public Sprite DisabledSkill { get; private set; }

		public Sprite GlowSkill { get; private set; }

		public int UseCount { get; set; }

		public int CellPointRequirement {
			// Base plus step times uses: with a base of 8 and a step of 3, uses 0, 1 and 2 cost 8,
			// 11 and 14.
			get { return baseCellPointRequirement + cellPointIncreaseValue * UseCount; }
		}
	}
}
