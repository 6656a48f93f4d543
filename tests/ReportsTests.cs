using Xunit;

namespace FoodApp.Tests
{
	public class ReportsTests
	{
		[Fact]
		public void ReportPageQueriesTheFilterListsAndOpensAReportsAddress()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string open = run.Do("open report");
			Assert.Contains("page: BrarivanReportActivity", open);
			Assert.Contains("periods: 0 May 2024*  1 April 2024  2 March 2024", open);
			Assert.Contains("accounts: 0 All*  1 C-1001 (Main kitchen)  2 C-1002 (Canteen)  3 D-2001 (Main kitchen)", open);
			Assert.Contains("6 Top articles | /servlet/ReportServlet?report=top", open);
			string lif = run.Do("report lif 2");
			Assert.Contains("suppliers: 0 All  1 Fresh Foods Ltd  2 Dairy Farm Co*", lif);
			Assert.Contains("accounts: 0 All*  1 D-2001 (Main kitchen)", lif);
			Assert.Contains("goods groups: 0 All*  1 Milk  2 Cheese", lif);
			string html = run.Do("open reporthtml 10");
			Assert.Contains("page: BrarivanReportHTMLActivity", html);
			Assert.Contains("address: " + run.Server.BaseUrl + "/servlet/ReportServlet?report=flop", html);
		}

		[Fact]
		public void DependentListsFollowTheirParentAndDropAChildPickThatLeftIt()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open report");
			string range = run.Do("report range 2");
			Assert.Contains("periods: 0 2024*  1 2023", range);
			string ekf = run.Do("report ekf 3", "report ekg 1");
			Assert.Contains("EKF: 0 All*  1 Main kitchen  2 Canteen", ekf);
			string wgr = run.Do("report wgr 4");
			Assert.Contains("subgroups: 0 All*  1 Fresh milk", wgr);
			// the milk group isn't Fresh Foods': its goods groups, all selected
			string lif = run.Do("report lif 1");
			Assert.Contains("goods groups: 0 All*  1 Fruit  2 Vegetables  3 Organic fruit", lif);
			Assert.Contains("subgroups: 0 All*  1 Pome fruit  2 Tropical fruit  3 Fresh milk", lif);
		}

		[Fact]
		public void HeadingsAndUnknownEntriesOpenNothing()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open report");
			Assert.Contains("no report 0 (a heading)", run.Do("open reporthtml 0"));
			Assert.Contains("no report 99", run.Do("open reporthtml 99"));
			Assert.Contains("usage: report", run.Do("report period 9"));
			Assert.Contains("current page: BrarivanReportActivity", run.Do("pages"));
		}
	}
}
