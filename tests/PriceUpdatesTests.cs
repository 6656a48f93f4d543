using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FoodAppServer;
using weldedex.brarivan.transfer;
using Xunit;

namespace FoodApp.Tests
{
	public class PriceUpdatesTests
	{
		[Fact]
		public void PriceUpdatesPageOpensFromTheDashboard()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string page = run.Do("open priceupdates");
			Assert.Contains("page: EKP0PrseUpdatedActivity", page);
			Assert.Contains("price updates (list ", page);
		}

		/// <summary>The price-change list (-1) holds the user's list positions whose article's price is not the price when listed.</summary>
		[Fact]
		public void PriceChangeListFollowsThePricesOfTheData()
		{
			Assert.Equal(new[] { "Apples Elstar", "Gouda cheese" }, PriceChangeList(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))));
			// the next run: carrots up, apples back at the listed price
			string data = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"));
			data = Regex.Replace(data, "(\"name\": \"Carrots\",\\s*\"unit\": \"kg\",\\s*\"price\": )\"0.99\"", "$1\"1.29\"");
			data = Regex.Replace(data, "(\"name\": \"Apples Elstar\",\\s*\"unit\": \"kg\",\\s*\"price\": )\"2.49\"", "$1\"2.29\"");
			Assert.Equal(new[] { "Carrots", "Gouda cheese" }, PriceChangeList(data));
		}

		private static string[] PriceChangeList(string json)
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, json);
			Server server = new Server(file);
			Property login = new Property("CUSTOMER_SELLYORDER", "LOGIN", new[] { new Property(null, "USERNAME", "demo"), new Property(null, "PASSWORD", "secret") });
			Container c = new Container(new[] { login, new Property("EKL", "SET_EKL_BY_ID", -1m) },
				new[] { new Property("ENVIRONMENT", typeof(string), "TOGGLE_EKLMODE_MOBILE"), new Property("EKL", typeof(string[]), "BSPT_ID"), new Property("EKL", typeof(string[]), "ART_NAME") });
			c.responseList[0].Value = "MODE_EKL_SELLYPING20";
			server.Answer(c);
			return ((string[])c.responseList[2].Value).OrderBy(n => n).ToArray();
		}
	}
}
