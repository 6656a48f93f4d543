/*
 * Drives the storage page: filters by location, area, supplier and text, paging of 100 rows at a
 * time, and quantity changes on listed rows.
 */
using Xunit;

namespace FoodApp.Tests
{
	public class StorageTests
	{
		[Fact]
		public void StoragePageFiltersByLocationAndAreaAndChangesAQuantity()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string open = run.Do("open lgp4lgb");
			Assert.Contains("page: LGP4LGBActivity", open);
			Assert.Contains("locations: 0 All storage places*  1 Cold store  2 Dry store  3 Freezer", open);
			// There are 107 positions in all, and the first page shows rows 0 to 100.
			Assert.Contains("positions 0-100 of 107:", open);
			string lgo = run.Do("select lgo 1");
			// Picking location 1 brings its own area list and narrows the positions to 4.
			Assert.Contains("areas: 0 All bins*  1 No bin  2 Chiller A  3 Chiller B", lgo);
			Assert.Contains("positions 0-4 of 4:", lgo);
			string lgb = run.Do("select lgb 3");
			Assert.Contains("positions 0-2 of 2:", lgb);
			Assert.DoesNotContain("Apples", lgb);
			string set = run.Do("setlgp 543 30");
			Assert.Contains("[543] Whole milk 1 l | qty 30 | Cold store / Chiller B", set);
		}

		[Fact]
		public void ANewLocationClearsTheAreaAndSupplierAndTextFilter()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open lgp4lgb", "select lgo 1");
			// Area 1 of location 1 holds no positions.
			Assert.Contains("positions 0-0 of 0:", run.Do("select lgb 1"));
			// all storage places have no areas to choose from: the area chosen before is no filter any more
			Assert.Contains("positions 0-100 of 107:", run.Do("select lgo 0"));
			// Supplier 2 has one account, which is preselected, and two positions.
			string lif = run.Do("select lgplif 2");
			Assert.Contains("accounts: 0 D-2001*", lif);
			Assert.Contains("positions 0-2 of 2:", lif);
			Assert.Contains("Gouda cheese", lif);
			Assert.Contains("positions 0-2 of 2 for 'apple':", run.Do("select lgplif 0", "lgp search apple"));
		}

		[Fact]
		public void ARefreshOnTheSecondPageStartsAgainAtTheFirstRow()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open lgp4lgb", "select lgo 3");
			// Location 3 holds 101 positions, so the next page brings only the last one.
			Assert.Contains("101. [647] Carrots | qty 1", run.Do("lgp next"));
			// the app empties its list before a refresh and pages down from the first page only
			string refresh = run.Do("lgp refresh").Replace("\r", "");
			Assert.Contains("positions 0-100 of 101:\n  1. [547] Carrots", refresh);
			Assert.DoesNotContain("[647]", refresh);
			// The quantity set between the two next pages is still shown on row 101 by the second
			// one.
			Assert.Contains("101. [647] Carrots | qty 7", run.Do("lgp next", "setlgp 101 7", "lgp next"));
		}

		[Fact]
		public void TheNextPageAddsToThePagesListAndItsRowsCanBeChanged()
		{
			using Run run = new Run();
			string next = run.Do("login demo secret", "open lgp4lgb", "select lgo 3", "lgp next");
			Assert.Contains("1. [547] Carrots | qty 1", next);
			Assert.Contains("5. [551] Carrots | qty 9", run.Do("setlgp 5 9"));
		}

		[Fact]
		public void AQuantityThatDoesNotParseIsTakenAsZero()
		{
			using Run run = new Run();
			string zero = run.Do("login demo secret", "open lgp4lgb", "setlgp 541 x");
			// x does not parse, so row 541 gets 0, while row 542 next to it keeps its 6.
			Assert.Contains("[541] Apples Elstar | qty 0", zero);
			Assert.Contains("[542] Bananas | qty 6", zero);
		}
	}
}
