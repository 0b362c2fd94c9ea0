/*
 * A button that plays the button sound when released, then either goes from the shop back to the
 * menu or detaches its parent entity.
 */
using System;
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
	public class CloseButton : ButtonSprite
	{
		public CloseButton (Texture2D texture, Vector2 position, int rowCount, int columnCount)
			: base (texture, position, rowCount, columnCount)
		{
			Released += (object sender, EventArgs e) => {
				AudioManager.Instance.SoundButton.Play ();
				// The flag is read on each release, so it can be changed after construction.
				if (IsBackToMenu) {
					NavigationManager.ShopToMenu ();
				} else {
					Parent.DetachSelf ();
				}
			};
		}

		public bool IsBackToMenu { get; set; }
	}
}
