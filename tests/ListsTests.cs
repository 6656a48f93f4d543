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
			Assert.Contains("0 * 901 Weekly fruit", open);
			Assert.Contains("F-100 Apples Elstar | 5 |", open);
			Assert.Contains("positions of Party: 1", run.Do("select ekl 1"));
			// account C-1002 has only the list for every account; the other supplier its own list
			string account = run.Do("select account 1");
			Assert.Contains("lists of Fresh Foods Ltd, account C-1002: 1", account);
			Assert.DoesNotContain("Weekly fruit", account);
			Assert.Contains("0 * 903 Dairy basics", run.Do("select supplier 1"));
			Assert.Contains("no list 7", run.Do("select ekl 7"));
		}

		[Fact]
		public void EditPageCreatesRenamesCopiesAndRemovesListsAndArticlesGoIntoLists()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open ekp4ekl");
			Assert.Contains("lists to edit of Fresh Foods Ltd: 2", run.Do("open editekl"));
			Assert.Matches(@"\d+ 905 Soup", run.Do("ekl new Soup"));
			Assert.Contains("902 Big party", run.Do("ekl rename 902 Big party"));
			Assert.Contains("Weekly fruit (1)", run.Do("ekl copy 901"));
			string removed = run.Do("ekl remove 905", "ekl remove 77");
			Assert.DoesNotContain("Soup", removed);
			Assert.Contains("no list 77", removed);
			// the copy has the positions of its list
			string copy = run.Do("open ekp4ekl", "select ekl 906");
			Assert.Contains("positions of Weekly fruit (1): 2", copy);
			// an article of the list shown into another list, twice: the quantity adds up; an article not shown is refused
			Assert.Contains("F-100 Apples Elstar | 10 |", run.Do("addtolist F-100 902", "addtolist F-100 902", "select ekl 902"));
			Assert.Contains("article not shown: X-1", run.Do("addtolist X-1 906"));
			// the other user doesn't see demo's lists
			using Run chef = new Run();
			chef.Do("login chef kitchen");
			string other = chef.Do("open ekp4ekl");
			Assert.Contains("0 * 904 Kitchen staples", other);
			Assert.DoesNotContain("Weekly fruit", other);
		}
	}
}
