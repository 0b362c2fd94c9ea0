/*
 * Keeps one randomly chosen cell look in static state. Randomize draws a single index from 0 to 6
 * and feeds it to both lookups, so the asset name and the tint describe the same colour. The
 * properties hold whatever the last call stored; before the first call, the asset name is null.
 */
using System;
using Microsoft.Xna.Framework;

namespace Shared
{
	public static class CellRandomizer
	{
		private static string randomCellAsset;
		private static Color randomCellColor;

		public static string RandomCellAsset { 
			get { return randomCellAsset; } 
		}

		public static Color RandomCellColor {
			get { return randomCellColor; }
		}

		public static void Randomize ()
		{
			Random random = new Random ();
			var randomIndex = random.Next (7);

			randomCellAsset = RandomizeCellAsset (randomIndex);
			randomCellColor = RandomizeCellColor (randomIndex);
		}
	
		/// <summary>
		/// The case order here must match RandomizeCellColor case for case, or the name and tint
		/// would describe different colours.
		/// </summary>
		private static string RandomizeCellAsset (int index)
		{
			switch (index) {
			case 0:
				return "blue_cell";
			case 1:
				return "yellow_cell";
			case 2:
				return "orange_cell";
			case 3:
				return "green_cell";
			case 4:
				return "red_cell";
			case 5:
				return "pink_cell";
			case 6:
				return "gray_cell";
			default:
				return "blue_cell";
			}
		}

		private static Color RandomizeCellColor (int index)
		{
			switch (index) {
			case 0:
				return CellColor.Blue;
			case 1:
				return CellColor.Yellow;		
			case 2:
				return CellColor.Orange;
			case 3:
				return CellColor.Green;
			case 4:
				return CellColor.Red;
			case 5:
				return CellColor.Pink;
			case 6:
				return CellColor.Gray;
			default:
				return CellColor.Blue;
			}
		}
	}
}
