using Android.Content;
using Android.Net;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using WeldeLor.Utilities.Display;

namespace Shared
{
	public class AboutLayer : Entity
	{		
		private const string cgUrl = "http://www.studio.example/";
		private const string fbUrl = "https://www.facebook.com/examplegame/";
		private const string twitterUrl = "http://www.twitter.com/examplestudio";

		private Sprite aboutTitle;
		private Sprite aboutCellCrushTitle;
		private Sprite aboutVersion;
		private Sprite aboutCopyright;
		private Sprite overlayBg;

		public AboutLayer ()
		{			
			// The overlay texture is read once because its size also sets the background sprite's
			// width and height below.
			var overlayBgTexture = ResourceManager.Instance.OverlayBg;

			// add the about title
			aboutTitle = new Sprite (
				texture: ResourceManager.Instance.AboutTitle,
				position: Screen.Center);
			aboutTitle.PositionY = Screen.DeviceHeight * 0.165f;

			// add the about cellcrush title
			aboutCellCrushTitle = new Sprite (
				texture: ResourceManager.Instance.AboutGameTitle,
				position: Screen.Center);
			aboutCellCrushTitle.PositionY = Screen.DeviceHeight * 0.32f;

			// add the about version
			aboutVersion = new Sprite (
				texture: ResourceManager.Instance.AboutVersion,
				position: Screen.Center);
			aboutVersion.PositionY = Screen.DeviceHeight * 0.375f;

			// add the about copyright
			aboutCopyright = new Sprite (
				texture: ResourceManager.Instance.AboutCopyright,
				position: Screen.Center);
			aboutCopyright.PositionY = Screen.DeviceHeight * 0.73f;

			// add the overlay bg
			overlayBg = new Sprite (
				texture: overlayBgTexture,
				position: Screen.Center,
				width: overlayBgTexture.Width,
				height: overlayBgTexture.Height);
			overlayBg.PositionY = Screen.DeviceHeight * 0.53f;

			// add the about cg button
			AboutCgButton = new ButtonSprite (
				texture: ResourceManager.Instance.AboutCgButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);
			
			AboutCgButton.PositionY = Screen.DeviceHeight * 0.50f;
			AboutCgButton.Released += (sender, e) => {			
				AudioManager.Instance.SoundButton.Play();
				// Uri resolves to Android.Net.Uri, the type Intent expects, because System is not
				// imported in this file.
				var uri = Uri.Parse (cgUrl);
				// ActionView asks Android to open the address in whatever app handles it.
				// StartActivity is called on Game.Activity, so that activity must exist before any
				// link button is released.
				var intent = new Intent (Intent.ActionView, uri);
				Game.Activity.StartActivity (intent);
			};

			// add the about facebook button
			AboutFacebookButton = new ButtonSprite (
				texture: ResourceManager.Instance.AboutFacebookButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);
			
			AboutFacebookButton.PositionY = Screen.DeviceHeight * 0.59f;
			AboutFacebookButton.Released += (sender, e) => {			
				AudioManager.Instance.SoundButton.Play();
				var uri = Uri.Parse (fbUrl);
				var intent = new Intent (Intent.ActionView, uri);
				Game.Activity.StartActivity (intent);
			};

			// add the about twitter button
			AboutTwitterButton = new ButtonSprite (
				texture: ResourceManager.Instance.AboutTwitterButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);
			
			AboutTwitterButton.PositionY = Screen.DeviceHeight * 0.64f;
			AboutTwitterButton.Released += (sender, e) => {			
				AudioManager.Instance.SoundButton.Play();
				var uri = Uri.Parse (twitterUrl);
				var intent = new Intent (Intent.ActionView, uri);
				Game.Activity.StartActivity (intent);
			};

			// add the close button
			CloseButton = new CloseButton (
				texture: ResourceManager.Instance.CloseButton,
				position: Screen.Center,
				rowCount: 1,
				columnCount: 2);
			
			// The close button is the only control also placed by width, at 90% across; on a
			// 1080-pixel-wide screen that is x = 972.
			CloseButton.PositionX = Screen.DeviceWidth * 0.9f;
			CloseButton.PositionY = Screen.DeviceHeight * 0.25f;
			CloseButton.IsBackToMenu = false;


			// attach the child entities
			overlayBg.AttachChild (aboutTitle);
			overlayBg.AttachChild (aboutCellCrushTitle);
			overlayBg.AttachChild (aboutVersion);
			overlayBg.AttachChild (aboutCopyright);
			overlayBg.AttachChild (AboutCgButton);
			overlayBg.AttachChild (AboutFacebookButton);
			overlayBg.AttachChild (AboutTwitterButton);
			AttachChild (overlayBg);
			AttachChild (CloseButton);
		}

		/// <summary>
		/// These are the same button instances the constructor built and wired, exposed so code
		/// outside this layer can reach them.
		/// </summary>
		public ButtonSprite AboutCgButton { get; set; }
		public ButtonSprite AboutFacebookButton { get; set; }
		public ButtonSprite AboutTwitterButton { get; set; }
		public CloseButton CloseButton { get; set; }
	}
}
