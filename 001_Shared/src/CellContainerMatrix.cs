/*
 * Builds a staggered grid of CellContainer cells and serves it both as drawable, touchable
 * entities and as a graph for AStarNode path searches. The constructor places each cell on screen,
 * offsetting every odd first index by half a vertical step, and then links each cell to up to six
 * neighbours that match that offset. GetNeighbors and GetMovementCost read those links and the
 * cells' ColumnIndex to give a search its open moves and their costs. SetPosition repeats the
 * layout for a new origin. RegisterTouch and UnregisterTouch need AttachTo to have been called
 * first.
 */
using System;
using WeldeLor.Entity;
using WeldeLor.Entity.Scene;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using WeldeLor.Utilities.Display;

namespace Shared
{
	[Serializable]
	public class CellContainerMatrix : Graph<AStarNode>
	{
		/// <summary>
		/// Indexed [i, j]: the first index moves a cell right by one width step and the second
		/// moves it down by one height step.
		/// </summary>
		private CellContainer[,] cellContainers;
		private Vector2 position;
		private int rowCount;
		private int columnCount;
		private float spacingX;
		private float spacingY;
		/// <summary>
		/// Set only by the constructor; SetPosition moves cells but leaves these sizes unchanged.
		/// </summary>
		private float matrixWidth;
		private float matrixHeight;
		private bool isTouchRegistered;

		private readonly int VerticalMovementCost = 10;
		private readonly int DiagonalMovementCost = 8;

		/// <summary>
		/// Leaves the grid null and every count zero, so only the parameterised constructor yields
		/// a usable matrix.
		/// </summary>
		public CellContainerMatrix()
		{
		}

		public CellContainerMatrix(Texture2D texture, Vector2 position, int rowCount, int columnCount, float spacingX,
			                          float spacingY)
		{
			this.position = position;
			this.rowCount = rowCount;
			this.columnCount = columnCount;
			this.spacingX = spacingX;
			this.spacingY = spacingY;
			matrixWidth = 0F;
			matrixHeight = 0F;
			isTouchRegistered = false;

			cellContainers = new CellContainer[this.rowCount, this.columnCount];

			int i;
			int j;
			int count = 0;
			// startYEven holds the Y of the current pass, and startYOdd the Y of the cell being
			// placed.
			float startX = position.X;
			float startYOdd = position.Y;
			float startYEven = startYOdd;

			float cellWidth = Resolution.ScaledWidth(texture.Width);
			float cellHeight = Resolution.ScaledHeight(texture.Height);

			for (j = 0; j < this.columnCount; j++)
			{
				for (i = 0; i < this.rowCount; i++)
				{
					// Screen.Center is only a first position; PositionX and PositionY below
					// replace it.
					cellContainers[i, j] = new CellContainer(texture, Screen.Center, i, j);
					// Ids run column by column as j * rowCount + i; with rowCount 5, cell [2, 3]
					// gets 17.
					cellContainers[i, j].CellContainerId = count;

					// Odd i sits half a step lower: with cellHeight 40, spacingY 2 and origin Y
					// 20, i = 1 lands at Y 41 and i = 2 returns to 20.
					if ((i + 1) % 2 == 0)
					{
						startYOdd += (cellHeight + this.spacingY) / 2F;
					}
					else
					{
						startYOdd = startYEven;
					}
						
					cellContainers[i, j].Scale = 1.1F;
					cellContainers[i, j].PositionX = startX;
					cellContainers[i, j].PositionY = startYOdd;
					cellContainers[i, j].Color = CellContainerColor.Transparent;

					// count is below rowCount only during the first pass (j = 0), so the width
					// becomes rowCount * (cellWidth + spacingX).
					if (count < rowCount)
					{
						matrixWidth += (cellWidth + this.spacingX);
					}

					startX += (cellWidth + this.spacingX);
					count++;
				}

				startX = position.X;
				// Each next pass starts one full step lower, e.g. 20 + 42 = 62 for j = 1.
				startYOdd = startYEven + cellHeight + this.spacingY;
				matrixHeight += cellHeight + this.spacingY;
				startYEven = startYOdd;
			}

			// Linking runs as a second pass because it reads cells at j + 1, which the first loop
			// has not built yet.
			for (j = 0; j < this.columnCount; j++)
			{
				for (i = 0; i < this.rowCount; i++)
				{
					// Four straight links: j - 1, i + 1, j + 1, i - 1, each skipped at the grid's
					// edge.
					if (j > 0)
					{
						cellContainers[i, j].Neighbors.Add(cellContainers[i, j - 1]);
					}

					if (i < rowCount - 1)
					{
						cellContainers[i, j].Neighbors.Add(cellContainers[i + 1, j]);
					}

					if (j < columnCount - 1)
					{
						cellContainers[i, j].Neighbors.Add(cellContainers[i, j + 1]);
					}

					if (i > 0)
					{
						cellContainers[i, j].Neighbors.Add(cellContainers[i - 1, j]);
					}

					// Diagonals follow the stagger: an odd (lowered) i links to i ± 1 at j + 1, an
					// even i to i ± 1 at j - 1, giving an inner cell six neighbours.
					if ((i + 1) % 2 == 0)
					{
						if (i < rowCount - 1 && j < columnCount - 1)
						{
							cellContainers[i, j].Neighbors.Add(cellContainers[i + 1, j + 1]);
						}

						if (i > 0 && j < columnCount - 1)
						{
							cellContainers[i, j].Neighbors.Add(cellContainers[i - 1, j + 1]);
						}
					}
					else
					{
						if (i < rowCount - 1 && j > 0)
						{
							cellContainers[i, j].Neighbors.Add(cellContainers[i + 1, j - 1]);
						}

						if (i > 0 && j > 0)
						{
							cellContainers[i, j].Neighbors.Add(cellContainers[i - 1, j - 1]);
						}
					}
				}
			}
		}

		public CellContainer[,] CellContainers
		{ 
			get { return cellContainers; }
		}

		public Vector2 Position
		{ 
			get { return position; }
		}

		public int RowCount
		{ 
			get { return rowCount; }
		}

		public int ColumnCount
		{ 
			get { return columnCount; }
		}

		public float SpacingX
		{ 
			get { return spacingX; }
		}

		public float SpacingY
		{ 
			get { return spacingY; }
		}

		public float MatrixWidth
		{ 
			get { return matrixWidth; }
		}

		public float MatrixHeight
		{ 
			get { return matrixHeight; }
		}

		public bool IsTouchRegistered
		{ 
			get { return isTouchRegistered; }
		}

		/// <summary>
		/// Returns 8 when the two cells' ColumnIndex differs and 10 otherwise, whatever their
		/// distance.
		/// </summary>
		public int GetMovementCost(AStarNode currentNode, AStarNode tentativeNode)
		{
			if (currentNode.CellContainer.ColumnIndex != tentativeNode.CellContainer.ColumnIndex)
			{
				return DiagonalMovementCost;
			}

			return VerticalMovementCost;
		}

		/// <summary>
		/// Builds a new list on each call from the cell's links, keeping their order and dropping
		/// occupied cells; it is empty when every neighbour is occupied.
		/// </summary>
		public List<CellContainer> GetNeighbors(AStarNode node)
		{
			List<CellContainer> neighbors = new List<CellContainer>();

			for (int i = 0; i < node.CellContainer.Neighbors.Count; i++)
			{
				if (!node.CellContainer.Neighbors[i].IsOccupied)
				{
					neighbors.Add(node.CellContainer.Neighbors[i]);
				}
			}

			return neighbors;
		}

		/// <summary>
		/// Repeats the constructor's staggered layout from a new origin, changing only positions.
		/// </summary>
		public void SetPosition(Vector2 position)
		{
			this.position = position;

			int i;
			int j;
			int count = 0;
			float startX = position.X;
			float startYOdd = position.Y;
			float startYEven = startYOdd;

			// Takes the cell size from cell [0, 0]'s texture, so it relies on every cell sharing
			// that size.
			float cellWidth = Resolution.ScaledWidth(cellContainers[0, 0].Texture.Width);
			float cellHeight = Resolution.ScaledHeight(cellContainers[0, 0].Texture.Height);

			for (j = 0; j < columnCount; j++)
			{
				for (i = 0; i < rowCount; i++)
				{
					if ((i + 1) % 2 == 0)
					{
						startYOdd += (cellHeight + spacingY) / 2F;
					}
					else
					{
						startYOdd = startYEven;
					}

					cellContainers[i, j].PositionX = startX;
					cellContainers[i, j].PositionY = startYOdd;

					startX += (cellWidth + spacingX);
					count++;
				}

				startX = position.X;
				startYOdd = startYEven + cellHeight + spacingY;
				startYEven = startYOdd;
			}
		}

		/// <summary>
		/// Adds each cell as a child of the given entity, column by column.
		/// </summary>
		public void AttachTo(IEntity entity)
		{
			for (int i = 0; i < columnCount; i++)
			{
				for (int j = 0; j < rowCount; j++)
				{
					entity.AttachChild(cellContainers[j, i]);
				}
			}
		}

		/// <summary>
		/// Finds the scene through cell [0, 0]'s parent's parent, so AttachTo must have run on an
		/// entity whose parent is a Scene, or the cast fails.
		/// </summary>
		public void RegisterTouch()
		{
			IEntity entity = cellContainers[0, 0].Parent;

			for (int i = 0; i < columnCount; i++)
			{
				for (int j = 0; j < rowCount; j++)
				{
					((Scene)entity.Parent).RegisterTouchArea(cellContainers[j, i]);
				}
			}

			isTouchRegistered = true;
		}

		/// <summary>
		/// Looks up the scene the same way as RegisterTouch and clears the flag after removing
		/// every cell.
		/// </summary>
		public void UnregisterTouch()
		{
			IEntity entity = cellContainers[0, 0].Parent;

			for (int i = 0; i < columnCount; i++)
			{
				for (int j = 0; j < rowCount; j++)
				{
					((Scene)entity.Parent).UnregisterTouchArea(cellContainers[j, i]);
				}
			}

			isTouchRegistered = false;
		}
	}
}
