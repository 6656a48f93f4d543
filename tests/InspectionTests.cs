using Xunit;

namespace FoodApp.Tests
{
	public class InspectionTests
	{
		[Fact]
		public void InspectionItemsComplaintsAndTestProtocolAreFiledByTheServer()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string search = run.Do("fisearch milk");
			Assert.Contains("page: WST4MNCActivity", search);
			Assert.Contains("D-101 Skimmed milk 1 l | Dairy Farm Co | allergens: Milk | additives: E407", search);
			Assert.Contains("has been added", run.Do("fiadd D-100 Main"));
			string items = run.Do("open bsp4mnc");
			// the server grants no food-inspection subscription: the page opens and recommends it
			Assert.Contains("subscription recommended: SELLYPING_FOOD_INSPECTION", items);
			Assert.Contains("[Main courses]", items);
			Assert.Contains("D-100 Whole milk 1 l | Dairy Farm Co | allergens: Milk", items);
			Assert.Contains("complained: Milk not declared: Egg", run.Do("plb D-100 Milk Egg"));
			string protocol = run.Do("protocol");
			Assert.Contains("encoding=\"iso-8859-1\"", protocol);
			Assert.Contains("<component id=\"-3\" name=\"Main courses\">", protocol);
			Assert.Contains("<remark>not declared: Egg</remark>", protocol);
			Assert.Contains("server's answer: protocol 1, confirmed True", protocol);
			Assert.Contains("server's answer: protocol 2, confirmed True", run.Do("protocol"));
		}

		[Fact]
		public void ComplaintSendsTheCheckedAllergensAndMistakesAreRefused()
		{
			using Run run = new Run();
			string complaint = run.Do("login demo secret", "complain D-200 Milk Celery");
			Assert.Contains("<allergen id=\"7\" name=\"Milk\" />", complaint);
			Assert.DoesNotContain("name=\"Egg\"", complaint);
			Assert.Contains("<remark>not declared: Celery</remark>", complaint);
			Assert.Contains("server's answer: complaint 1", complaint);
			Assert.Contains("X-1: not in the hit list", run.Do("fisearch cheese", "fiadd X-1 Main"));
			Assert.Contains("no such component: Pudding", run.Do("fiadd D-200 Pudding"));
			Assert.Contains("no items to inspect", run.Do("open bsp4mnc"));
			Assert.Contains("X-999: no such article", run.Do("complain X-999 Milk"));
		}
	}
}
