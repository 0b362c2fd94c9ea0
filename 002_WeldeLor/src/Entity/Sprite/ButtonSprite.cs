/*
 * Turns touches on the sprite's area into button states and events, and shows each state by
 * selecting the tile whose index equals the state's numeric value. A touch-down or drag moves the
 * button to Pressed, and a release only counts after Pressed. A toggled flag can hold the button
 * in Toggled.
 */
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Sprite;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;

namespace WeldeLor.Entity.Sprite
{
	public class ButtonSprite : TileSprite
	{

		private ButtonState state;
		private bool isReleased;
		private bool isPressed;
		private bool isToggled;

		public ButtonSprite(Texture2D texture, float positionX, float positionY, int rowCount, int columnCount
	) : base(texture, positionX, positionY, rowCount, columnCount) { }
		public ButtonSprite(Texture2D texture, Vector2 position, int rowCount, int columnCount) : base(texture, position.X, position.Y, rowCount, columnCount) { }
		public ButtonSprite(Texture2D texture, float positionX, float positionY, float width, float height, int rowCount, int columnCount) : base(texture, positionX, positionY, width, height, rowCount, columnCount) { }
		public ButtonSprite(Texture2D texture, Vector2 position, float width, float height, int rowCount, int columnCount) : base(texture, position.X, position.Y, width, height, rowCount, columnCount) { }
		public ButtonSprite(Texture2D texture, Vector2 position, Vector2 size, int rowCount, int columnCount) : base(texture, position.X, position.Y, size.X, size.Y, rowCount, columnCount) { }
		public ButtonSprite(Texture2D texture, Rectangle rectangle, int rowCount, int columnCount) : base(texture, rectangle, rowCount, columnCount) { }

		public event EventHandler Released;
		public event EventHandler Pressed;
		public event EventHandler Toggled;

		public ButtonState State
		{
			get { return state; }
		}

		public bool IsReleased
		{
			get { return isReleased; }
			set { isReleased = value; }
		}

		public bool IsPressed
		{
			get { return isPressed; }
			set { isPressed = value; }
		}

		public bool IsToggled
		{
			get { return isToggled; }
			set 
			{ 
				isToggled = value;

				// Clearing the flag only leaves the Toggled state. Setting it switches to Toggled
				// without raising the Toggled event.
				if(!isToggled && state == ButtonState.Toggled)
				{
					ChangeState(ButtonState.Released);
				}
				else if(isToggled)
				{
					ChangeState(ButtonState.Toggled);
				}
			}
		}

		public override bool OnAreaTouch(AreaTouchEventArgs e)
		{
			// A drag also counts as a press, so ChangeState is called again for each move but
			// returns early once Pressed.
			if(e.TouchState == TouchLocationState.Pressed || e.TouchState == TouchLocationState.Moved)
			{
				ChangeState(ButtonState.Pressed);

				if(Pressed != null)
				{
					Pressed(this, new EventArgs());
					// The flag is set only after a Pressed handler has run.
					isPressed = true;
				}
			}
			else if(e.TouchState == TouchLocationState.Released && state == ButtonState.Pressed)
			{
				ChangeState(ButtonState.Released);

				if (Released != null)
				{
					Released(this, new EventArgs());
					isReleased = true;
				}
			}
			else if(isToggled == true && state != ButtonState.Toggled)
			{
				ChangeState(ButtonState.Toggled);

				if (Toggled != null)
				{
					Toggled(this, new EventArgs());
					isToggled = true;
				}
			}


			// The base class decides the return value.
			return base.OnAreaTouch(e);
		}

		public void ChangeState(ButtonState state)
		{
			// Repeated calls with the same state leave the tile untouched.
			if (this.state == state) { return; }

			this.state = state;
			// The enum value is used directly as a tile index, so the sheet's tiles must be
			// ordered to match ButtonState.
			currentTileIndex = (int) state;
		}
	}
}
