using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WeldeLor.Entity;
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Sprite;
using WeldeLor.Entity.Modifier;
using WeldeLor.Utilities.Display;
using WeldeLor.Utilities.Pool;

namespace Shared
{
	/// <summary>
	/// Cell.
	/// </summary>
	[Serializable]
	public class Cell : TileSprite
	{
		public const float DefaultScale = 0.42f;

		/// <summary>
		/// The cell identifier field
		/// </summary>
		private int cellId;

		private CellContainer cellContainer;

		/// <summary>
		/// The type of the cell.
		/// </summary>
		private CellType cellType;

		/// <summary>
		/// The cell mood.
		/// </summary>
		private CellMood cellMood;

		/// <summary>
		/// The cell tint.
		/// </summary>
		private Color cellTint;

		private List<Cell> connectedCells;

		private Boolean isSelected;
		private Boolean isDestroyed;
		private Boolean willBeDestroyed;

		public Cell ()
		{
		}

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="position">Position.</param>
		/// <param name="rowCount">Row count.</param>
		/// <param name="columnCount">Column count.</param>
		/// <param name="cellType">Cell type.</param>
		public Cell(Texture2D texture, Vector2 position, int rowCount, int columnCount, CellType cellType) : base(texture, position, rowCount, columnCount)
		{
			this.cellType = cellType;
			cellContainer = null;
			cellMood = CellMood.Lonely;

			switch (cellType) {
			case Shared.CellType.BlueCell:
				cellTint = CellColor.Blue;
				break;
			case Shared.CellType.YellowCell:
				cellTint = CellColor.Yellow;
				break;
			case Shared.CellType.OrangeCell:
				cellTint = CellColor.Orange;
				break;	
			case Shared.CellType.GreenCell:
				cellTint = CellColor.Green;
				break;	
			case Shared.CellType.RedCell:
				cellTint = CellColor.Red;
				break;	
			case Shared.CellType.PinkCell:
				cellTint = CellColor.Pink;
				break;	
			case Shared.CellType.GrayCell:
				cellTint = CellColor.Gray;
				break;	
			}
		
			connectedCells = new List<Cell>();

			isSelected = false;
			isDestroyed = false;
			willBeDestroyed = false;
		}
		/// <summary>
		/// Gets or sets the cell identifier.
		/// </summary>
		/// <value>The cell identifier.</value>
		public int CellId {
			get { return cellId; }
			set { cellId = value; }
		}

		/// <summary>
		/// Gets or sets the cell container.
		/// </summary>
		/// <value>The cell container.</value>
		public CellContainer CellContainer {
			get { return cellContainer; }
			set { cellContainer = value; }
		}

		/// <summary>
		/// Gets or sets the type of the cell.
		/// </summary>
		/// <value>The type of the cell.</value>
		public CellType CellType {
			get { return cellType; }
			set { cellType = value; }
		}

		/// <summary>
		/// Gets or sets the cell mood.
		/// </summary>
		/// <value>The cell mood.</value>
		public CellMood CellMood {
			get { return cellMood; }
			set { cellMood = value; }
		}		

		/// <summary>
		/// Gets or sets the cell tint.
		/// </summary>
		/// <value>The cell tint.</value>
		public Color CellTint {
			get { return cellTint; }
			set { cellTint = value; }
		}

		public List<Cell> ConnectedCells {
			get { return connectedCells; }
			set { connectedCells = value; }
		}

		public Boolean IsSelected {
			get { return isSelected; }
			set { isSelected = value; }
		}

		public Boolean IsDestroyed {
			get { return isDestroyed; }
			set { isDestroyed = value; }
		}

		public Boolean WillBeDestroyed {
			get { return willBeDestroyed; }
			set { willBeDestroyed = value; }
		}

		/// <summary>
		/// Ons the area touch event for the cell.
		/// </summary>
		/// <param name="e">E.</param>
		public override bool OnAreaTouch (AreaTouchEventArgs e)
		{      
			if (e.TouchState == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Moved) {
				return false;
			}

			if (e.TouchState == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Released) {
				IsSelected = true;
				return true;
			}	
			return false;
		}

		public Cell CreateCopy()
		{
			return new Cell (Texture, Position, rowCount, columnCount, CellType);
		}

		public void UpdateCell()
		{
			if (willBeDestroyed || cellContainer == null) {
				return;
			}

			if (connectedCells.Count >= 4) {
				cellMood = CellMood.Ecstatic;
				currentTileIndex = 2;
			}

			if (connectedCells.Count > 0 && connectedCells.Count < 4) {
				cellMood = CellMood.Neutral;
				currentTileIndex = 1;
			}

			if (connectedCells.Count <= 0) {
				cellMood = CellMood.Lonely;
				currentTileIndex = 0;
			}
		}

		public void DestroyCell()
		{
			isDestroyed = true;

			if (cellContainer != null) {
				cellContainer.Cell = null;
			}

			cellContainer = null;

			ClearUpdateHandlers();
			ClearDrawHandlers();
			ClearEntityModifiers();
			DetachSelf();
			Dispose();
		}
	}
}
