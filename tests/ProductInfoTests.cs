/*
 * Checks that product info is fetched from the server once and then read from prdx.db in the
 * reused data folder. Each Run(dir) restarts the host on the same folder. The server console's
 * count of product XML sends tells a server fetch apart from a cache read.
 */
using System.Text.RegularExpressions;
using android.content;
using com.selriro.brarivan.cloud.db;
using Xunit;

namespace FoodApp.Tests
{
	public class ProductInfoTests
	{
		[Fact]
		public void ProductInfoComesFromServerThenFromLocalCacheUntilCleanedUp()
		{
			using ServerConsole server = new ServerConsole();
			string dir;
			using (Run run = new Run())
			{
				dir = run.DataDir;
				string first = run.Do("login demo secret", "productinfo F-100");
				Assert.Contains("F-100 Apples Elstar: product 5001", first);
				Assert.Contains("allergens: Sulphites (traces)", first);
				Assert.Contains("additives: E220 Sulphur dioxide (Preservative)", first);
			}
			// started again: the product comes from prdx.db, without asking the server
			using (Run run = new Run(dir))
			{
				Assert.Contains("F-100 Apples Elstar: product 5001", run.Do("productinfo F-100"));
				// Still only one send: this run, not even signed in, read the product from the
				// cache.
				Assert.Single(Regex.Matches(server.ToString(), "product XML 5001 sent"));
				Assert.Contains("service's answer: service woken up.", run.Do("prdx wakeup"));
				run.Do("prdx cleanup 0");
			}
			// the cleanup emptied prdx.db: the server is asked again, and the app sends the statistics with the next sign-in
			using (Run run = new Run(dir))
			{
				Assert.DoesNotContain("statistics", run.Do("productinfo F-100", "login demo secret"));
			}
			Assert.Equal(2, Regex.Matches(server.ToString(), "product XML 5001 sent").Count);
			// A dot does not match a line break without Singleline, hence (.|\n)* to cross lines.
			Assert.Matches("device statistics with the sign-in of demo: (.|\\n)*statistics.count=0;", server.ToString());
		}

		[Fact]
		public void AnExpiredProductIsFetchedAgainAndStoredFresh()
		{
			using ServerConsole server = new ServerConsole();
			string dir;
			using (Run run = new Run())
			{
				dir = run.DataDir;
				run.Do("login demo secret", "productinfo F-100");
				// An stmp of 0 and an XML with no allergens are written straight into the cached
				// row, so the allergens come back only if the next run fetches and stores the
				// product again.
				ContentValues stale = new ContentValues();
				stale.put("stmp", 0L);
				stale.put("xml", "<prdx erzId=\"701\" picId=\"7001\"><allergens></allergens><additives></additives></prdx>");
				new PRDXDBHelper(run.Host.App).WritableDatabase.update("prdx", stale, "_id=?", new[] { "5001" });
			}
			// expired: fetched again with the next search, and stored
			using (Run run = new Run(dir))
			{
				run.Do("login demo secret", "productinfo F-100");
			}
			using (Run run = new Run(dir))
			{
				Assert.Contains("allergens: Sulphites (traces)", run.Do("productinfo F-100"));
			}
			Assert.Equal(2, Regex.Matches(server.ToString(), "product XML 5001 sent").Count);
		}
	}
}
