/*
 * xUnit tests of the board rules. All but the save test run inside a GameHost: A* paths over the 9
 * x 9 staggered container grid, the six-neighbour layout, the crushing of connected groups of one
 * colour, cell points and score after a skill, skill costs, and a game-state save round trip.
 * Boards are built with Board.State and Board.Resume and played through taps and time steps on the
 * host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using WeldeLor.Entity.Sprite;
using Xunit;

namespace CellCrush.Tests
{
	public class PathAndNeighbourTests
	{
		// The board's 9 x 9 containers laid out as GameScene lays them out, with a texture of the running game.
		static CellContainerMatrix NewMatrix()
		{
			return new CellContainerMatrix(ResourceManager.Instance.SplashCellContainer, Vector2.Zero, 9, 9, -9f, 9f);
		}

		static string Name(CellContainer c)
		{
			// Names a container as "row,column", the form the expected neighbour lists use and the
			// assertion messages print.
			return c.RowIndex + "," + c.ColumnIndex;
		}

		[Fact]
		public void AStarSearchTakesAShortestPathOfNeighboursOnAnEmptyBoard()
		{
			using (var host = new GameHost())
			{
				var matrix = NewMatrix();
				var m = matrix.CellContainers;
				// Corner to opposite corner takes 12 steps, fewer than the 16 of a grid with four
				// neighbours, because some moves change both indices; a straight run takes 8. The
				// path holds both ends, so it has steps + 1 containers.
				foreach (var (from, to, steps) in new[] { (m[0, 0], m[8, 8], 12), (m[0, 0], m[8, 0], 8), (m[4, 0], m[4, 8], 8) })
				{
					var path = new AStarSearch(matrix, from, to).PathTaken;
					Assert.Equal(steps + 1, path.Count);
					Assert.Same(from, path.First());
					Assert.Same(to, path.Last());
					for (int i = 1; i < path.Count; i++)
						Assert.True(path[i - 1].NeighborsWith(path[i]), Name(path[i - 1]) + " to " + Name(path[i]));
				}
			}
		}

		[Fact]
		public void AStarSearchIsBlockedByOccupiedContainersAndGoesThroughAGap()
		{
			using (var host = new GameHost())
			{
				var matrix = NewMatrix();
				var m = matrix.CellContainers;
				// Occupying all six neighbours of 4,4 walls it in, so the search must report the
				// path blocked.
				foreach (var wall in m[4, 4].Neighbors)
					wall.Cell = new Cell();
				Assert.True(new AStarSearch(matrix, m[0, 0], m[4, 4]).IsPathBlocked);

				// Freeing 4,5 opens the only gap, so the step just before the goal must come
				// through it.
				m[4, 5].Cell = null;
				var path = new AStarSearch(matrix, m[0, 0], m[4, 4]).PathTaken;
				Assert.NotEmpty(path);
				Assert.Same(m[4, 5], path[path.Count - 2]);
				Assert.DoesNotContain(path, c => c.IsOccupied);

				// a way round scattered cells, where containers already waiting in the search are reached again more cheaply
				foreach (var c in m)
					c.Cell = null;
				foreach (var (i, j) in new[] { (0, 4), (0, 5), (0, 6), (0, 7), (1, 2), (1, 6), (2, 1), (2, 4), (2, 7), (3, 7), (4, 1), (5, 4), (5, 7), (5, 8), (6, 0), (7, 0), (7, 2), (7, 3), (8, 0), (8, 2) })
					m[i, j].Cell = new Cell();
				path = new AStarSearch(matrix, m[5, 0], m[0, 1]).PathTaken;
				Assert.Same(m[0, 1], path.Last());
				Assert.DoesNotContain(path, c => c.IsOccupied);
			}
		}

		[Fact]
		public void ContainersNeighbourTheSixAroundThemOnStaggeredColumns()
		{
			using (var host = new GameHost())
			{
				var matrix = NewMatrix();
				var m = matrix.CellContainers;
				// Each list is written in string order, because the assertion sorts the names
				// before joining them.
				var expected = new Dictionary<string, string>
				{
					{ "4,4", "3,3 3,4 4,3 4,5 5,3 5,4" },	// even column: the diagonal neighbours are a row up
					{ "3,4", "2,4 2,5 3,3 3,5 4,4 4,5" },	// odd column, shifted half a container down: a row down
					{ "0,0", "0,1 1,0" },
					{ "8,0", "7,0 8,1" },
					{ "0,8", "0,7 1,7 1,8" },
					{ "8,8", "7,7 7,8 8,7" },
					{ "1,0", "0,0 0,1 1,1 2,0 2,1" },
					{ "1,8", "0,8 1,7 2,8" }
				};
				foreach (var pair in expected)
				{
					var at = pair.Key.Split(',').Select(int.Parse).ToArray();
					Assert.Equal(pair.Value, string.Join(" ", m[at[0], at[1]].Neighbors.Select(Name).OrderBy(s => s)));
				}

				// and on screen the neighbours are exactly the containers that touch: centres closer than 1.5 widths
				float width = m[0, 0].Texture.Width;
				// Checks every ordered pair of the 81 containers, 6480 comparisons, against the
				// distance rule.
				foreach (var a in m)
					foreach (var b in m)
						if (a != b)
							Assert.True(a.NeighborsWith(b) == (Vector2.Distance(a.Position, b.Position) < 1.5f * width), Name(a) + " and " + Name(b));

				// with an even count of staggered columns too, each row of containers lies the same step below the one before
				float step = m[0, 1].PositionY - m[0, 0].PositionY;
				var even = new CellContainerMatrix(ResourceManager.Instance.SplashCellContainer, Vector2.Zero, 4, 3, -9f, 9f);
				// Runs twice, before and after SetPosition moves the matrix, so a move must keep
				// the vertical step; the 3 is xUnit's precision in decimal places.
				for (int k = 0; k < 2; k++)
				{
					var e = even.CellContainers;
					for (int i = 0; i < 4; i++)
						for (int j = 1; j < 3; j++)
							Assert.Equal(step, e[i, j].PositionY - e[i, j - 1].PositionY, 3);
					even.SetPosition(new Vector2(10f, 20f));
				}
			}
		}
	}

	public class GroupTests
	{
		[Fact]
		public void SixConnectedCellsOfOneColourAreMarkedForCrushingAndFiveAreNot()
		{
			using (var host = new GameHost())
			{
				var cells = new List<(int, int, CellType)>();
				for (int x = 0; x < 5; x++)
					cells.Add((x, 0, CellType.BlueCell));
				// Blue has five in a line and red six, so only red reaches six.
				for (int x = 0; x < 6; x++)
					cells.Add((x, 2, CellType.RedCell));
				// yellow joined only through the diagonal neighbours (odd column: a row down; even: a row up)
				cells.AddRange(new[] { (1, 5, CellType.YellowCell), (2, 6, CellType.YellowCell), (3, 5, CellType.YellowCell),
					(4, 6, CellType.YellowCell), (5, 5, CellType.YellowCell), (6, 6, CellType.YellowCell) });
				// The first argument is the starting cell points, zero here.
				var scene = Board.Resume(host, Board.State(0f, cells.ToArray()));

				Assert.All(scene.AllCells.Where(c => c.CellType == CellType.BlueCell), c => Assert.False(c.WillBeDestroyed));
				// Every non-blue cell is one of six red or six yellow, and both groups must be
				// marked.
				Assert.All(scene.AllCells.Where(c => c.CellType != CellType.BlueCell), c => Assert.True(c.WillBeDestroyed));
			}
		}
	}

	public class ScoreRuleTests
	{
		[Fact]
		public void APlainMoveCrushAfterASkillThatCrushedNothingEarnsCellPoints()
		{
			using (var host = new GameHost())
			{
				// blue rows 0 and 2 join through any container of row 1 between them: 3 + 4 + 1 = 8 cells
				var scene = Board.Resume(host, Board.State(8f, (2, 0, CellType.BlueCell), (3, 0, CellType.BlueCell), (4, 0, CellType.BlueCell),
					(2, 2, CellType.BlueCell), (3, 2, CellType.BlueCell), (4, 2, CellType.BlueCell), (5, 2, CellType.BlueCell),
					(6, 6, CellType.YellowCell), (7, 6, CellType.RedCell), (1, 6, CellType.BlueCell)));
				// Eight starting points pay for a morph at no uses, whose cost the cost test puts
				// at 8, so the points drop to 0.
				host.Tap(scene.MorphSkill);
				host.Tap(Board.At(scene, 6, 6).Cell);
				host.StepSeconds(3);
				// The yellow cell turned red next to the red at 7,6; two cells are too few to
				// crush.
				Assert.Equal(CellType.RedCell, Board.At(scene, 6, 6).Cell.CellType);
				Assert.Equal(0f, scene.CellPoints);

				// new cells came at random; one of the three joining containers is still free
				var join = new[] { 2, 3, 4 }.First(x => !Board.At(scene, x, 1).IsOccupied);
				// Moving the blue cell into the free joining container completes the 8-cell group;
				// that crush must earn 196 points and 2 cell points even though the skill before
				// it crushed nothing.
				Board.Move(host, scene, 1, 6, join, 1);
				Assert.Equal(100 + 96, Board.Score(scene));
				Assert.Equal(2f, scene.CellPoints);
			}
		}

		[Fact]
		public void EachUseOfASkillRaisesItsCostByItsStep()
		{
			using (var host = new GameHost())
			{
				var texture = ResourceManager.Instance.SplashCellContainer;
				// Cost is base plus uses times step: BombSkill costs 12, 17 and 22 at 0, 1 and 2
				// uses.
				foreach (var (type, cost, step) in new[] { (typeof(WarpSkill), 5, 2), (typeof(MorphSkill), 8, 3), (typeof(BombSkill), 12, 5), (typeof(LinkSkill), 15, 8) })
				{
					// Each skill is built by reflection with BaseSkill's constructor arguments, so
					// every subclass must take that same signature.
					var skill = (BaseSkill)Activator.CreateInstance(type, texture, Vector2.Zero, 1, 2, new Sprite(texture, Vector2.Zero), new Sprite(texture, Vector2.Zero));
					for (int uses = 0; uses < 3; uses++)
					{
						skill.UseCount = uses;
						Assert.Equal(cost + uses * step, skill.CellPointRequirement);
					}
				}
			}
		}
	}

	public class GameStateTests
	{
		[Fact]
		public void ASavedGameStateLoadsBackUnchanged()
		{
			var state = Board.State(7.75f, (0, 0, CellType.BlueCell), (8, 3, CellType.GrayCell), (4, 8, CellType.PinkCell));
			state.NextCellsList = new List<CellType> { CellType.RedCell, CellType.OrangeCell, CellType.GreenCell, CellType.YellowCell };
			state.NextCellsCount = 4;
			state.NextColorsCount = 6;
			state.MatchesCount = 9;
			state.TurnsCount = 17;
			state.Score = 4321;
			DataManager.SaveGameState(state);

			// The lists compare element by element, and the counters, score and cell points
			// compare as one tuple, so any field that is not written or read back fails.
			var loaded = DataManager.LoadGameState();
			Assert.Equal(state.AllCellsList, loaded.AllCellsList);
			Assert.Equal(state.CellContainersList, loaded.CellContainersList);
			Assert.Equal(state.NextCellsList, loaded.NextCellsList);
			Assert.Equal((4, 6, 9, 17, 4321, 7.75f), (loaded.NextCellsCount, loaded.NextColorsCount, loaded.MatchesCount, loaded.TurnsCount, loaded.Score, loaded.CellPoints));
		}
	}
}
