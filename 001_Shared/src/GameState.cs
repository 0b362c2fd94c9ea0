/*
 * Holds the state of a game as plain properties: cell types, next cells, container positions,
 * counters, score and cell points.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Shared
{
	public class GameState
	{
		public GameState()
		{
		}

		public List<CellType> AllCellsList { get; set; }

		public List<CellType> NextCellsList { get; set; }

		public List<Vector2> CellContainersList { get; set; }

		public int NextCellsCount { get; set; }

		public int NextColorsCount { get; set; }

		public int MatchesCount { get; set; }

		public int TurnsCount { get; set; }

		public int Score { get; set; }

		public float CellPoints { get; set; }

		/// <summary>
		/// The lists print as their type name, not as their items, because List&lt;T&gt; keeps the
		/// default ToString.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[AllCellsList={0}, NextCellsList={1}, CellContainersList={2}, NextCellsCount={3}, NextColorsCount={4}, MatchesCount={5}, TurnsCount={6}, Score={7}, CellPoints={8}]", AllCellsList, NextCellsList, CellContainersList, NextCellsCount, NextColorsCount, MatchesCount, TurnsCount, Score, CellPoints);
		}
	}
}
