/*
 * Walks the watched and updated pages: it acknowledges a change, unwatches on the watched page and
 * watches again on the assortment page, checking the counts each page shows.
 */
using Xunit;

namespace FoodApp.Tests
{
	public class WatchedTests
	{
		[Fact]
		public void WatchedAndUpdatedPagesFollowAcknowledgeUnwatchAndWatch()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string watched = run.Do("open watched");
			Assert.Contains("page: Watched4IngredientsActivity", watched);
			Assert.Contains("watched products: 3", watched);
			Assert.Contains("5002 Bananas | Orchard Growers | SO-12 | changed", watched);
			string updates = run.Do("open updates");
			Assert.Contains("updated products: 2", updates);
			// 5001 is watched but is not among the updated products.
			Assert.DoesNotContain("5001", updates);
			// acknowledging the change takes it off the updated page
			string ack = run.Do("ack 5002");
			Assert.Contains("updated products: 1", ack);
			// Only the text from the updated page's count onward is searched, so anything printed
			// before it is not counted.
			Assert.DoesNotContain("5002 Bananas", ack.Substring(ack.IndexOf("updated products")));
			string unwatch = run.Do("open watched", "unwatch 5001");
			Assert.Contains("Apples Elstar: not watched", unwatch);
			Assert.Contains("watched products: 2", unwatch);
			// watching it again on the assortment page, through that page's transaction
			string watch = run.Do("open wst4wgr", "watch F-100");
			Assert.Contains("Apples Elstar: watched", watch);
			Assert.Contains("watched products: 3", watch);
		}
	}
}
