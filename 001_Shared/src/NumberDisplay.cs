/*
 * Wraps a NumberSprite built from the shared numbers texture. Callers can set its value and scale,
 * move it, attach it to an entity, and show or hide it.
 */
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;

namespace Shared
{
	public class NumberDisplay
	{
		#region VARIABLES

		private NumberSprite numberSprite;

		#endregion

		#region PROPERTIES

		public int Value {
			get { return numberSprite.Number; }
			set { numberSprite.Number = value; }
		}

		public float Width {
			get { return numberSprite.OverallWidth; }
		}

		public float Height {
			get { return numberSprite.OverallHeight; }
		}

		public float Scale {
			get { return numberSprite.Scale; }
			set { numberSprite.Scale = value; }
		}

		#endregion

		#region INITIALIZATION

		public NumberDisplay ()
		{
			// Placed at the origin until Update gives it a position.
			numberSprite = new NumberSprite (ResourceManager.Instance.NumbersText, Vector2.Zero, 0, -2);
		}

		#endregion

		#region UPDATE METHODS

		/// <summary>
		/// Writes Number back with its current value, then moves the sprite's initial position to
		/// the given point.
		/// </summary>
		public void Update (float positionX, float positionY)
		{
			numberSprite.Number = Value;
			numberSprite.InitialPositionX = positionX;
			numberSprite.InitialPositionY = positionY;
		}

		#endregion

		#region ATTACH METHODS

		/// <summary>
		/// The sprite only appears once it has been attached to a parent entity here.
		/// </summary>
		public void Attach (IEntity entity)
		{
			entity.AttachChild (numberSprite);
		}

		#endregion

		#region HELPER METHODS

		public void ShowValue ()
		{
			ShowSprite (numberSprite);
		}

		public void HideValue ()
		{
			HideSprite (numberSprite);
		}

		/// <summary>
		/// Visibility and activity are always switched together.
		/// </summary>
		private void ShowSprite (Sprite sprite)
		{
			sprite.IsVisible = true;
			sprite.IsActive = true;
		}

		private void HideSprite (Sprite sprite)
		{
			sprite.IsVisible = false;
			sprite.IsActive = false;
		}

		#endregion
	}
}
