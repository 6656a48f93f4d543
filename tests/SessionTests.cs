using System.IO;
using Xunit;

namespace FoodApp.Tests
{
	public class SessionTests
	{
		[Fact]
		public void SignInOpensTheDashboardAndSignOutDropsTheUser()
		{
			using Run run = new Run();
			Assert.Contains("page: LoginActivity2", run.Output.ToString());
			Assert.True(File.Exists(Path.Combine(run.DataDir, "settings", "com.selriro.brarivan.order.app.PFK.152.default.txt")));
			string ok = run.Do("login demo secret");
			Assert.Contains("page: DashboardActivity", ok);
			Assert.Contains("user: demo", ok);
			Assert.Contains("user: (none)", run.Do("logout"));
		}

		[Fact]
		public void WrongPasswordsLeadToTheLoginPageUntilTrialsAreExceeded()
		{
			using Run run = new Run();
			Assert.Contains("trials exceeded: False", run.Do("login demo wrong"));
			Assert.Contains("user: (none)", run.Do("login nobody secret"));
			Assert.Contains("trials exceeded: True", run.Do("login demo wrong"));
			Assert.Contains("user: (none)", run.Do("login demo secret"));
		}

		[Fact]
		public void GuestSignsInWithTheDeviceAccount()
		{
			using Run run = new Run();
			Assert.Contains("user: guest", run.Do("guest"));
		}

		[Fact]
		public void WithAutoLoginTheNextStartSignsInByItself()
		{
			string dir;
			using (Run run = new Run())
			{
				run.Do("login chef kitchen auto");
				dir = run.DataDir;
			}
			using Run again = new Run(dir);
			Assert.Contains("page: DashboardActivity", again.Output.ToString());
			Assert.Contains("user: chef", again.Do("user"));
		}
	}
}
