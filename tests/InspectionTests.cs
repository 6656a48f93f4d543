/*
 * Drives the host through the inspection pages, complaints and test protocols, then checks both
 * what the host printed and what the server printed about what it filed. ServerConsole is created
 * before Run so the server's console writes land in it. The console is a single process-wide
 * writer, which is why the assembly runs its tests one at a time.
 */
using System;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.util;
using Xunit;

namespace FoodApp.Tests
{
	public class InspectionTests
	{
		[Fact]
		public void InspectionItemsComplaintsAndTestProtocolAreFiledByTheServer()
		{
			using ServerConsole server = new ServerConsole();
			using Run run = new Run();
			run.Do("login demo secret");
			Assert.Contains("page: WST4MNCActivity", run.Do("open wst4mnc"));
			string search = run.Do("fisearch milk");
			Assert.Contains("D-101 Skimmed milk 1 l | Dairy Farm Co | allergens: Milk | additives: E407", search);
			// D-100 goes into the Main group, which the items page then lists under its heading.
			Assert.Contains("has been added", run.Do("fiadd D-100 Main"));
			string items = run.Do("open bsp4mnc");
			// the server grants no food-inspection subscription: the page opens and recommends it
			Assert.Contains("subscription recommended: SELLYPING_FOOD_INSPECTION", items);
			Assert.Contains("[Main courses]", items);
			Assert.Contains("D-100 Whole milk 1 l | Dairy Farm Co | allergens: Milk", items);
			// Milk is declared on the item and Egg is not, so the complaint names only Egg as not
			// declared.
			Assert.Contains("complained: Milk not declared: Egg", run.Do("plb D-100 Milk Egg"));
			string protocol = run.Do("protocol");
			// Each protocol command gets the server's next number: 1 here, then 2 on the second
			// call.
			Assert.Contains("server's answer: protocol 1, confirmed True", protocol);
			Assert.Contains("report: COMPLETED Test protocol completed.", protocol);
			Assert.Contains("server's answer: protocol 2, confirmed True", run.Do("protocol"));
			// what the server filed
			string filed = server.ToString();
			Assert.Contains("BSP4MNC_PROTOCOL 1 filed by demo", filed);
			Assert.Contains("encoding=\"iso-8859-1\"", filed);
			Assert.Contains("<component id=\"-3\" name=\"Main courses\">", filed);
			Assert.Contains("<remark>not declared: Egg</remark>", filed);
		}

		[Fact]
		public void ComplaintSendsTheCheckedAllergens()
		{
			using ServerConsole server = new ServerConsole();
			using Run run = new Run();
			Assert.Contains("complaint handed to the app", run.Do("login demo secret", "complain D-200 Milk Celery"));
			string filed = server.ToString();
			Assert.Contains("PRDX_COMPLAIN 1 filed by demo", filed);
			Assert.Contains("<allergen id=\"7\" name=\"Milk\" />", filed);
			Assert.DoesNotContain("name=\"Egg\"", filed);
			Assert.Contains("<remark>not declared: Celery</remark>", filed);
		}

		[Fact]
		public void SubscriptionPeriodIsCheckedInOneZone()
		{
			// Taken once, so both zones check the same two periods.
			long now = DateTimeHelperClass.CurrentUnixTimeMillis();
			foreach (string zone in new[] { "Europe/Berlin", "America/New_York" })
			{
				// ClearCachedData makes the local zone be read again after TZ changes, and TZ is
				// cleared the same way after the loop.
				Environment.SetEnvironmentVariable("TZ", zone);
				TimeZoneInfo.ClearCachedData();
				// ended 30 minutes ago; starts in 30 minutes
				Assert.False(new S4U(null, null, null, null, null, now - 3600000, now - 1800000, null, null).IsValidPeriod);
				Assert.False(new S4U(null, null, null, null, null, now + 1800000, now + 3600000, null, null).IsValidPeriod);
			}
			Environment.SetEnvironmentVariable("TZ", null);
			TimeZoneInfo.ClearCachedData();
		}
	}
}
