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
			Assert.Contains("basket 7001: Fresh Foods Ltd / C-1001, 2 positions, sum 19.86 €", open);
			Assert.Contains("pos 8001: F-100 Apples Elstar | 4 kg x 2.49 = 9.96", open);
			Assert.Contains("pos 8002: F-200 Carrots | 10 kg x 0.99 = 9.90 | note: washed", open);
			run.Do("search Bananas");
			Assert.Contains("F-101 Bananas | 3 kg x 1.79 = 5.37", run.Do("tobasket F-101 3"));
			Assert.Contains("F-100 Apples Elstar | 5 kg x 2.49 = 12.45", run.Do("tobasket F-100"));
			Assert.Contains("F-100 Apples Elstar | 6 kg x 2.49 = 14.94 | note: ripe", run.Do("setqty 8001 6", "note 8001 ripe"));
			string removed = run.Do("remove F-200");
			Assert.Contains("2 positions, sum 20.31 €", removed);
			Assert.DoesNotContain("Carrots", removed);
			Assert.Contains("1 positions", run.Do("setqty F-101 0"));
			Assert.Contains("article D-100 is neither in the basket nor in a loaded article list", run.Do("tobasket D-100 1"));
		}

		[Fact]
		public void QuickOrderAddsTheSupplierArticleByGtinOrNumberAndKeepsTheSearchInWstDb()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open bsp4bst");
			string first = run.Do("quickorder 4000000000024");
			Assert.Contains("quick order 4000000000024: position 8004", first);
			Assert.Contains("pos 8004: F-101 Bananas | 1 kg x 1.79 = 1.79", first);
			Assert.Contains("wst.db history: 4000000000024 -> F-101 Bananas", first);
			Assert.Contains("pos 8004: F-101 Bananas | 3 kg", run.Do("quickorder 4000000000024", "quickorder f-101"));
			// an unknown GTIN and another supplier's article add nothing
			string unknown = run.Do("quickorder 4999999999999");
			Assert.Contains("No article found for \"4999999999999\"", unknown);
			Assert.Contains("3 positions, sum 25.23 €", unknown);
			Assert.DoesNotContain("history: 4999999999999", unknown);
			string other = run.Do("quickorder 4000000000079");
			Assert.Contains("No article found for \"4000000000079\"", other);
			Assert.DoesNotContain("Gouda", other);
		}

		[Fact]
		public void EachUserHasOwnBasketsAndAnotherUsersChangesDontReachThem()
		{
			using Run run = new Run();
			run.Do("login chef kitchen");
			string chef = run.Do("open bsp4bst", "quickorder 4000000000017", "baskets");
			Assert.Contains("basket 7003: Fresh Foods Ltd / C-1001, 1 positions, sum 2.49 €", chef);
			Assert.DoesNotContain("basket 7001", chef);
			Assert.Contains("no basket 7001", run.Do("open bsp4bst 7001"));
			run.Do("logout", "login demo secret");
			string demo = run.Do("open bsp4bst");
			Assert.Contains("basket 7001: Fresh Foods Ltd / C-1001, 2 positions, sum 19.86 €", demo);
			Assert.Contains("pos 8001: F-100 Apples Elstar | 4 kg", demo);
		}
	}
}
