/*
 * Opens the report page after sign-in and checks the filter lists the server sends, the report
 * list with its addresses, and the address the HTML page opens, which is the server's base URL
 * joined with the report's path.
 */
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
			// Choosing a supplier narrows the account and goods group lists to that supplier.
			string lif = run.Do("report lif 2");
			Assert.Contains("suppliers: 0 All  1 Fresh Foods Ltd  2 Dairy Farm Co*", lif);
			Assert.Contains("accounts: 0 All*  1 D-2001 (Main kitchen)", lif);
			Assert.Contains("goods groups: 0 All*  1 Milk  2 Cheese", lif);
			string html = run.Do("open reporthtml 10");
			Assert.Contains("page: BrarivanReportHTMLActivity", html);
			Assert.Contains("address: " + run.Server.BaseUrl + "/servlet/ReportServlet?report=flop", html);
		}
	}
}
