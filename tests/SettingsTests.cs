/*
 * Sets preferences through the host and reads them back, either in the same run or in a new Run on
 * the same data folder.
 */
using Xunit;

namespace FoodApp.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void TheAppTakesTheSettingsAtTheNextStart()
		{
			string dir;
			using (Run run = new Run())
			{
				dir = run.DataDir;
				run.Do("set pref_Search_PRD_PRINS_Too false", "set pref_MonitorIntervalFactor_132 4");
			}
			using Run again = new Run(dir);
			string after = again.Do("settings");
			Assert.Contains("catalogue search False, article search True", after);
			Assert.Contains("monitor factor 4", after);
		}

		[Fact]
		public void AValueTheAppCannotTakeIsNotKept()
		{
			using Run run = new Run();
			run.Do("set pref_MonitorIntervalFactor_132 4");
			// abc cannot be read as a factor, so the 4 set before stays.
			Assert.Contains("pref_MonitorIntervalFactor_132 = 4", run.Do("set pref_MonitorIntervalFactor_132 abc", "settings"));
		}

		[Fact]
		public void AnUnknownMonitorFactorFallsBackToOne()
		{
			using Run run = new Run();
			// 3 is not a factor the app knows, so the app shows 1.
			Assert.Contains("monitor factor 1", run.Do("set pref_MonitorIntervalFactor_132 3"));
		}
	}
}
