/*
 * Reaches the menu through Jobs.AtMenu, opens each panel with Jobs.Press, and taps the panel's own
 * buttons. It then checks which parts are visible, the saved settings, the audio volumes, and the
 * console lines that report the activities started. Buttons inside a panel are tapped with a plain
 * Tap, and a scene change is awaited only where Play is used.
 */
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Shared;
using WeldeLor.Entity;
using WeldeLor.Entity.Sprite;
using Xunit;

namespace CellCrush.Tests
{
	// The menu's jobs, tapped through its own buttons.
	public class MenuJobTests
	{
		[Fact]
		public void PlayLoadsTheTutorialFirstAndANormalGameAfter()
		{
			// Each play count gets a fresh host: with 0 the first game is the tutorial and the
			// count becomes 1; with 1 it is a normal game and the count becomes 2.
			foreach (int playTimes in new[] { 0, 1 })
			{
				DataManager.SavePlayTimes(playTimes);
				DataManager.SaveHasSavedGame(false);
				using (var host = Jobs.AtMenu())
				{
					var game = Jobs.Play(host);
					Assert.Equal(playTimes + 1, DataManager.LoadPlayTimes());
					Assert.Equal(playTimes == 0, game.IsTutorialMode);
				}
			}
		}

		[Fact]
		public void OptionsToggleAndSaveSoundAndMusicRateShareAndClose()
		{
			DataManager.SaveIsSoundOn(true);
			DataManager.SaveIsMusicOn(true);
			DataManager.SaveIsGameRated(false);
			DataManager.SavePlayTimes(5);
			DataManager.SaveHasSavedGame(false);
			using (var host = Jobs.AtMenu())
			{
				var options = GameHost.Field<OptionsLayer>(Jobs.Current<MenuScene>(), "optionsLayer");
				Jobs.Press(host, "optionsButton");

				// One tap on each button turns it off: its volume drops to 0 and the setting is
				// saved as off, and a second tap brings back 1 and on.
				host.Tap(options.SoundButton);
				host.Tap(options.MusicButton);
				Assert.Equal(0f, SoundEffect.MasterVolume);
				Assert.Equal(0f, MediaPlayer.Volume);
				Assert.False(DataManager.LoadIsSoundOn() || DataManager.LoadIsMusicOn());
				host.Tap(options.SoundButton);
				host.Tap(options.MusicButton);
				Assert.Equal(1f, SoundEffect.MasterVolume);
				Assert.Equal(1f, MediaPlayer.Volume);
				Assert.True(DataManager.LoadIsSoundOn() && DataManager.LoadIsMusicOn());

				string rate = Jobs.Output(() => host.Tap(options.RateButton));
				Assert.Contains(Jobs.View("market://details?id=" + Jobs.Package), rate);
				// Rating opens the store page and also saves the game as rated.
				Assert.True(DataManager.LoadIsGameRated());
				string share = Jobs.Output(() => host.Tap(options.ShareButton));
				Assert.Contains("StartActivity: action=android.intent.action.SEND type=text/plain extra=", share);
				Assert.Contains(Jobs.Package, share);

				host.Tap(options.CloseButton);
				// Close takes the options layer off the menu scene; the Play that follows checks
				// the menu still responds.
				Assert.Null(options.Parent);
				Jobs.Play(host);
			}
		}

		[Fact]
		public void HelpShowsOneTopicAtATimeAndItsTutorialButtonStartsTheTutorial()
		{
			DataManager.SavePlayTimes(7);
			DataManager.SaveHasSavedGame(false);
			using (var host = Jobs.AtMenu())
			{
				var help = GameHost.Field<HelpLayer>(Jobs.Current<MenuScene>(), "helpLayer");
				var infos = GameHost.Field<Sprite[]>(help, "infos");
				Jobs.Press(host, "helpButton");

				var topics = new[] { help.MechanicsButton, help.SkillsButton, help.ScoringButton, help.CellPointsButton };
				for (int i = 0; i < topics.Length; i++)
				{
					host.Tap(topics[i]);
					// After topic i is tapped, infos[i] must be the only visible one, so the topic
					// order above matches the order of infos.
					Assert.Equal(new[] { i }, Enumerable.Range(0, infos.Length).Where(k => infos[k].IsVisible));
				}

				// The help panel's tutorial button leads to the tutorial even with a play count of
				// 7.
				var game = Jobs.Play(host, help.TutorialButton);
				Assert.True(game.IsTutorialMode);
			}
		}

		[Fact]
		public void AboutLinksOpenTheirPagesAndCloseReturnsToTheMenu()
		{
			using (var host = Jobs.AtMenu())
			{
				var menu = Jobs.Current<MenuScene>();
				var about = GameHost.Field<AboutLayer>(menu, "aboutLayer");
				Jobs.Press(host, "aboutButton");

				string links = Jobs.Output(() =>
				{
					host.Tap(about.AboutCgButton);
					host.Tap(about.AboutFacebookButton);
					host.Tap(about.AboutTwitterButton);
				});
				Assert.Contains(Jobs.View("http://www.studio.example/"), links);
				Assert.Contains(Jobs.View("https://www.facebook.com/examplegame/"), links);
				Assert.Contains(Jobs.View("http://www.twitter.com/examplestudio"), links);

				host.Tap(about.CloseButton);
				Assert.Null(about.Parent);
				Assert.True(GameHost.Field<Entity>(menu, "menuLayer").IsVisible);
				Jobs.Press(host, "aboutButton");
				// Opening About again attaches the same layer instance to the menu, so closing it
				// did not discard it.
				Assert.Same(menu, about.Parent);
			}
		}
	}
}
