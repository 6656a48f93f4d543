using Xunit;

namespace FoodApp.Tests
{
	public class ListsTests
	{
		[Fact]
		public void ListsPageShowsTheListsOfSupplierAndAccountAndTheSelectedListsPositions()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string open = run.Do("open ekp4ekl");
			Assert.Contains("page: EKP4EKLActivity", open);
			// the highest sort first, as the app numbers lists and positions
			Assert.Contains("0 * 902 Party\n  1   901 Weekly fruit", open);
			Assert.Contains("positions of Weekly fruit: 2\n  F-200 Carrots | 10 |", run.Do("select ekl 1"));
			// account C-1002 has only the list for every account; the other supplier its own list
			string account = run.Do("select account 1");
			Assert.Contains("lists of Fresh Foods Ltd, account C-1002: 1", account);
			Assert.DoesNotContain("Weekly fruit", account);
			Assert.Contains("0 * 903 Dairy basics", run.Do("select supplier 1"));
		}

		[Fact]
		public void EditPageCreatesRenamesCopiesAndRemovesListsAndArticlesGoIntoLists()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			Assert.Contains("lists to edit of Fresh Foods Ltd: 2", run.Do("open editekl"));
			// a new list goes on top, a copy after its list
			Assert.Contains("0 905 Soup", run.Do("ekl new Soup"));
			Assert.Contains("902 Big party", run.Do("ekl rename 902 Big party"));
			Assert.Contains("2 901 Weekly fruit\n  3 906 Weekly fruit (1)", run.Do("ekl copy 901"));
			Assert.DoesNotContain("Soup", run.Do("ekl remove 905"));
			Assert.Contains("positions of Weekly fruit (1): 2", run.Do("open ekp4ekl", "select ekl 906"));
			// an article of the page on screen (not of the list shown before) goes into a list, after its positions
			Assert.Contains("F-300 Organic apples | 2 | 3.29 €\n  F-100 Apples Elstar | 1 |", run.Do("open wst4wgr", "addtolist F-100 902", "open ekp4ekl", "select ekl 902"));
		}
	}
}
