/*
 * Runs a step-by-step tutorial on top of the game scene. Initialize builds the text sprites, two
 * buttons and a pointing hand on TutorialLayer, places the first cells and registers a per-frame
 * handler that calls OnUpdate. OnUpdate reads instructionIndex and the board state (cell
 * selection, cell count, skill button flags) to spawn cell sets, move the hand and advance steps.
 * NextInstruction swaps the visible text and, after the last step, leaves the tutorial.
 * CellContainerMatrix, TutorialLayer and GameScene are read by Initialize, so they must be
 * assigned before it runs; OnInitialResume and OnInitialPause then toggle touch input, and Destroy
 * tears everything down.
 */
using System;

using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using WeldeLor.Engine.Handler;
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Modifier;
using WeldeLor.Engine.Handler.Timer;
using WeldeLor.Utilities.Display;

using Microsoft.Xna.Framework;

namespace Shared
{
	public class InstructionManager
	{
		/// <summary>
		/// The members are declared in tutorial order, and instructionIndex is compared with and
		/// cast to them as plain integers, so reordering them reorders the steps. Ending is 9; one
		/// more NextInstruction gives 10, which hits the default branch there.
		/// </summary>
		enum Index
		{
			Welcome,
			Instruct,
			CellPoints,
			CellPoints2,
			Skill,
			Warp,
			Morph,
			Bomb,
			Link,
			Ending
		};

		private Sprite welcomeText;
		private Sprite instructText;
		private Sprite cellPointsText;
		private Sprite cellPoints2Text;
		private Sprite skillText;
		private Sprite warpText;
		private Sprite morphText;
		private Sprite bombText;
		private Sprite linkText;
		private Sprite endingText;
		private Sprite hand;
		private Sprite instructionBg;

		private ButtonSprite skipAndPlayButton;
		private ButtonSprite nextButton;

		/// <summary>
		/// Hand target over FinalCellContainer, computed once in Initialize; the step handlers
		/// compare hand.Position against it exactly to know the hand has arrived.
		/// </summary>
		private Vector2 cellFinalPosition;
		/// <summary>
		/// Added to every hand target so that the same target always gives the same value; the
		/// exact equality checks in the update code depend on this.
		/// </summary>
		private Vector2 handPositionOffset;

		/// <summary>
		/// Current step as an integer of Index; only NextInstruction changes it after Initialize.
		/// </summary>
		private int instructionIndex;
		/// <summary>
		/// True only after AnimateHand has started the bobbing loop, false after MoveHand starts a
		/// move; paired with a position check, it makes the bob start once per arrival rather than
		/// every frame.
		/// </summary>
		private bool isHandAnimating;

		public InstructionManager ()
		{
		}

		/// <summary>
		/// Returns the single instance created by the static field below.
		/// </summary>
		public static InstructionManager Instance
		{
			get { return instance; }
		}

		public CellContainerMatrix CellContainerMatrix
		{
			get;
			set;
		}

		public Entity TutorialLayer
		{
			get;
			set;
		}

		public GameScene GameScene
		{
			get;
			set;
		}

		/// <summary>
		/// Assigned in Initialize; the hand starts above it, and the warp, welcome and link sets
		/// all place a cell in it.
		/// </summary>
		public CellContainer InitialCellContainer
		{
			get;
			private set;
		}

		public CellContainer FinalCellContainer
		{
			get;
			private set;
		}

		public void Initialize ()
		{
			instructionIndex = 0;
			isHandAnimating = false;

			// Grid indices are passed straight to CellContainers; Initialize needs a matrix at
			// least 6 by 9 for these lookups to succeed.
			InitialCellContainer = CellContainerMatrix.CellContainers [0, 8];
			FinalCellContainer = CellContainerMatrix.CellContainers [5, 6];

			welcomeText = new Sprite (ResourceManager.Instance.WelcomeText, Screen.Center);
			instructText = new Sprite (ResourceManager.Instance.InstructText, Screen.Center);
			cellPointsText = new Sprite (ResourceManager.Instance.CellPointsText, Screen.Center);
			cellPoints2Text = new Sprite (ResourceManager.Instance.CellPoints2Text, Screen.Center);
			skillText = new Sprite (ResourceManager.Instance.SkillText, Screen.Center);
			warpText = new Sprite (ResourceManager.Instance.WarpText, Screen.Center);
			morphText = new Sprite (ResourceManager.Instance.MorphText, Screen.Center);
			bombText = new Sprite (ResourceManager.Instance.BombText, Screen.Center);
			linkText = new Sprite (ResourceManager.Instance.LinkText, Screen.Center);
			endingText = new Sprite (ResourceManager.Instance.EndingText, Screen.Center);
			hand = new Sprite (ResourceManager.Instance.Hand, Screen.Center);
			instructionBg = new Sprite (ResourceManager.Instance.InstructionBg, Screen.Center);

			skipAndPlayButton = new ButtonSprite (ResourceManager.Instance.SkipAndPlayButton, Screen.Center, 1, 2);
			nextButton = new ButtonSprite (ResourceManager.Instance.NextButton, Screen.Center, 1, 2);

			// Both axes use ScaledWidth; for example a hand sprite 80 by 120 gives an offset of
			// ScaledWidth(20) by ScaledWidth(60).
			handPositionOffset = new Vector2 (Resolution.ScaledWidth (hand.Width / 4f), Resolution.ScaledWidth (hand.Height / 2f));
			cellFinalPosition = FinalCellContainer.Position + handPositionOffset;

			// Adjust positions
			instructionBg.Position = new Vector2 (Screen.DeviceWidth - Resolution.ScaledWidth (instructionBg.Width / 2f), Screen.DeviceHeight * 0.35f);
			// Every text sprite gets the same position because only one is visible at a time;
			// NextInstruction shows the new one and hides the previous.
			welcomeText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			instructText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			cellPointsText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			cellPoints2Text.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			skillText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			warpText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			morphText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			bombText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			linkText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			endingText.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (33), Screen.DeviceHeight * 0.33f);
			// Both buttons sit at 48 percent of the screen height, left and right of the
			// background's X.
			skipAndPlayButton.Position = new Vector2 (instructionBg.Position.X - Resolution.ScaledWidth (80), Screen.DeviceHeight * 0.48f);
			nextButton.Position = new Vector2 (instructionBg.Position.X + Resolution.ScaledWidth (180), Screen.DeviceHeight * 0.48f);
			// The hand starts at the initial cell, where the first cell is placed by
			// CreateWelcomeSet.
			hand.Position = InitialCellContainer.Position + handPositionOffset;

			// The sound plays at once, but the action waits ButtonEffects.ReleaseDelay through a
			// one-shot timer; IsReleased is cleared before leaving for the game.
			skipAndPlayButton.Released += (object sender, EventArgs e) => {
				AudioManager.Instance.SoundButton.Play ();
				GameScene.RegisterUpdateHandler (new TimerHandler (ButtonEffects.ReleaseDelay) {
					OnTimePassed = gameTime => {
						skipAndPlayButton.IsReleased = false;
						NavigationManager.PlayGame (true);
					}
				});
			};

			// Same delayed pattern as the skip button, but the timer advances the tutorial instead
			// of leaving it.
			nextButton.Released += (object sender, EventArgs e) => {
				AudioManager.Instance.SoundButton.Play ();
				GameScene.RegisterUpdateHandler (new TimerHandler (ButtonEffects.ReleaseDelay) {
					OnTimePassed = gameTime => {
						nextButton.IsReleased = false;
						NextInstruction ();
					}
				});
			};

			// OnUpdate runs every frame from here on; the tutorial is driven entirely by polling
			// rather than by events.
			var updateHandler = new UpdateHandler ();	
			updateHandler.OnEveryUpdate += gameTime => 
			{
				OnUpdate ();
			};
			GameScene.RegisterUpdateHandler (updateHandler);

			// Welcome text and the skip button stay visible; the next button stays hidden until a
			// step calls MoveHandToNextButton.
			HideEntity (instructText);
			HideEntity (cellPointsText);
			HideEntity (cellPoints2Text);
			HideEntity (skillText);
			HideEntity (warpText);
			HideEntity (morphText);
			HideEntity (bombText);
			HideEntity (linkText);
			HideEntity (endingText);
			HideEntity (nextButton);

			TutorialLayer.AttachChild (instructionBg);
			TutorialLayer.AttachChild (welcomeText);
			TutorialLayer.AttachChild (instructText);
			TutorialLayer.AttachChild (cellPointsText);
			TutorialLayer.AttachChild (cellPoints2Text);
			TutorialLayer.AttachChild (skillText);
			TutorialLayer.AttachChild (warpText);
			TutorialLayer.AttachChild (morphText);
			TutorialLayer.AttachChild (bombText);
			TutorialLayer.AttachChild (linkText);
			TutorialLayer.AttachChild (endingText);
			TutorialLayer.AttachChild (skipAndPlayButton);
			TutorialLayer.AttachChild (nextButton);
			TutorialLayer.AttachChild (hand);

			// Starts the bobbing loop at the initial cell, then places the six starting cells.
			AnimateHand ();
			CreateWelcomeSet ();
		}

		/// <summary>
		/// Clears the hand's modifiers so the endless bob loop stops, then unregisters, hides,
		/// detaches and disposes each sprite, TutorialLayer included.
		/// </summary>
		public void Destroy ()
		{
			hand.ClearEntityModifiers ();
			GameScene.UnregisterTouchArea (skipAndPlayButton);
			GameScene.UnregisterTouchArea (nextButton);

			HideEntity (instructionBg);
			HideEntity (welcomeText);
			HideEntity (instructText);
			HideEntity (cellPointsText);
			HideEntity (cellPoints2Text);
			HideEntity (skillText);
			HideEntity (warpText);
			HideEntity (morphText);
			HideEntity (bombText);
			HideEntity (linkText);
			HideEntity (endingText);
			HideEntity (skipAndPlayButton);
			HideEntity (nextButton);
			HideEntity (hand);
			HideEntity (TutorialLayer);

			instructionBg.DetachSelf ();
			welcomeText.DetachSelf ();
			instructText.DetachSelf ();
			cellPointsText.DetachSelf ();
			cellPoints2Text.DetachSelf ();
			skillText.DetachSelf ();
			warpText.DetachSelf ();
			morphText.DetachSelf ();
			bombText.DetachSelf ();
			linkText.DetachSelf ();
			endingText.DetachSelf ();
			skipAndPlayButton.DetachSelf ();
			nextButton.DetachSelf ();
			hand.DetachSelf ();
			TutorialLayer.DetachSelf ();

			instructionBg.Dispose ();
			welcomeText.Dispose ();
			instructText.Dispose ();
			cellPointsText.Dispose ();
			cellPoints2Text.Dispose ();
			skillText.Dispose ();
			warpText.Dispose ();
			morphText.Dispose ();
			bombText.Dispose ();
			linkText.Dispose ();
			endingText.Dispose ();
			skipAndPlayButton.Dispose ();
			nextButton.Dispose ();
			hand.Dispose ();
			TutorialLayer.Dispose ();
		}

		/// <summary>
		/// Enables touch on the four skill buttons and both tutorial buttons and shows the layer;
		/// OnInitialPause reverses exactly these steps.
		/// </summary>
		public void OnInitialResume ()
		{
			GameScene.RegisterTouchArea (GameScene.WarpSkill);
			GameScene.RegisterTouchArea (GameScene.MorphSkill);
			GameScene.RegisterTouchArea (GameScene.BombSkill);
			GameScene.RegisterTouchArea (GameScene.LinkSkill);
			GameScene.RegisterTouchArea (skipAndPlayButton);
			GameScene.RegisterTouchArea (nextButton);
			ShowEntity (TutorialLayer);
		}

		public void OnInitialPause ()
		{
			GameScene.UnregisterTouchArea (GameScene.WarpSkill);
			GameScene.UnregisterTouchArea (GameScene.MorphSkill);
			GameScene.UnregisterTouchArea (GameScene.BombSkill);
			GameScene.UnregisterTouchArea (GameScene.LinkSkill);

			GameScene.UnregisterTouchArea (skipAndPlayButton);
			GameScene.UnregisterTouchArea (nextButton);
			HideEntity (TutorialLayer);
		}

		/// <summary>
		/// Resets three static flags held by other classes; it touches no tutorial state of its
		/// own.
		/// </summary>
		public void ResetTutorial ()
		{
			OptionsLayer.IsTutorialButtonPressed = false;
			RestartButton.IsClicked = false;
			MainMenuButton.IsClicked = false;
		}

		/// <summary>
		/// The checks are separate ifs, not else-ifs, so when one block advances the step, later
		/// blocks run for the new step in the same frame. For example, at Welcome selecting the
		/// first cell moves the index to Instruct, and the Instruct block then runs at once.
		/// </summary>
		private void OnUpdate ()
		{
			// The Count check comes first so AllCells[0] is never read on an empty list.
			if (instructionIndex == (int)Index.Welcome && GameScene.AllCells.Count > 0 && GameScene.AllCells [0].IsSelected)
			{
				NextInstruction ();
				MoveHand (hand.Position, cellFinalPosition);
			}

			if (instructionIndex == (int)Index.Instruct)
			{
				AnimateHandOnFinalPosition ();

				// Instruct ends when the board is empty; the next two steps and Skill then advance
				// only through the next button.
				if (GameScene.AllCells.Count <= 0)
				{
					NextInstruction ();
					MoveHandToNextButton ();
				}
			}

			// During Skill, cell points are refilled to 99 whenever they fall to zero or below.
			if (instructionIndex == (int)Index.Skill && GameScene.CellPoints <= 0)
			{
				GameScene.CellPoints = 99;
			}

			if (instructionIndex == (int)Index.Warp)
			{
				UpdateWarpSkill ();
			}

			if (instructionIndex == (int)Index.Morph)
			{
				UpdateMorphSkill ();
			}

			if (instructionIndex == (int)Index.Bomb)
			{
				UpdateBombSkill ();
			}

			if (instructionIndex == (int)Index.Link)
			{
				UpdateLinkSkill ();
			}

			// Runs every frame while at Ending; pressing Next here raises the index past Ending
			// and reaches the default branch of NextInstruction.
			if (instructionIndex == (int)Index.Ending)
			{
				nextButton.Texture = ResourceManager.Instance.CompleteButton;
				HideEntity (skipAndPlayButton);
				GameScene.UnregisterTouchArea (skipAndPlayButton);
			}

			// Restarts the bob once a move toward the next button has ended exactly on its target.
			if (!isHandAnimating && hand.Position == nextButton.Position + handPositionOffset)
			{
				AnimateHand ();
			}
		}

		/// <summary>
		/// Clears the other three skill toggles every frame so only warp can stay selected in this
		/// step.
		/// </summary>
		private void UpdateWarpSkill ()
		{
			GameScene.MorphSkill.IsToggled = false;
			GameScene.BombSkill.IsToggled = false;
			GameScene.LinkSkill.IsToggled = false;

			// Entry into the step: the next button is still shown from Skill and the board is
			// empty, so the warp set is built once; hiding the button keeps this block from
			// matching again.
			if (nextButton.IsVisible && GameScene.AllCells.Count <= 0)
			{
				CreateWarpSet ();
				MoveHand (hand.Position, GameScene.WarpSkill.Position + handPositionOffset);
				HideEntity (nextButton);
				GameScene.UnregisterTouchArea (nextButton);
				GameScene.WarpSkill.IsToggled = false;
			}

			if (!isHandAnimating && hand.Position == GameScene.WarpSkill.Position + handPositionOffset)
			{
				AnimateHand ();
			}

			// On each release the hand points at the first cell if warp is now toggled on, or back
			// at the button if it was toggled off; clearing IsReleased makes this react once per
			// release.
			if (GameScene.WarpSkill.IsReleased)
			{
				if (GameScene.WarpSkill.IsToggled)
				{
					MoveHand (hand.Position, GameScene.AllCells [0].Position + handPositionOffset);
				}
				else
				{
					MoveHand (hand.Position, GameScene.WarpSkill.Position + handPositionOffset);
				}

				GameScene.WarpSkill.IsReleased = false;
			}

			// Once the cell is released, the hand will go back to its original position 
			// and it will be animating again
			if (!isHandAnimating && hand.Position == InitialCellContainer.Position + handPositionOffset)
			{
				// Re-arms the bob once the hand settles back on the initial cell after a move.
				AnimateHand ();
			}

			// If the cell is tapped down, the hand will move down to cell's new position
			if (GameScene.AllCells.Count > 0 && GameScene.AllCells [0].IsSelected)
			{
				// Leaves the hand tracking toward the final spot while the first cell is held,
				// calling MoveHand again each frame.
				MoveHand (hand.Position, cellFinalPosition);
			}

			AnimateHandOnFinalPosition ();

			// Once the cell is released, the hand position will go to next button position
			if (GameScene.AllCells.Count > 0 && GameScene.AllCells [0].Position == FinalCellContainer.Position && hand.Position == cellFinalPosition)
			{
				// Unregistering the cell's touch area stops further moves; the step itself only
				// advances when Next is pressed.
				GameScene.UnregisterTouchArea (GameScene.AllCells [0]);
				MoveHandToNextButton ();
			}
		}

		/// <summary>
		/// Same pattern as the warp step, with a cleanup phase before the morph set is built.
		/// </summary>
		private void UpdateMorphSkill ()
		{
			GameScene.WarpSkill.IsToggled = false;
			GameScene.BombSkill.IsToggled = false;
			GameScene.LinkSkill.IsToggled = false;

			// While the next button is still shown from the warp step, removes cells from both the
			// scene and AllCells; the next block waits until AllCells is empty.
			if (nextButton.IsVisible && GameScene.AllCells [0].IsActive)
			{
				for (int i = 0; i < GameScene.AllCells.Count; i++)
				{
					GameScene.RemoveCell (GameScene.AllCells [i]);
					GameScene.AllCells.RemoveAt (i);
				}
			}

			// isHandAnimating is true here only while the hand is bobbing at the next button;
			// MoveHand sets it false, so this block runs once.
			if (GameScene.AllCells.Count <= 0 && isHandAnimating)
			{
				CreateMorphAndBombSet ();
				MoveHand (hand.Position, GameScene.MorphSkill.Position + handPositionOffset);
				HideEntity (nextButton);
				GameScene.UnregisterTouchArea (nextButton);
				GameScene.MorphSkill.IsToggled = false;
			}

			if (!isHandAnimating && hand.Position == GameScene.MorphSkill.Position + handPositionOffset)
			{
				AnimateHand ();
			}

			if (GameScene.MorphSkill.IsReleased)
			{
				if (GameScene.MorphSkill.IsToggled)
				{
					MoveHand (hand.Position, GameScene.AllCells [0].Position + handPositionOffset);
				}
				else
				{
					MoveHand (hand.Position, GameScene.MorphSkill.Position + handPositionOffset);
				}

				GameScene.MorphSkill.IsReleased = false;
			}

			AnimateHandOnFinalPosition ();

			// Once the cell is released, the hand position will go to next button position
			if (GameScene.AllCells.Count > 0 && GameScene.AllCells [0].CellType != CellType.None && hand.Position == cellFinalPosition)
			{
				// Making the cell inactive also keeps the removal block above from firing once
				// MoveHandToNextButton shows the next button again, so the morphed set survives
				// into the bomb step.
				GameScene.UnregisterTouchArea (GameScene.AllCells [0]);
				GameScene.AllCells [0].IsActive = false;
				MoveHandToNextButton ();
			}
		}

		/// <summary>
		/// Reuses the cells left by the morph step instead of building a new set.
		/// </summary>
		private void UpdateBombSkill ()
		{	
			GameScene.WarpSkill.IsToggled = false;
			GameScene.MorphSkill.IsToggled = false;
			GameScene.LinkSkill.IsToggled = false;

			// isHandAnimating stays false after MoveHand until the hand bobs at the bomb button,
			// so this block fires once on entry.
			if (GameScene.AllCells.Count > 0 && nextButton.IsVisible && isHandAnimating)
			{
				MoveHand (hand.Position, GameScene.BombSkill.Position + handPositionOffset);
				HideEntity (nextButton);
				GameScene.UnregisterTouchArea (nextButton);
				GameScene.BombSkill.IsToggled = false;
			}

			if (!isHandAnimating && hand.Position == GameScene.BombSkill.Position + handPositionOffset)
			{
				AnimateHand ();
			}

			if (GameScene.BombSkill.IsReleased)
			{
				if (GameScene.BombSkill.IsToggled)
				{
					MoveHand (hand.Position, GameScene.AllCells [0].Position + handPositionOffset);
					// The first cell was disabled at the end of the morph step; toggling bomb
					// re-registers and re-activates it so it can be tapped.
					GameScene.RegisterTouchArea (GameScene.AllCells [0]);
					GameScene.AllCells [0].IsActive = true;
				}
				else
				{
					MoveHand (hand.Position, GameScene.BombSkill.Position + handPositionOffset);
				}

				GameScene.BombSkill.IsReleased = false;
			}

			AnimateHandOnFinalPosition ();

			// The step is done once the board is empty and the hand sits at the final position.
			if (GameScene.AllCells.Count <= 0 && hand.Position == cellFinalPosition)
			{
				MoveHandToNextButton ();
			}
		}

		private void UpdateLinkSkill ()
		{	
			GameScene.WarpSkill.IsToggled = false;
			GameScene.MorphSkill.IsToggled = false;
			GameScene.BombSkill.IsToggled = false;

			// Entry needs an empty board, a visible next button and a bobbing hand, as left by the
			// bomb step.
			if (GameScene.AllCells.Count <= 0 && nextButton.IsVisible && isHandAnimating)
			{
				CreateLinkSet ();
				MoveHand (hand.Position, GameScene.LinkSkill.Position + handPositionOffset);
				HideEntity (nextButton);
				GameScene.UnregisterTouchArea (nextButton);
				GameScene.LinkSkill.IsToggled = false;
			}

			if (!isHandAnimating && hand.Position == GameScene.LinkSkill.Position + handPositionOffset)
			{
				AnimateHand ();
			}

			if (GameScene.LinkSkill.IsReleased)
			{
				if (GameScene.LinkSkill.IsToggled)
				{
					MoveHand (hand.Position, GameScene.AllCells [0].Position + handPositionOffset);
				}
				else
				{
					MoveHand (hand.Position, GameScene.LinkSkill.Position + handPositionOffset);
				}

				GameScene.LinkSkill.IsReleased = false;
			}

			AnimateHandOnFinalPosition ();

			// Once all the cells are released, the hand position will go to next button position
			if (GameScene.AllCells.Count <= 0 && hand.Position == cellFinalPosition)
			{
				// Unlike the other skill steps, Link advances the step itself when the board
				// empties, moving to Ending before the next button appears.
				NextInstruction ();
				MoveHandToNextButton ();
			}
		}

		/// <summary>
		/// Increments first, then shows the text for the new step and hides the previous one.
		/// </summary>
		private void NextInstruction ()
		{
			instructionIndex++;

			switch ((Index)instructionIndex)
			{
				case Index.Instruct:
					ShowEntity (instructText);
					HideEntity (welcomeText);
					break;
				case Index.CellPoints:
					ShowEntity (cellPointsText);
					HideEntity (instructText);
					break;
				case Index.CellPoints2:
					ShowEntity (cellPoints2Text);
					HideEntity (cellPointsText);
					break;
				case Index.Skill:
					ShowEntity (skillText);
					HideEntity (cellPoints2Text);
					break;
				case Index.Warp:
					ShowEntity (warpText);
					HideEntity (skillText);
					break;
				case Index.Morph:
					ShowEntity (morphText);
					HideEntity (warpText);
					break;
				case Index.Bomb:
					ShowEntity (bombText);
					HideEntity (morphText);
					break;
				case Index.Link:
					ShowEntity (linkText);
					HideEntity (bombText);
					break;
				case Index.Ending:
					ShowEntity (endingText);
					HideEntity (linkText);
					break;
				default:
					// Reached for any index past Ending: returns to the menu when the tutorial
					// came from there, otherwise starts a game.
					if (NavigationManager.FromScene == SceneType.Menu)
					{
						NavigationManager.BackToMenu ();
					}
					else
					{
						NavigationManager.PlayGame (true);
					}
					break;
			}
		}

		/// <summary>
		/// Clearing modifiers first stops the bob loop from fighting the 0.5 second move;
		/// isHandAnimating goes false so the arrival checks can re-arm the bob.
		/// </summary>
		private void MoveHand (Vector2 fromPosition, Vector2 toPosition)
		{
			hand.ClearEntityModifiers ();
			var moveModifier = new MoveModifier (0.5f, fromPosition.X, fromPosition.Y, toPosition.X, toPosition.Y);
			hand.RegisterEntityModifier (moveModifier);
			isHandAnimating = false;
		}

		/// <summary>
		/// Also re-enables touch on the next button and shows it, which the entry checks of the
		/// warp, morph, bomb and link steps rely on.
		/// </summary>
		private void MoveHandToNextButton ()
		{
			MoveHand (hand.Position, nextButton.Position + handPositionOffset);
			GameScene.RegisterTouchArea (nextButton);
			ShowEntity (nextButton);
		}

		/// <summary>
		/// Bobs 50 units down and back, 0.5 seconds each way, forever, from the Y read at call
		/// time; a hand at Y 300 loops 300, 350, 300. It clears nothing, so it should follow a
		/// finished move to stay anchored at the target.
		/// </summary>
		private void AnimateHand ()
		{
			var move1 = new MoveYModifier (0.5f, hand.PositionY, hand.PositionY + 50);
			var move2 = new MoveYModifier (0.5f, hand.PositionY + 50, hand.PositionY);
			var sequenceModifier = new SequenceEntityModifier (new IEntityModifier[]{ move1, move2 });
			var loopModifier = new LoopEntityModifier (sequenceModifier);
			hand.RegisterEntityModifier (loopModifier);

			isHandAnimating = true;
		}

		/// <summary>
		/// Starts the bob only once the hand has reached cellFinalPosition and is not already
		/// bobbing.
		/// </summary>
		private void AnimateHandOnFinalPosition ()
		{
			if (!isHandAnimating && hand.Position == cellFinalPosition)
			{
				AnimateHand ();
			}			
		}

		/// <summary>
		/// Six cell types and six containers; each set method keeps both arrays the same length.
		/// </summary>
		private void CreateWelcomeSet ()
		{
			var cellTypes = new CellType[6] {
				CellType.None,
				CellType.None,
				CellType.None,
				CellType.None,
				CellType.None,
				CellType.None
			};

			GenerateCellSet (cellTypes);

			var cellContainers = new [] {
				InitialCellContainer,
				CellContainerMatrix.CellContainers [6, 6],
				CellContainerMatrix.CellContainers [6, 7],
				CellContainerMatrix.CellContainers [7, 5],
				CellContainerMatrix.CellContainers [7, 6],
				CellContainerMatrix.CellContainers [7, 7]
			};

			GameScene.AttachCells (cellContainers);
		}

		private void CreateWarpSet ()
		{
			var cellTypes = new CellType[] {
				CellType.BlueCell,
				CellType.RedCell,
				CellType.RedCell,
				CellType.RedCell
			};

			GenerateCellSet (cellTypes);

			var cellContainers = new[] {
				InitialCellContainer,
				CellContainerMatrix.CellContainers [0, 7],
				CellContainerMatrix.CellContainers [1, 7],
				CellContainerMatrix.CellContainers [1, 8]
			};

			GameScene.AttachCells (cellContainers);
		}

		private void CreateMorphAndBombSet ()
		{
			var cellTypes = new CellType[] {
				CellType.BlueCell,
				CellType.YellowCell,
				CellType.OrangeCell,
				CellType.GreenCell,
				CellType.RedCell,
				CellType.PinkCell,
				CellType.GrayCell
			};

			GenerateCellSet (cellTypes);

			var cellContainers = new[] {
				FinalCellContainer,
				CellContainerMatrix.CellContainers [5, 5],
				CellContainerMatrix.CellContainers [6, 6],
				CellContainerMatrix.CellContainers [6, 7],
				CellContainerMatrix.CellContainers [5, 7],
				CellContainerMatrix.CellContainers [4, 7],
				CellContainerMatrix.CellContainers [4, 6]
			};

			GameScene.AttachCells (cellContainers);
		}

		private void CreateLinkSet ()
		{
			var cellTypes = new CellType[7] {
				CellType.None,
				CellType.None,
				CellType.None,
				CellType.None,
				CellType.None,
				CellType.None,
				CellType.None
			};

			GenerateCellSet (cellTypes);

			var cellContainers = new[] {
				FinalCellContainer,
				InitialCellContainer,
				CellContainerMatrix.CellContainers [8, 5],
				CellContainerMatrix.CellContainers [3, 6],
				CellContainerMatrix.CellContainers [6, 5],
				CellContainerMatrix.CellContainers [1, 5],
				CellContainerMatrix.CellContainers [8, 8]
			};

			GameScene.AttachCells (cellContainers);
		}

		/// <summary>
		/// Generates one cell per entry in array order; AttachCells is then given the containers in
		/// the same order.
		/// </summary>
		private void GenerateCellSet (CellType[] cellTypes)
		{
			for (int i = 0; i < cellTypes.Length; i++)
			{
				GameScene.GenerateCell (cellTypes [i]);
			}
		}

		/// <summary>
		/// Sets both visibility and the active flag, so a hidden entity is also inactive, not just
		/// invisible.
		/// </summary>
		private void ShowEntity (IEntity entity)
		{
			entity.IsVisible = true;
			entity.IsActive = true;
		}

		private void HideEntity (IEntity entity)
		{
			entity.IsVisible = false;
			entity.IsActive = false;
		}

		/// <summary>
		/// Created once when the type is first used; Instance always returns this object.
		/// </summary>
		static readonly InstructionManager instance = new InstructionManager ();
	}
}
