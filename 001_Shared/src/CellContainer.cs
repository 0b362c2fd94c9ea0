using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WeldeLor.Utilities.Pool;
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Sprite;
using WeldeLor.Entity.Modifier;

namespace Shared
{
	[Serializable]
	public class CellContainer : Sprite
	{
		private int cellContainerId;
		private List<CellContainer> neighbors;
		private Cell cell;
		private int rowIndex;
		private int columnIndex;
		private Boolean isSelected;

		public CellContainer ()
		{
		}

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="position">Position.</param>
		/// <param name="rowIndex">Row index.</param>
		/// <param name="columnIndex">Column index.</param>
		public CellContainer (Texture2D texture, Vector2 position, int rowIndex, int columnIndex) : base (texture, position)
		{
			this.rowIndex = rowIndex;
			this.columnIndex = columnIndex;
			neighbors = new List<CellContainer> ();
			cell = null;
			isSelected = false;
		}

		/// <summary>
		/// Gets or sets the cell container identifier.
		/// </summary>
		/// <value>The cell container identifier.</value>
		public int CellContainerId {
			get { return cellContainerId; }
			set { cellContainerId = value; }
		}

		/// <summary>
		/// Gets or sets the neighbors.
		/// </summary>
		/// <value>The neighbors.</value>
		public List<CellContainer> Neighbors {
			get { return neighbors; }
			set { neighbors = value; }
		}

		/// <summary>
		/// Gets or sets the cell.
		/// </summary>
		/// <value>The cell.</value>
		public Cell Cell {
			get { return cell; }
			set { cell = value; }
		}

		/// <summary>
		/// Gets the index of the row.
		/// </summary>
		/// <value>The index of the row.</value>
		public int RowIndex {
			get { return rowIndex; }
		}

		/// <summary>
		/// Gets the index of the column.
		/// </summary>
		/// <value>The index of the column.</value>
		public int ColumnIndex {
			get { return columnIndex; }
		}		

		/// <summary>
		/// Gets or sets a value indicating whether this instance is selected.
		/// </summary>
		/// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
		public Boolean IsSelected {
			get { return isSelected; }
			set { isSelected = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is occupied by a cell.
		/// </summary>
		/// <value><c>true</c> if is occupied; otherwise, <c>false</c>.</value>
		public Boolean IsOccupied {
			get { return cell != null; }
		}

		/// <summary>
		/// Ons the area touch event for the cell container.
		/// </summary>
		/// <param name="e">E.</param>
		public override bool OnAreaTouch(AreaTouchEventArgs e)
		{					
			if (e.TouchState == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Moved) {
				return false;
			}

			if (e.TouchState == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Released &&
				!IsOccupied && ((GameScene)Root).HasSelectedCell) {
				isSelected = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks whether the given cell container is a neighbor of this one.
		/// </summary>
		/// <returns><c>true</c>, if the given cell container is a neighbor, <c>false</c> otherwise.</returns>
		/// <param name="cellContainer">Cell container.</param>
		public Boolean NeighborsWith(CellContainer cellContainer)
		{
			if(neighbors.Contains(cellContainer)) {
				return true;
			}
			return false;
		}		
	}
}
