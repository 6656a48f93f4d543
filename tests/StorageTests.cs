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
			Assert.Contains("locations: 0 All storage places*  1 Cold store  2 Dry store", open);
			Assert.Contains("positions 0-6 of 6:", open);
			string lgo = run.Do("select lgo 1");
			Assert.Contains("areas: 0 All bins*  1 No bin  2 Chiller A  3 Chiller B", lgo);
			Assert.Contains("positions 0-4 of 4:", lgo);
			string lgb = run.Do("select lgb 3");
			Assert.Contains("positions 0-2 of 2:", lgb);
			Assert.DoesNotContain("Apples", lgb);
			string set = run.Do("setlgp 543 30");
			Assert.Contains("[543] Whole milk 1 l | qty 30 | Cold store / Chiller B", set);
		}

		[Fact]
		public void FiltersForShelfSupplierAndTextAndTheAreaOfALeftLocationIsDropped()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open lgp4lgb", "select lgo 1", "select lgb 2");
			// the area picked under the cold store is no area of the dry store: all its areas, not none
			string moved = run.Do("select lgo 2");
			Assert.Contains("areas: 0 All bins*  1 No bin  2 Rack 1", moved);
			Assert.Contains("positions 0-2 of 2:", moved);
			string noShelf = run.Do("select lgs 1");
			Assert.Contains("positions 0-1 of 1:", noShelf);
			Assert.Contains("[546] Organic apples", noShelf);
			string all = run.Do("select lgo 0", "select lgs 0", "select lgplif 2");
			Assert.Contains("accounts: 0 D-2001*", all);
			Assert.Contains("positions 0-2 of 2:", all);
			Assert.Contains("Gouda cheese", all);
			string text = run.Do("select lgplif 0", "lgp search apple");
			Assert.Contains("positions 0-2 of 2 for 'apple':", text);
		}

		[Fact]
		public void UnknownEntriesAndPositionsChangeNothing()
		{
			using Run run = new Run();
			Assert.Contains("the storage page is not open", run.Do("login demo secret", "select lgo 1"));
			run.Do("open lgp4lgb");
			Assert.Contains("no lgo 9", run.Do("select lgo 9"));
			Assert.Contains("usage: setlgp", run.Do("setlgp 999 5"));
			// a quantity that doesn't parse is taken as 0 by the app
			string zero = run.Do("setlgp 541 x");
			Assert.Contains("[541] Apples Elstar | qty 0", zero);
			Assert.Contains("[542] Bananas | qty 6", zero);
		}
	}
}
