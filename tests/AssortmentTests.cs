/*
 * Drives the app with text commands through a Run and checks the text that Do returns for the
 * assortment page: sign-in comes first, then goods groups are chosen by position, articles are
 * paged, search and suggestions run, the supplier changes, and the supplier list is refilled on
 * each sign-in.
 */
using Xunit;

namespace FoodApp.Tests
{
	public class AssortmentTests
	{
		[Fact]
		public void BrowsesTheGoodsGroupsOfTheSelectedSupplierAndPagesTheirArticles()
		{
			using Run run = new Run();
			// Before sign-in the sign-in page is on screen, so a command of the assortment page is
			// refused with an error naming both pages.
			Assert.Contains("error: this command is for WST4WGRActivity, but LoginActivity2 is on screen", run.Do("artsearch matjes"));
			string signin = run.Do("login demo secret", "suppliers");
			Assert.Contains("suppliers: 2", signin);
			Assert.Contains("* 1 Fresh Foods Ltd | account 11 C-1001 Main kitchen | accounts 2", signin);
			string page = run.Do("open wst4wgr");
			Assert.Contains("page: WST4WGRActivity", page);
			Assert.Contains("assortment: Fresh assortment", page);
			// The leading "*" marks the selected entry; position 0 is "All groups", which counts
			// all 3 articles of the supplier.
			Assert.Contains("* group 0 All groups | 3 articles", page);
			Assert.Contains("group 2 Vegetables | 1 articles", page);
			// A page holds two articles here, so 3 articles show as 1-2 on the first page.
			Assert.Contains("articles 1-2 of 3:", page);
			Assert.Contains("F-101 Bananas | kg | 1.79 €", page);
			string group = run.Do("select wgr 2");
			Assert.Contains("* group 2 Vegetables", group);
			Assert.Contains("F-200 Carrots | kg | 0.99 €", group);
			Assert.DoesNotContain("Bananas", group);
			// back to all groups (sent by position), then the second page, which the page's list adds to the first, and no third
			string more = run.Do("select wgr 0", "more");
			// The second page holds the third article, 3-3, and the list keeps the first page's
			// rows above it; stripping "\r" lets the multi-line text match whatever the line
			// ending.
			Assert.Contains("articles 3-3 of 3:\n  F-100 Apples Elstar | kg | 2.49 €\n  F-101 Bananas | kg | 1.79 €\n  F-200 Carrots", more.Replace("\r", ""));
			// With 3 of 3 shown, a further "more" gives no third page.
			Assert.Contains("no more articles (3 of 3)", run.Do("more"));
		}

		[Fact]
		public void ASearchOrAnotherSupplierRefreshesTheListsAndSuggestionsFollowTheSupplier()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open wst4wgr");
			string none = run.Do("artsearch zzz");
			Assert.Contains("* group 0 All groups | 0 articles", none);
			// An empty result shows as the range 1-0 of 0.
			Assert.Contains("articles 1-0 of 0:", none);
			Assert.Contains("suggestions for 'app': Apples Elstar, Organic apples", run.Do("suggest app"));
			Assert.Contains("suggestions for 'gouda': none", run.Do("suggest gouda"));
			// Selecting supplier position 1 switches to the second supplier, its account and its
			// assortment, whose groups differ.
			string dairy = run.Do("select ell 1");
			Assert.Contains("supplier: Dairy Farm Co | account: D-2001 | assortment: Dairy assortment", dairy);
			Assert.Contains("group 2 Cheese", dairy);
			// the same text is not asked again, so a new one
			Assert.Contains("suggestions for 'goud': Gouda cheese", run.Do("suggest goud"));
			Assert.Contains("* 2 Dairy Farm Co | account 21 D-2001", run.Do("suppliers"));
		}

		[Fact]
		public void TheSuppliersComeBackWithEverySignIn()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open wst4wgr", "logout");
			// After logout the supplier list is empty; signing in as another user fills it again.
			Assert.Contains("suppliers: 0", run.Do("suppliers"));
			string again = run.Do("login chef kitchen", "suppliers");
			Assert.Contains("suppliers: 2", again);
			Assert.Contains("2 Dairy Farm Co", again);
		}
	}
}
