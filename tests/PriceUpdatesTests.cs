using Xunit;

namespace FoodApp.Tests
{
	public class PriceUpdatesTests
	{
		[Fact]
		public void PriceUpdatesPageShowsTheChangedWatchedPricesOfTheSelectedAccount()
		{
			using Run run = new Run();
			run.Do("login demo secret", "statistics");
			string page = run.Do("open priceupdates");
			Assert.Contains("page: EKP0PrseUpdatedActivity", page);
			Assert.Contains("price updates (list -1, Fresh Foods Ltd C-1001): 2", page);
			Assert.Contains("F-100 Apples Elstar | Fresh Foods Ltd | now 2.49 € | change 8.73%", page);
			// the list price of the carrots already is their new price: the page shows them as the statistics count them
			Assert.Contains("F-200 Carrots | Fresh Foods Ltd | now 0.99 € | change -9.17%", page);
		}

		[Fact]
		public void PriceUpdatesOfASupplierInCHFAreInCHF()
		{
			using Run run = new Run();
			// chef's changed prices: Bananas of the supplier in € first, Gouda of the one in CHF
			string page = run.Do("login chef kitchen", "statistics", "open wst4wgr", "select ell 1", "open priceupdates");
			Assert.Contains("D-200 Gouda cheese | Dairy Farm Co | now 9.9 CHF | change 4.21%", page);
		}
	}
}
