using Xunit;

namespace FoodApp.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void SettingsAreKeptAndTakeEffect()
		{
			string dir;
			using (Run run = new Run())
			{
				dir = run.DataDir;
				Assert.Contains("catalogue search False", run.Do("set pref_Search_PRD_PRINS_Too false"));
				Assert.Contains("monitor factor 4", run.Do("set pref_MonitorIntervalFactor_132 4"));
			}
			using Run again = new Run(dir);
			string after = again.Do("settings");
			Assert.Contains("pref_Search_PRD_PRINS_Too = False", after);
			Assert.Contains("catalogue search False, article search True", after);
			Assert.Contains("monitor factor 4", after);
		}

		[Fact]
		public void AnUnknownMonitorFactorFallsBackToOne()
		{
			using Run run = new Run();
			Assert.Contains("monitor factor 1", run.Do("set pref_MonitorIntervalFactor_132 3"));
		}
	}
}
