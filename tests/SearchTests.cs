using Xunit;

namespace FoodApp.Tests
{
	public class SearchTests
	{
		[Fact]
		public void ArticleSearchShowsHitsFiltersAndCountOrTheNoResultText()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string apple = run.Do("search apple");
			Assert.Contains("1001 Apples Elstar | Fresh Foods Ltd | 2.49 €/kg", apple);
			Assert.Contains("1004 Organic apples | Fresh Foods Ltd | 3.29 €/kg", apple);
			Assert.DoesNotContain("Bananas", apple);
			Assert.Contains("brands: Sunny Orchard, Green Valley", apple);
			Assert.Contains("goods groups: Fruit, Organic fruit", apple);
			Assert.Contains("status: 2 articles found in the extended search.", apple);
			// every word must match: supplier name word plus goods group
			Assert.Contains("2003 Gouda cheese", run.Do("search dairy cheese"));
			Assert.Contains("No articles found for \"zzzz\".", run.Do("search zzzz"));
			Assert.Contains("search not started", run.Do("search ab"));
		}

		[Fact]
		public void ExtendedSearchPageNarrowsTheHitsByTheChosenFilter()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			Assert.Contains("page: WST4SearchActivity", run.Do("open wst4search"));
			Assert.Contains("status: 2 articles found", run.Do("xsearch apple"));
			string brand = run.Do("xfilter lrz 2");
			Assert.Contains("1004 Organic apples", brand);
			Assert.DoesNotContain("Apples Elstar", brand);
			Assert.Contains("status: 1 article found in the extended search.", brand);
			string group = run.Do("xsearch milk", "xfilter wgr 1");
			Assert.Contains("2002 Skimmed milk 1 l | Dairy Farm Co", group);
			Assert.Contains("goods groups: Milk", group);
		}

		[Fact]
		public void AFailedSearchMarksTheArticleSearchDown()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			run.Host.Platform.Online = false;
			run.Do("search apple");
			run.Host.Platform.Online = true;
			Assert.Contains("search not started (article search marked down)", run.Do("search apple"));
		}
	}
}
