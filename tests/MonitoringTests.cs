using Xunit;

namespace FoodApp.Tests
{
	public class MonitoringTests
	{
		[Fact]
		public void AlarmRefreshesStatisticsInTheBackgroundAndAcceptedPricesLeaveThem()
		{
			using Run run = new Run();
			Assert.Contains("alarm set: every", run.Output.ToString());
			run.Do("login demo secret");
			string alarm = run.Do("alarm");
			Assert.Contains("tile: 1 price above limit +8.73% | F-100 - Apples Elstar", alarm);
			Assert.Contains("tile: 1 price below limit -9.17% | F-200 - Carrots", alarm);
			Assert.Contains("tile: 2 promoted products", alarm);
			Assert.Contains("prices: 3 watched, 2 changed | lists: 901 (2)", alarm);
			Assert.Contains("F-100 Apples Elstar | C-1001 | 2.29 -> 2.49", alarm);
			Assert.Contains("products: 3 watched, 2 changed", alarm);
			// the statistics are kept until the next refresh is due
			Assert.Contains("statistics are current", run.Do("alarm"));
			string accounts = run.Do("accounts");
			Assert.Contains("db: 1 Fresh Foods Ltd: C-1001 Main kitchen, C-1002 Canteen", accounts);
			Assert.Contains("db: 2 Dairy Farm Co: D-2001 Main kitchen", accounts);
			// accepting the new price on the assortment page: the page reads the watch again, the statistics are read again
			string accept = run.Do("open wst4wgr", "reportaccept F-100");
			Assert.Contains("C-1001 | 2.49 -> 2.49 | limit 5%", accept);
			Assert.Contains("prices: 3 watched, 1 changed | lists: 901 (1)", accept);
		}

		[Fact]
		public void PriceWatchesStartTakeALimitAndStopOnThePageShowingTheArticle()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open wst4wgr", "reportwatch F-100 C-1002", "reportlimit F-100 C-1002 7", "reportunwatch F-100 C-1001");
			string rows = run.Do("reportrows F-100");
			Assert.Contains("C-1002 | 2.49 -> 2.49 | limit 7%", rows);
			Assert.Contains("C-1001 | not watched", rows);
			// an article of the next page after one of the first: its rows come back through that page
			Assert.Contains("C-1001 | 1.09 -> 0.99 | limit 5%", run.Do("open bsp4bst", "reportrows F-200"));
		}

		[Fact]
		public void ANetworkChangeReachesTheConnectivityReceiverWhichRefreshesTheStatistics()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			Assert.Contains("tile: 1 price above limit +8.73% | F-100 - Apples Elstar", run.Do("network on"));
		}

		[Fact]
		public void WithoutSignInTheAlarmReadsNothing()
		{
			using Run run = new Run();
			string alarm = run.Do("alarm");
			Assert.Contains("prices: (not read)", alarm);
			Assert.DoesNotContain("tile:", alarm);
		}
	}
}
