using Xunit;

namespace FoodApp.Tests
{
	public class BasketTests
	{
		[Fact]
		public void BasketPageShowsThePositionsAndFollowsTheArticleMenu()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string open = run.Do("open bsp4bst");
			Assert.Contains("page: BSP4BSTDetailsActivity", open);
			Assert.Contains("basket 7001: Fresh Foods Ltd / C-1001, 2 positions, sum 19.860 €", open);
			Assert.Contains("pos 8001: F-100 Apples Elstar | 4 kg x 2.49 = 9.96", open);
			Assert.Contains("pos 8002: F-200 Carrots | 10 kg x 0.99 = 9.90 | note: washed", open);
			// articles go into the basket through the swipe actions of the page on screen, here the assortment page
			run.Do("open wst4wgr");
			Assert.Contains("F-101 Bananas | 3 kg x 1.79 = 5.37", run.Do("tobasket F-101 3"));
			Assert.Contains("F-100 Apples Elstar | 5 kg x 2.49 = 12.45", run.Do("tobasket F-100"));
			Assert.Contains("F-100 Apples Elstar | 6 kg x 2.49 = 14.94 | note: ripe", run.Do("open bsp4bst", "setqty 8001 6", "note 8001 ripe"));
			string removed = run.Do("remove F-200");
			Assert.Contains("2 positions, sum 20.310 €", removed);
			Assert.DoesNotContain("Carrots", removed);
			Assert.Contains("1 positions", run.Do("setqty F-101 0"));
		}

		[Fact]
		public void QuickOrderFindsAGtinOnlyWithAValidCheckDigitAndTheColdStoreFindsTheSearchAgain()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open bsp4bst");
			Assert.Contains("quick order 4000000000020: position 8004", run.Do("quickorder 4000000000020"));
			Assert.Contains("pos 8004: F-101 Bananas | 2 kg", run.Do("quickorder f-101"));
			// Organic apples' stored GTIN has a wrong check digit: the app sends it as text, not as a GTIN
			string wrong = run.Do("quickorder 4000000000048");
			Assert.Contains("No article found for \"4000000000048\"", wrong);
			Assert.DoesNotContain("Organic apples", wrong);
			Assert.Contains("No article found for \"4000000000075\"", run.Do("quickorder 4000000000075"));
			// the app's quick-order history in wst.db names the article of the search
			Assert.Contains("4000000000020 -> F-101 Bananas | 1", run.Do("open coldstore", "record 4000000000020"));
		}

		[Fact]
		public void BasketPageFollowsTheSupplierChosenOnTheAssortmentPage()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open bsp4bst", "open wst4wgr", "select ell 1");
			// another supplier's article is not on this assortment page
			Assert.Contains("article F-100 is not in the list of the page on screen (WST4WGRActivity)", run.Do("tobasket F-100"));
			string dairy = run.Do("open bsp4bst", "quickorder D-200");
			Assert.Contains("basket 7003: Dairy Farm Co / D-2001, 0 positions", dairy);
			Assert.Contains("D-200 Gouda cheese | 1 kg x 9.90 = 9.90", dairy);
			// the supplier's currency is CHF: the basket's sum counts its position, in CHF
			Assert.Contains("1 positions, sum 9.900 CHF", dairy);
		}
	}
}
