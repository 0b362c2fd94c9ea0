/*
 * Builds the help overlay: a background sprite holding a title, four topic buttons, a tutorial
 * button and four info pictures, with a close button beside it. The pictures start hidden, and
 * releasing a topic button plays the click sound and shows only the picture paired with it. The
 * tutorial button raises OptionsLayer's static flag and starts a game through NavigationManager.
 * The buttons are public so LayerManager can register them as touch areas, which this layer does
 * not do itself.
 */
using Microsoft.Xna.Framework.Graphics;
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities.Display;

namespace Shared
{
	public class HelpLayer : Entity
	{
		private Sprite helpTitle;
		private Sprite overlayBg;
		private Sprite[] infos;

		public HelpLayer ()
		{
			var overlayBgTexture = ResourceManager.Instance.OverlayBg;

			// add the help title
			helpTitle = new Sprite (
				texture: ResourceManager.Instance.HelpTitle,
				position: Screen.Center);
			helpTitle.PositionY = Screen.DeviceHeight * 0.165f;

			// add the overlay bg
			overlayBg = new Sprite (
				texture: overlayBgTexture,
				position: Screen.Center,
				width: overlayBgTexture.Width,
				height: overlayBgTexture.Height);
			overlayBg.PositionY = Screen.DeviceHeight * 0.53f;

			// add the info pictures, one shown at a time
			infos = new [] {
				CreateInfo (ResourceManager.Instance.HelpMechanicsInfo),
				CreateInfo (ResourceManager.Instance.HelpSkillsInfo),
				CreateInfo (ResourceManager.Instance.HelpScoringInfo),
				CreateInfo (ResourceManager.Instance.HelpCellPointsInfo)
			};

			// add the topic buttons
			MechanicsButton = CreateTopicButton (ResourceManager.Instance.HelpMechanicsButton, 0.26f, infos [0]);
			// The topic buttons sit 0.06 of the screen height apart, from 0.26 to 0.44; on an
			// 800-pixel-high screen that is 208, 256, 304 and 352 pixels.
			SkillsButton = CreateTopicButton (ResourceManager.Instance.HelpSkillsButton, 0.32f, infos [1]);
			ScoringButton = CreateTopicButton (ResourceManager.Instance.HelpScoringButton, 0.38f, infos [2]);
			CellPointsButton = CreateTopicButton (ResourceManager.Instance.HelpCellPointsButton, 0.44f, infos [3]);

			// add the tutorial button
			TutorialButton = new ButtonSprite (
				texture: ResourceManager.Instance.HelpTutorialButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);

			TutorialButton.PositionY = Screen.DeviceHeight * 0.50f;
			TutorialButton.Released += (sender, e) => {
				AudioManager.Instance.SoundButton.Play ();
				OptionsLayer.IsTutorialButtonPressed = true;
				// Passes whether the current scene is the game: if it is, PlayGame rebuilds the
				// game in place; otherwise it hands SceneType.Loading to SetScene.
				NavigationManager.PlayGame (SceneManager.Instance.CurrentScene.SceneType == SceneType.Game);
			};

			// add the close button
			CloseButton = new CloseButton (
				texture: ResourceManager.Instance.CloseButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);

			CloseButton.PositionX = Screen.DeviceWidth * 0.9f;
			CloseButton.PositionY = Screen.DeviceHeight * 0.25f;
			CloseButton.IsBackToMenu = false;

			// attach the child entities
			overlayBg.AttachChild (helpTitle);
			overlayBg.AttachChild (MechanicsButton);
			overlayBg.AttachChild (SkillsButton);
			overlayBg.AttachChild (ScoringButton);
			overlayBg.AttachChild (CellPointsButton);
			overlayBg.AttachChild (TutorialButton);
			// All four pictures are attached, but CreateTopicButton keeps only one of them visible
			// at a time.
			for (int i = 0; i < infos.Length; i++) {
				overlayBg.AttachChild (infos [i]);
			}
			AttachChild (overlayBg);
			AttachChild (CloseButton);
		}

		public ButtonSprite MechanicsButton { get; set; }
		public ButtonSprite SkillsButton { get; set; }
		public ButtonSprite ScoringButton { get; set; }
		public ButtonSprite CellPointsButton { get; set; }
		public ButtonSprite TutorialButton { get; set; }
		public CloseButton CloseButton { get; set; }

		private Sprite CreateInfo (Texture2D texture)
		{
			var info = new Sprite (texture, Screen.Center);
			// All four pictures share this place at 0.68 of the height, below the tutorial button
			// at 0.50, so showing two at once would overlap them.
			info.PositionY = Screen.DeviceHeight * 0.68f;
			info.IsVisible = false;
			return info;
		}

		/// <summary>
		/// The handler reads the infos field when the button is released, so infos must be filled
		/// first; the constructor fills it before making any topic button.
		/// </summary>
		private ButtonSprite CreateTopicButton (Texture2D texture, float pivotY, Sprite info)
		{
			var button = new ButtonSprite (texture, Screen.Center, 1, 2);
			button.PositionY = Screen.DeviceHeight * pivotY;
			button.Released += (sender, e) => {
				AudioManager.Instance.SoundButton.Play ();
				for (int i = 0; i < infos.Length; i++) {
					// Compares by reference: the picture captured for this button is shown and the
					// other three are hidden, so choosing a second topic replaces the first.
					infos [i].IsVisible = infos [i] == info;
				}
			};
			return button;
		}
	}
}
