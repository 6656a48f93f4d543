using Xunit;

namespace FoodApp.Tests
{
	public class MonitoringTests
	{
		[Fact]
		public void AlarmReadsStatisticsUpdatesTileAndAccountsAreMirrored()
		{
			using Run run = new Run();
			Assert.Contains("alarm set: every", run.Output.ToString());
			run.Do("login demo secret");
			string alarm = run.Do("alarm");
			Assert.Contains("prices: 3 watched, 2 changed", alarm);
			Assert.Contains("F-100 Apples Elstar | C-1001 | 2.29 -> 2.49 | alarm: above limit", alarm);
			Assert.Contains("F-200 Carrots | C-1001 | 1.09 -> 0.99 | alarm: below limit", alarm);
			Assert.Contains("products: 3 watched, 2 changed", alarm);
			Assert.Contains("tile: 1 price above limit +8.73%", alarm);
			Assert.Contains("tile: 2 promoted products", alarm);
			// the statistics are kept until the next refresh is due
			Assert.Contains("statistics are current", run.Do("alarm"));
			string accounts = run.Do("accounts");
			Assert.Contains("db: 1 Fresh Foods Ltd: C-1001 Main kitchen, C-1002 Canteen", accounts);
			Assert.Contains("db: 2 Dairy Farm Co: D-2001 Main kitchen", accounts);
			// accepting the new price of a basket article clears the cached statistics: the page reads them again
			string accept = run.Do("open bsp4bst", "reportaccept F-100");
			Assert.Contains("C-1001 | 2.29 -> 2.49 | limit 5%", accept);
			Assert.Contains("prices: 3 watched, 1 changed", accept);
		}

		[Fact]
		public void WithoutSignInTheAlarmReadsNothingAndUnknownArticleHasNoRows()
		{
			using Run run = new Run();
			string alarm = run.Do("alarm");
			Assert.Contains("prices: (not read)", alarm);
			Assert.DoesNotContain("tile:", alarm);
			run.Do("login chef kitchen");
			Assert.Contains("article not found: X-999", run.Do("reportrows X-999"));
		}
	}
}
