using Shared;
using Xunit;

namespace CellCrush.Tests
{
	public class StartTests
	{
		[Fact]
		public void SplashLoadsToTheMenuAndCountsAnOpen()
		{
			int openTimes = DataManager.LoadOpenTimes();
			using (var host = new GameHost())
			{
				Assert.Equal(openTimes + 1, DataManager.LoadOpenTimes());
				Assert.Equal(SceneType.Splash, host.CurrentSceneType);
				host.StepUntil(() => host.CurrentSceneType == SceneType.Menu);
			}
		}
	}
}
