// Part of the host stand-in for the phone (see Host.cs): the login page's sign-in and the dashboard's sign-out.
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud;

namespace FoodAppHost
{
	public partial class Host
	{
		// sign in, sign in as guest, sign out: each prints the page that opened and the signed-in user
		private void SessionCommands()
		{
			commands["login"] = w =>
			{
				App.doLogin(w[1], w.Length > 2 ? w[2] : "", w.Length > 3 && w[3] == "auto");
				Platform.Settle();
				PrintUser();
			};
			commands["guest"] = w =>
			{
				App.doLoginGuest();
				Platform.Settle();
				PrintUser();
			};
			commands["logout"] = w =>
			{
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startLogoutActivity(new Intent(App, typeof(LoginActivity2)));
				Platform.Settle();
				PrintUser();
			};
			commands["user"] = w => PrintUser();
		}

		private void PrintUser()
		{
			if (Platform.CurrentPage != null && Platform.CurrentPage.PageType == typeof(com.selriro.brarivan.cloud.LoginActivity2))
			{
				Platform.Print("trials exceeded: " + Platform.CurrentPage.Intent.getBooleanExtra("activity.login2.login.trials.exceeded", false));
			}
			Platform.Print("user: " + (App.UserCredentials != null ? App.UserCredentials.usr : "(none)"));
		}
	}
}
