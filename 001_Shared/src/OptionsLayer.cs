/*
 * Builds the options overlay: a background sprite holding a title, sound, music, rate and share
 * buttons, with a close button beside it. Rate calls ClickYes on a new RateDialog made for the
 * app's package name. Share sends a plain-text Android intent whose text ends with the store
 * address and the package name. Both play the click sound first. As with the help layer, the
 * buttons are public for LayerManager to register.
 */
using Android.Content;
using Microsoft.Xna.Framework;
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities.Display;

namespace Shared
{
	public class OptionsLayer : Entity
	{
		/// <summary>
		/// The package name is appended straight after id=, with no escaping.
		/// </summary>
		private const string storeUrl = "https://play.google.com/store/apps/details?id=";

		private Sprite optionsTitle;
		private Sprite overlayBg;

		public OptionsLayer ()
		{
			var overlayBgTexture = ResourceManager.Instance.OverlayBg;

			// add the options title
			optionsTitle = new Sprite (
				texture: ResourceManager.Instance.OptionsTitle,
				position: Screen.Center);
			optionsTitle.PositionY = Screen.DeviceHeight * 0.165f;

			// add the overlay bg
			overlayBg = new Sprite (
				texture: overlayBgTexture,
				position: Screen.Center,
				width: overlayBgTexture.Width,
				height: overlayBgTexture.Height);
			overlayBg.PositionY = Screen.DeviceHeight * 0.53f;

			// add the sound and music buttons, they load and save their settings
			SoundButton = new SoundButton (ResourceManager.Instance.OptionsSoundOnButton, Screen.Center, 1, 2);
			// The four buttons step 0.09 of the screen height apart: 0.35, 0.44, 0.53 and 0.62.
			SoundButton.PositionY = Screen.DeviceHeight * 0.35f;

			MusicButton = new MusicButton (ResourceManager.Instance.OptionsMusicOnButton, Screen.Center, 1, 2);
			MusicButton.PositionY = Screen.DeviceHeight * 0.44f;

			// add the rate button
			RateButton = new ButtonSprite (
				texture: ResourceManager.Instance.OptionsRateButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);

			RateButton.PositionY = Screen.DeviceHeight * 0.53f;
			RateButton.Released += (sender, e) => {
				AudioManager.Instance.SoundButton.Play ();
				new RateDialog (Game.Activity.ApplicationContext.PackageName).ClickYes ();
			};

			// add the share button
			ShareButton = new ButtonSprite (
				texture: ResourceManager.Instance.OptionsShareButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);

			ShareButton.PositionY = Screen.DeviceHeight * 0.62f;
			ShareButton.Released += (sender, e) => {
				AudioManager.Instance.SoundButton.Play ();
				// ActionSend with a text/plain type and ExtraText is Android's standard way to
				// hand text to another app; the activity the game runs in starts it.
				var intent = new Intent (Intent.ActionSend);
				intent.SetType ("text/plain");
				intent.PutExtra (Intent.ExtraText, "Play Cell Crush with me! " + storeUrl + Game.Activity.ApplicationContext.PackageName);
				Game.Activity.StartActivity (intent);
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
			overlayBg.AttachChild (optionsTitle);
			overlayBg.AttachChild (SoundButton);
			overlayBg.AttachChild (MusicButton);
			overlayBg.AttachChild (RateButton);
			overlayBg.AttachChild (ShareButton);
			AttachChild (overlayBg);
			AttachChild (CloseButton);
		}

		/// <summary>
		/// Static, so every layer shares it and it stays set across scene changes until something
		/// clears it; HelpLayer's tutorial button sets it.
		/// </summary>
		public static bool IsTutorialButtonPressed { get; set; }

		public SoundButton SoundButton { get; set; }
		public MusicButton MusicButton { get; set; }
		public ButtonSprite RateButton { get; set; }
		public ButtonSprite ShareButton { get; set; }
		public CloseButton CloseButton { get; set; }
	}
}
