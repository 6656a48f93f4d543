using Xunit;

namespace FoodApp.Tests
{
	public class SessionTests
	{
		[Fact]
		public void SignInWithRightPasswordHoldsCredentialsAndWrongOneDoesNot()
		{
			using Run run = new Run();
			Assert.Contains("page: StartActivity", run.Output.ToString());
			string bad = run.Do("login demo wrong");
			Assert.Contains("user: (none)", bad);
			string ok = run.Do("login demo secret");
			Assert.Contains("user: demo", ok);
		}
	}
}
