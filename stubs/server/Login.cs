// Part of the server stand-in (see Server.cs): sign-in, sign-out and the signed-in user's credentials.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using weldedex.brarivan.transfer;

namespace FoodAppServer
{
	public partial class Server
	{
		// CUSTOMER_SELLYORDER (order host) and CUSTOMER_SELLYREPORT (report host): sign-in, sign-out, credentials.
		private void Login()
		{
			commands["CUSTOMER_SELLYORDER.LOGOUT"] = (s, a) => s.user = null;
			commands["CUSTOMER_SELLYORDER.LOGIN"] = (s, a) => SignIn(s, (Property[])a);
			// the device statistics the app sends ahead of a sign-in: printed with the sign-in
			commands["ENVIRONMENT.ENV_PRELOAD4CTX"] = (s, a) => s.state["ENV_PRELOAD4CTX"] = a is string[] sa && sa.Length > 6 ? sa[6] : null;
			commands["CUSTOMER_SELLYREPORT.RE_LOGIN"] = (s, a) => SignIn(s, (Property[])a);
			foreach (string ro in new[] { "CUSTOMER_SELLYORDER", "CUSTOMER_SELLYREPORT" })
			{
				attributes[ro + ".MAXTRIALS_EXCEEDED"] = (s, i) => (bool?)(s.failedTrials >= (int)data["maxTrials"]);
				attributes[ro + ".USERNAME"] = (s, i) => Str(s.user, "usr");
				attributes[ro + ".LOGGED_ON"] = (s, i) => (bool?)(s.user != null);
				attributes[ro + ".REGISTERED"] = (s, i) => (bool?)(s.user != null);
				attributes[ro + ".ENCRYPTEDPWD"] = (s, i) => s.user == null ? null : Encrypt(Str(s.user, "pwd"));
			}
			attributes["CUSTOMER_SELLYORDER.USR_FIRSTNAME"] = (s, i) => Str(s.user, "first");
			attributes["CUSTOMER_SELLYORDER.USR_LASTNAME"] = (s, i) => Str(s.user, "last");
			attributes["CUSTOMER_SELLYORDER.LOGIN_QLL_ID"] = (s, i) => Str(s.user, "qll");
			attributes["CUSTOMER_SELLYORDER.LOGIN_USR_ID"] = (s, i) => Str(s.user, "id");
			// the service subscriptions (S4U) of the user: the data grants none
			foreach (string col in new[] { "S4U_S4U_ID", "S4U_APP_CODE", "S4U_SVC_NAME", "S4U_SVC_ID", "S4U_S4U_0F", "S4U_USR_ID_S", "S4U_QLL_ID" })
			{
				attributes["CUSTOMER_SELLYORDER." + col] = (s, i) => new string[0];
			}
			attributes["CUSTOMER_SELLYORDER.S4U_S4U_BEGV"] = (s, i) => new long[0];
			attributes["CUSTOMER_SELLYORDER.S4U_S4U_ENDV"] = (s, i) => new long[0];
			attributes["SORTIMENT.ART_SEARCH"] = (s, i) => s.state.GetValueOrDefault("ART_SEARCH");
		}

		/// <summary>Checks user and password (plain or as ENCRYPTEDPWD); a device login without user takes the guest account.</summary>
		private void SignIn(Session s, Property[] login)
		{
			string Get(string name) => login.Where(p => name.Equals(p.Param)).Select(p => (string)p.Value).FirstOrDefault();
			string usr = Get("USERNAME");
			JsonObject user = string.IsNullOrEmpty(usr) && !string.IsNullOrEmpty(Get("UUID_SERIAL"))
				? Rows("users").FirstOrDefault(u => (bool?)u["guest"] == true)
				: Rows("users").FirstOrDefault(u => Str(u, "usr").Equals(usr?.Trim(), StringComparison.OrdinalIgnoreCase)
					&& (Str(u, "pwd") == Get("PASSWORD") || Encrypt(Str(u, "pwd")) == Get("ENCRYPTEDPWD")));
			if (s.failedTrials >= (int)data["maxTrials"])
			{
				user = null;
			}
			s.user = user;
			s.failedTrials = user == null ? s.failedTrials + 1 : 0;
			if (s.state.Remove("ENV_PRELOAD4CTX", out string device))
			{
				Console.WriteLine("server: device statistics with the sign-in of " + (usr ?? "the device") + ": " + device);
			}
		}

		private static string Encrypt(string pwd)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(pwd))).ToLowerInvariant();
		}
	}
}
