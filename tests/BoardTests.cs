using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Shared;
using WeldeLor.Entity;
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Sprite;
using Xunit;

namespace CellCrush.Tests
{
	// Saved games of known boards, played through the game's own menu.
	static class Board
	{
		// A saved game after four turns with 100 points; the next cells are gray (put no gray on the board
		// and they cannot crush).
		public static GameState State(float cellPoints, params (int x, int y, CellType type)[] cells)
		{
			return new GameState
			{
				AllCellsList = cells.Select(c => c.type).ToList(),
				CellContainersList = cells.Select(c => new Vector2(c.x, c.y)).ToList(),
				NextCellsList = new List<CellType> { CellType.GrayCell, CellType.GrayCell, CellType.GrayCell },
				NextCellsCount = 3,
				NextColorsCount = 5,
				TurnsCount = 4,
				Score = 100,
				CellPoints = cellPoints
			};
		}

		// Saves the game and resumes it with the menu's Play button (not the tutorial, no rating dialog).
		public static GameScene Resume(GameHost host, GameState state)
		{
			DataManager.SavePlayTimes(5);
			RateDialog.IsNoPressed = true;
			OptionsLayer.IsTutorialButtonPressed = false;
			DataManager.SaveGameState(state);
			DataManager.SaveHasSavedGame(true);
			return Play(host);
		}

		public static GameScene Play(GameHost host)
		{
			host.StepUntil(() => host.CurrentSceneType == SceneType.Menu);
			var scene = Jobs.Play(host);
			// the scene's first updates register its touch areas
			host.Step(2);
			return scene;
		}

		public static CellContainer At(GameScene scene, int x, int y)
		{
			return GameHost.Field<CellContainerMatrix>(scene, "cellContainerMatrix").CellContainers[x, y];
		}

		// Taps the cell at (fx, fy), then the container at (tx, ty), and waits until the move and what follows are over.
		public static void Move(GameHost host, GameScene scene, int fx, int fy, int tx, int ty)
		{
			host.Tap(At(scene, fx, fy).Cell);
			host.Tap(At(scene, tx, ty));
			host.StepSeconds(4);
		}

		// The cells on the board as "x,y:type", in the order of the containers.
		public static List<string> Cells(GameScene scene)
		{
			var matrix = GameHost.Field<CellContainerMatrix>(scene, "cellContainerMatrix");
			return matrix.CellContainers.Cast<CellContainer>().Where(c => c.IsOccupied)
				.Select(c => c.RowIndex + "," + c.ColumnIndex + ":" + c.Cell.CellType).OrderBy(s => s).ToList();
		}

		public static List<string> Cells(GameState state)
		{
			return state.AllCellsList.Select((type, i) => state.CellContainersList[i].X + "," + state.CellContainersList[i].Y + ":" + type)
				.OrderBy(s => s).ToList();
		}

		public static int Score(GameScene scene)
		{
			return GameHost.Field<int>(scene, "score");
		}

		public static int Turns(GameScene scene)
		{
			return GameHost.Field<int>(scene, "turnsCount");
		}

		public static bool IsTouchArea(Scene scene, ITouchArea area)
		{
			return GameHost.Field<List<ITouchArea>>(scene, "touchAreas").Contains(area);
		}
	}

	public class MoveTests
	{
		[Fact]
		public void ACellMovesOnlyAlongAFreePathAndAMoveBringsNewCellsAndCountsATurn()
		{
			using (var host = new GameHost())
			{
				// a blue cell walled in by its six neighbours, a green one in the corner
				var scene = Board.Resume(host, Board.State(0f, (4, 4, CellType.BlueCell),
					(4, 3, CellType.RedCell), (5, 4, CellType.YellowCell), (4, 5, CellType.RedCell),
					(3, 4, CellType.YellowCell), (5, 3, CellType.RedCell), (3, 3, CellType.YellowCell),
					(0, 0, CellType.GreenCell)));
				var blue = Board.At(scene, 4, 4).Cell;
				var green = Board.At(scene, 0, 0).Cell;

				Board.Move(host, scene, 4, 4, 8, 8);
				Assert.Same(blue, Board.At(scene, 4, 4).Cell);
				Assert.Equal(Board.At(scene, 4, 4).Position, blue.Position);
				Assert.False(Board.At(scene, 8, 8).IsOccupied);
				Assert.Equal(8, scene.AllCells.Count);
				Assert.Equal(4, Board.Turns(scene));

				Board.Move(host, scene, 0, 0, 8, 8);
				Assert.Same(green, Board.At(scene, 8, 8).Cell);
				Assert.Same(Board.At(scene, 8, 8), green.CellContainer);
				Assert.Equal(Board.At(scene, 8, 8).Position, green.Position);
				Assert.False(Board.At(scene, 0, 0).IsOccupied);
				Assert.Equal(8 + 3, scene.AllCells.Count);
				Assert.Equal(8 + 3, Board.Cells(scene).Count);
				Assert.Equal(5, Board.Turns(scene));
			}
		}
	}

	public class CrushTests
	{
		// A move joins a blue cell to size - 1 connected blue ones; a red cell stands apart.
		[Theory]
		[InlineData(6, 60, 0f)]
		[InlineData(7, 70, 0.25f)]
		[InlineData(8, 96, 2f)]
		[InlineData(10, 140, 4f)]
		[InlineData(12, 192, 6f)]
		[InlineData(15, 270, 8f)]
		public void AGroupOfSixOrMoreIsCrushedAndScoredByItsSize(int size, int points, float cellPoints)
		{
			var cells = new List<(int, int, CellType)> { (0, 8, CellType.RedCell) };
			for (int k = 0; k < size - 1; k++)
				cells.Add((k % 9, k / 9, CellType.BlueCell));
			cells.Add((8, 8, CellType.BlueCell));
			using (var host = new GameHost())
			{
				var scene = Board.Resume(host, Board.State(1f, cells.ToArray()));
				Board.Move(host, scene, 8, 8, (size - 1) % 9, (size - 1) / 9);

				// only the red cell is left and no new cells came after the crush
				Assert.Equal(new[] { "0,8:RedCell" }, Board.Cells(scene));
				Assert.Single(scene.AllCells);
				Assert.Equal(100 + points, Board.Score(scene));
				Assert.Equal(1f + cellPoints, scene.CellPoints);
				Assert.Equal(4, Board.Turns(scene));
			}
		}
	}

	public class SkillTests
	{
		// A blue cell at (4, 4) with its six neighbours, red and yellow by turns, and a green cell in the corner.
		static readonly (int, int, CellType)[] walledIn =
		{
			(4, 4, CellType.BlueCell), (4, 3, CellType.RedCell), (5, 4, CellType.YellowCell), (4, 5, CellType.RedCell),
			(3, 4, CellType.YellowCell), (5, 3, CellType.RedCell), (3, 3, CellType.YellowCell), (0, 0, CellType.GreenCell)
		};

		static void Toggle(GameHost host, BaseSkill skill)
		{
			host.Tap(skill);
			Assert.True(skill.IsToggled);
		}

		// The skill cost what it first costs, and the points left, enough for that once more, no longer afford it.
		static void AssertPaidAndCostsMore(GameHost host, GameScene scene, BaseSkill skill, int firstCost)
		{
			Assert.False(skill.IsToggled);
			Assert.Equal((float)firstCost, scene.CellPoints);
			host.Tap(skill);
			Assert.False(skill.IsToggled);
		}

		[Fact]
		public void WarpJumpsACellToAnEmptyContainerWithoutAPath()
		{
			using (var host = new GameHost())
			{
				var scene = Board.Resume(host, Board.State(2 * 5, walledIn));
				var blue = Board.At(scene, 4, 4).Cell;
				Toggle(host, scene.WarpSkill);
				Board.Move(host, scene, 4, 4, 8, 8);

				Assert.Same(blue, Board.At(scene, 8, 8).Cell);
				Assert.Equal(Board.At(scene, 8, 8).Position, blue.Position);
				Assert.False(Board.At(scene, 4, 4).IsOccupied);
				AssertPaidAndCostsMore(host, scene, scene.WarpSkill, 5);
			}
		}

		[Fact]
		public void MorphGivesTheCellTheColourOfADifferentNeighbour()
		{
			using (var host = new GameHost())
			{
				var scene = Board.Resume(host, Board.State(2 * 8, (4, 4, CellType.BlueCell), (5, 4, CellType.RedCell)));
				Toggle(host, scene.MorphSkill);
				host.Tap(Board.At(scene, 4, 4).Cell);
				host.StepSeconds(3);

				Assert.Equal(CellType.RedCell, Board.At(scene, 4, 4).Cell.CellType);
				Assert.Equal(CellColor.Red, Board.At(scene, 4, 4).Cell.CellTint);
				AssertPaidAndCostsMore(host, scene, scene.MorphSkill, 8);
			}
		}

		[Fact]
		public void BombCrushesTheCellAndItsNeighboursWithoutEarningCellPoints()
		{
			using (var host = new GameHost())
			{
				var scene = Board.Resume(host, Board.State(2 * 12, walledIn));
				Toggle(host, scene.BombSkill);
				host.Tap(Board.At(scene, 4, 4).Cell);
				host.StepSeconds(3);

				// seven cells crushed: 70 points, and none of the 0.25 cell points a move would earn
				Assert.Equal(new[] { "0,0:GreenCell" }, Board.Cells(scene));
				Assert.Equal(100 + 70, Board.Score(scene));
				AssertPaidAndCostsMore(host, scene, scene.BombSkill, 12);
			}
		}

		[Fact]
		public void LinkCrushesEveryCellOfTheSelectedColour()
		{
			using (var host = new GameHost())
			{
				var scene = Board.Resume(host, Board.State(2 * 15, (4, 4, CellType.RedCell),
					(0, 0, CellType.BlueCell), (2, 0, CellType.BlueCell), (4, 0, CellType.BlueCell), (6, 0, CellType.BlueCell),
					(8, 0, CellType.BlueCell), (0, 2, CellType.BlueCell), (2, 2, CellType.BlueCell)));
				Toggle(host, scene.LinkSkill);
				host.Tap(Board.At(scene, 0, 0).Cell);
				host.StepSeconds(3);

				Assert.Equal(new[] { "4,4:RedCell" }, Board.Cells(scene));
				Assert.Equal(100 + 70, Board.Score(scene));
				AssertPaidAndCostsMore(host, scene, scene.LinkSkill, 15);
			}
		}
	}

	public class GameOverTests
	{
		[Fact]
		public void AFullBoardEndsTheGameSavesTheBestScoreAndOffersRestartAndMainMenu()
		{
			// no two neighbours share a colour: along a column the index changes by 1, to the next by 3,
			// diagonally by 2 or 4, never by 0 or 7
			var cells = new List<(int, int, CellType)>();
			for (int x = 0; x < 9; x++)
				for (int y = 0; y < 9; y++)
					cells.Add((x, y, (CellType)((3 * x + y) % 7)));
			var state = Board.State(0f, cells.ToArray());
			state.Score = 1234;
			DataManager.SaveBestScore(1000);
			using (var host = new GameHost())
			{
				var scene = Board.Resume(host, state);

				Assert.True(GameHost.Field<Entity>(scene, "gameOverLayer").IsVisible);
				Assert.Equal(1234, DataManager.LoadBestScore());
				Assert.False(DataManager.LoadHasSavedGame());
				foreach (var name in new[] { "restartButton", "mainMenuButton" })
				{
					var button = GameHost.Field<ButtonSprite>(scene, name);
					Assert.True(Board.IsTouchArea(scene, button));
					Assert.True(button.IsVisible && button.Parent.IsVisible);
				}
			}
		}
	}

	public class SaveTests
	{
		[Fact]
		public void AMoveSavesTheBoardAndPlayResumesIt()
		{
			using (var host = new GameHost())
			{
				var scene = Board.Resume(host, Board.State(3.5f, (0, 0, CellType.BlueCell), (2, 0, CellType.RedCell), (4, 0, CellType.YellowCell)));
				Board.Move(host, scene, 0, 0, 0, 2);
				var board = Board.Cells(scene);

				// the next move saves the board as it was before it: the first move and its new cells
				var free = Board.At(scene, 0, 2).Neighbors.First(c => !c.IsOccupied);
				Board.Move(host, scene, 0, 2, free.RowIndex, free.ColumnIndex);
				Assert.True(DataManager.LoadHasSavedGame());
				var saved = DataManager.LoadGameState();
				Assert.Equal(board, Board.Cells(saved));
				Assert.Equal(5, saved.TurnsCount);

				NavigationManager.BackToMenu();
				var resumed = Board.Play(host);
				Assert.NotSame(scene, resumed);
				Assert.Equal(board, Board.Cells(resumed));
				Assert.Equal(Board.Cells(resumed).Count, resumed.AllCells.Count);
				Assert.Equal(100, Board.Score(resumed));
				Assert.Equal(5, Board.Turns(resumed));
				Assert.Equal(3.5f, resumed.CellPoints);
			}
		}
	}
}
