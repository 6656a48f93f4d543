/*
 * Covers sign-in and sign-out, a language with no region, the default hosts with no server, an
 * unreachable server, the trial limit for wrong passwords, guest sign-in and auto-login across a
 * restart.
 */
using System.Globalization;
using Xunit;

namespace FoodApp.Tests
{
	public class SessionTests
	{
		[Fact]
		public void SignInOpensTheDashboardAndSignOutTheLoginPage()
		{
			using Run run = new Run();
			Assert.Contains("page: LoginActivity2", run.Output.ToString());
			string ok = run.Do("login demo secret");
			Assert.Contains("page: DashboardActivity", ok);
			Assert.Contains("user: demo", ok);
			string signedOut = run.Do("logout");
			Assert.Contains("page: LoginActivity2", signedOut);
			Assert.Contains("user: (none)", signedOut);
		}

		[Fact]
		public void SignInWorksUnderALanguageWithNoRegion()
		{
			// Current and default thread culture are both set to plain en and put back in finally,
			// as both would otherwise outlive the test.
			CultureInfo culture = CultureInfo.CurrentCulture, threads = CultureInfo.DefaultThreadCurrentCulture;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en");
			try
			{
				using Run run = new Run();
				Assert.Contains("user: demo", run.Do("login demo secret"));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
				CultureInfo.DefaultThreadCurrentCulture = threads;
			}
		}

		[Fact]
		public void WithNoServerSetThePasswordGoesOnlyOverHttps()
		{
			// Built without Run, so no server is started and output is discarded; only the hosts
			// the app falls back to are read.
			FoodAppHost.Host host = new FoodAppHost.Host(null, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "foodapp-test-" + System.Guid.NewGuid().ToString("N")), System.IO.TextWriter.Null);
			Assert.StartsWith("https://", host.App.OrderHost);
			Assert.StartsWith("https://", host.App.ReportHost);
		}

		[Fact]
		public void WithTheServerUnreachableTheErrorShowsInThePagesWarningBox()
		{
			using Run run = new Run();
			run.Server.Stop();
			string failed = run.Do("login demo secret");
			Assert.Contains("warning: ", failed);
			Assert.Contains("user: (none)", failed);
		}

		[Fact]
		public void WrongPasswordsLeadToTheLoginPageUntilTrialsAreExceeded()
		{
			using Run run = new Run();
			// One wrong password leaves trials open, and a second one for the same user, after an
			// unknown user, exceeds them; from then on even the right password signs nobody in.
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
				// The fourth word asks for auto-login, and the folder is kept so the next Run
				// starts on the same settings.
				run.Do("login chef kitchen auto");
				dir = run.DataDir;
			}
			using Run again = new Run(dir);
			Assert.Contains("page: DashboardActivity", again.Output.ToString());
			Assert.Contains("user: chef", again.Do("user"));
		}
	}
}
