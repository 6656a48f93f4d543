/*
 * Covers the search on the assortment page, the extended search page with its supplier order,
 * alternatives and filters, and a search that fails while offline.
 */
using Xunit;

namespace FoodApp.Tests
{
	public class SearchTests
	{
		[Fact]
		public void MainPageSearchShowsTheFirstHitAndPointsToTheExtendedSearch()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open wst4wgr");
			string apple = run.Do("search apple");
			Assert.Contains("1001 Apples Elstar | Fresh Foods Ltd | 2.49 €/kg", apple);
			// Only the first hit is listed on the page; the status counts both apple articles of
			// the extended search.
			Assert.DoesNotContain("1004 Organic apples", apple);
			Assert.Contains("status: 2 articles found in the extended search.", apple);
			string cheese = run.Do("search cheese");
			Assert.Contains("No articles found for \"cheese\" in this product group.", cheese);
			Assert.Contains("The extended search found more articles. Tap to show them.", cheese);
			Assert.Contains("2003 Gouda cheese | Dairy Farm Co", cheese);
		}

		[Fact]
		public void ExtendedSearchPutsThePagesSupplierFirstAndFindsAlternatives()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			Assert.Contains("page: WST4SearchActivity", run.Do("open wst4search 1"));
			// Carriage returns are dropped so the pattern can span lines; the page's supplier has
			// to come before the other one.
			Assert.Matches("\\[Dairy Farm Co\\](.|\\n)*\\[Fresh Foods Ltd\\]", run.Do("xsearch 4000").Replace("\r", ""));
			string alternatives = run.Do("xalt 2002");
			Assert.Contains("2001 Whole milk 1 l", alternatives);
			Assert.DoesNotContain("Gouda", alternatives);
			Assert.Contains("status: 1 article found in the extended search.", alternatives);
			Assert.Contains("No articles found for \"zzzz\".", run.Do("xsearch zzzz"));
		}

		[Fact]
		public void ExtendedSearchPageNarrowsTheHitsByTheChosenFilter()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open wst4search");
			run.Do("xsearch apple");
			// Brand 2 has no hit among the apples, while brand 1 keeps one.
			Assert.Contains("no brand 2", run.Do("xfilter lrz 2"));
			string brand = run.Do("xfilter lrz 1");
			Assert.Contains("1004 Organic apples", brand);
			Assert.DoesNotContain("Apples Elstar", brand);
			Assert.Contains("status: 1 article found in the extended search.", brand);
		}

		[Fact]
		public void AFailedSearchMarksTheArticleSearchDown()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			// The host is offline for one search only: back online, the next search still reports
			// the article search as marked down and lists nothing.
			run.Host.Platform.Online = false;
			run.Do("open wst4wgr", "search apple");
			run.Host.Platform.Online = true;
			string again = run.Do("search apple");
			Assert.Contains("article search (marked down):", again);
			Assert.DoesNotContain("1001 Apples Elstar", again);
		}
	}
}
