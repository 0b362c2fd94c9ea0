/*
 * Hands out Cell sprites from seven per-colour pools, each asked to populate ten cells up front.
 * Every cell is built at the screen centre from a three-row, one-column tile sheet, which matches
 * the tile indexes 0 to 2 that Cell.UpdateCell switches between for its moods. Generate maps a
 * CellType to its pool, and Randomize turns a random number into a CellType before calling
 * Generate.
 */
using System;
using Microsoft.Xna.Framework;
using WeldeLor.Utilities.Pool;
using WeldeLor.Utilities.Display;

namespace Shared
{
	public class CellGenerator
	{
		private Random random;

		private Pool<Cell> blueCellPool;
		private Pool<Cell> yellowCellPool;
		private Pool<Cell> orangeCellPool;
		private Pool<Cell> greenCellPool;
		private Pool<Cell> redCellPool;
		private Pool<Cell> pinkCellPool;
		private Pool<Cell> grayCellPool;

		public CellGenerator ()
		{
			// One Random lasts as long as the generator, so successive Randomize calls draw from
			// one sequence.
			random = new Random ();
			blueCellPool = new Pool<Cell> (() => new Cell (
				ResourceManager.Instance.BlueCell,
				position: Screen.Center,
				rowCount: 3,
				columnCount: 1,
				cellType: CellType.BlueCell));

			yellowCellPool = new Pool<Cell> (() => new Cell (
				ResourceManager.Instance.YellowCell,
				position: Screen.Center,
				rowCount: 3,
				columnCount: 1,
				cellType: CellType.YellowCell));

			orangeCellPool = new Pool<Cell> (() => new Cell (
				ResourceManager.Instance.OrangeCell,
				position: Screen.Center,
				rowCount: 3,
				columnCount: 1,
				cellType: CellType.OrangeCell));

			greenCellPool = new Pool<Cell> (() => new Cell (
				ResourceManager.Instance.GreenCell,
				position: Screen.Center,
				rowCount: 3,
				columnCount: 1,
				cellType: CellType.GreenCell));

			redCellPool = new Pool<Cell> (() => new Cell (
				ResourceManager.Instance.RedCell,
				position: Screen.Center,
				rowCount: 3,
				columnCount: 1,
				cellType: CellType.RedCell));
			
			pinkCellPool = new Pool<Cell> (() => new Cell (
				ResourceManager.Instance.PinkCell,
				position: Screen.Center,
				rowCount: 3,
				columnCount: 1,
				cellType: CellType.PinkCell));

			grayCellPool = new Pool<Cell> (() => new Cell (
				ResourceManager.Instance.GrayCell,
				position: Screen.Center,
				rowCount: 3,
				columnCount: 1,
				cellType: CellType.GrayCell));

			blueCellPool.PopulateItems (10);
			yellowCellPool.PopulateItems (10);
			orangeCellPool.PopulateItems (10);
			greenCellPool.PopulateItems (10);
			redCellPool.PopulateItems (10);
			pinkCellPool.PopulateItems (10);
			grayCellPool.PopulateItems (10);
		}

		public Pool<Cell> BlueCellPool {
			get { return blueCellPool; }
		}

		public Pool<Cell> YellowCellPool {
			get { return yellowCellPool; }
		}

		public Pool<Cell> OrangeCellPool {
			get { return orangeCellPool; }
		}

		public Pool<Cell> GreenCellPool {
			get { return greenCellPool; }
		}

		public Pool<Cell> RedCellPool {
			get { return redCellPool; }
		}

		public Pool<Cell> PinkCellPool {
			get { return pinkCellPool; }
		}

		public Pool<Cell> GrayCellPool {
			get { return grayCellPool; }
		}

		/// <summary>
		/// A value matched by no case, such as a number cast from outside the listed types, falls
		/// through to the blue pool.
		/// </summary>
		public Cell Generate (CellType cellType)
		{
			switch (cellType) {
			case CellType.BlueCell:
				return blueCellPool.GetItem ();
			case CellType.YellowCell:
				return yellowCellPool.GetItem ();
			case CellType.OrangeCell:
				return orangeCellPool.GetItem ();
			case CellType.GreenCell:
				return greenCellPool.GetItem ();
			case CellType.RedCell:
				return redCellPool.GetItem ();
			case CellType.PinkCell:
				return pinkCellPool.GetItem ();
			case CellType.GrayCell:
				return grayCellPool.GetItem ();
			}

			return blueCellPool.GetItem ();
		}

		public Cell Randomize (int colorCount)
		{
			// Random.Next(colorCount) yields 0 to colorCount − 1, and the result is cast straight
			// to CellType. So colorCount limits play to the types whose numeric values fall below
			// it; with 4, the result is one of 0 to 3. Next(0) returns 0, giving a single type,
			// and a negative count throws ArgumentOutOfRangeException.
			var cellIndex = random.Next (colorCount);
			return Generate ((CellType)cellIndex);
		}	
	}
}
