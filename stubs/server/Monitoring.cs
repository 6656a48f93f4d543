// Stand-in for the report server's statistics and price watches (ESP/ESA) of the signed-in user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		// statistics, accounts, report rows
		private void Monitoring()
		{
			// statistics of the watched prices: {watched, updated, id of the price-change list, duplicates, updated rows (17 columns),
			// {list id, positions of the list whose article's price changed}}
			attributes["EKS_SELLYREPORT.EKSREP_GATHER_ALL4MOBILE123"] = (s, i) =>
			{
				List<JsonObject> esps = EspRows(s).ToList();
				List<JsonObject> updated = esps.Where(e => EspDiff(e) != 0).ToList();
				HashSet<string> own = Rows("EKL").Where(r => Str(r, "usr") == Str(s.user, "usr")).Select(r => Str(r, "id")).ToHashSet(), changed = ChangedWst(s);
				return new object[] { esps.Count.ToString(), updated.Count.ToString(), DynEkl, (esps.Count - esps.Select(e => Str(e, "wstId")).Distinct().Count()).ToString(),
					updated.Select(EspColumns).ToArray(), Rows("EKP").Where(p => own.Contains(Str(p, "eklId")) && changed.Contains(Str(p, "wstId")))
						.GroupBy(p => Str(p, "eklId")).Select(g => new[] { g.Key, g.Count().ToString() }).ToArray() };
			};
			// statistics of the watched products: {watched, updated, duplicates, {prdId, changed millis} of the updated}
			attributes["EKS_SELLYREPORT.EKSREP_PRDABO_GATHER_ALL4MOBILE4"] = (s, i) =>
			{
				string[] none = { null, "0", null, "false" }, changed = { null, "1", null, "false" };
				return new object[] { AboSelect(s, none).Count().ToString(), AboSelect(s, changed).Count().ToString(), "0",
					AboSelect(s, changed).Select(r => new[] { Str(r, "prdId"), AboColumn(r, "PRDABO_AGE_IN_MILLIS") }).ToArray() };
			};
			// the report rows (ESP) of one article: the same layout, the rows in [4]; an account of its supplier not watched has a row with ESP id 0
			attributes["EKS_SELLYREPORT.EKSREP_4_WSTID"] = (s, i) =>
			{
				JsonObject[] esps = EspRows(s).Where(e => Str(e, "wstId") == Arg(i)).ToArray();
				JsonObject wst = Rows("WST").FirstOrDefault(w => Str(w, "id") == Arg(i));
				IEnumerable<JsonObject> unwatched = Rows("LKD").Where(l => s.user != null && Str(l, "lifId") == Str(wst, "lifId") && !esps.Any(e => Str(e, "lkdId") == Str(l, "id")))
					.Select(l => new JsonObject { ["id"] = "0", ["eksId"] = "0", ["wstId"] = Arg(i), ["lkdId"] = Str(l, "id"), ["prseSoll"] = Str(wst, "price") });
				return new object[] { esps.Length.ToString(), esps.Count(e => EspDiff(e) != 0).ToString(), "0", "0", esps.Concat(unwatched).Select(EspColumns).ToArray(), new string[0][] };
			};
			// the alarms the app has shown: {ESP_ID, ESA_BITS} after a header row
			commands["EKS_SELLYREPORT.ESA_SET_QUIT4MOBILE"] = (s, a) =>
			{
				foreach (string[] row in ((string[][])a).Skip(1))
				{
					EspRows(s).Where(e => Str(e, "id") == row[0]).ToList().ForEach(e => e["quit"] = true);
				}
			};
			// {DML_FLAG, ESP_ID, EKS_ID, WST_ID, VLS_ID, LIF_ID, LFK_NR, LFK_PIN}: 1 takes the current price as the reference, 2 starts watching, 3 stops
			commands["EKS_SELLYREPORT.EKSREP_ESPDML4MOBILE"] = (s, a) =>
			{
				foreach (string[] row in ((string[][])a).Skip(1))
				{
					JsonObject esp = EspRows(s).FirstOrDefault(e => Str(e, "id") == row[1]);
					JsonObject wst = Rows("WST").FirstOrDefault(w => Str(w, "id") == row[3]);
					JsonObject lkd = Rows("LKD").FirstOrDefault(l => Str(l, "lifId") == row[5] && Str(l, "nr") == row[6]);
					if (row[0] == "1" && esp != null && wst != null)
					{
						esp["prseSoll"] = Str(wst, "price");
						esp["quit"] = false;
					}
					else if (row[0] == "2" && wst != null && lkd != null && !EspRows(s).Any(e => Str(e, "wstId") == row[3] && Str(e, "lkdId") == Str(lkd, "id")))
					{
						int id = Rows("ESP").Select(e => int.Parse(Str(e, "id"))).DefaultIfEmpty(9000).Max() + 1;
						data["ESP"].AsArray().Add(new JsonObject { ["usr"] = Str(s.user, "usr"), ["id"] = id.ToString(), ["eksId"] = row[2], ["wstId"] = row[3], ["lkdId"] = Str(lkd, "id"),
							["prseSoll"] = Str(wst, "price"), ["esaMin"] = "0", ["esaMax"] = "0", ["quit"] = false });
					}
					else if (row[0] == "3" && esp != null)
					{
						data["ESP"].AsArray().Remove(esp);
					}
				}
			};
			// {DML_FLAG, ESP_ID, ESA_MIN, ESA_MAX, ...}: 0 sets the alarm limits in percent, 3 stops watching
			commands["EKS_SELLYREPORT.EKSREP_ESADML4MOBILE"] = (s, a) =>
			{
				foreach (string[] row in ((string[][])a).Skip(1))
				{
					JsonObject esp = EspRows(s).FirstOrDefault(e => Str(e, "id") == row[1]);
					if (row[0] == "0" && esp != null)
					{
						esp["esaMin"] = row[2];
						esp["esaMax"] = row[3];
						esp["quit"] = false;
					}
					else if (row[0] == "3" && esp != null)
					{
						data["ESP"].AsArray().Remove(esp);
					}
				}
			};
			// the customer accounts of a supplier: the supplier id comes as input of EKS_LKD_SET_LIF_ID
			attributes["EKS_SELLYREPORT.EKS_LKD_SET_RESULT_MODE"] = (s, i) => null;
			attributes["EKS_SELLYREPORT.EKS_LKD_SET_LIF_ID"] = (s, i) => s.state["EKS_LKD_LIF_ID"] = Convert.ToString(i is string[] sa ? sa.FirstOrDefault() : i, CultureInfo.InvariantCulture);
			string[][] lkdColumns = { new[] { "EKS_LKD_ID_LIST", "id" }, new[] { "EKS_LKD_LFK_NR_LIST", "nr" }, new[] { "EKS_LKD_LFK_ID", "lfkId" }, new[] { "EKS_LKD_INFO", "info" }, new[] { "EKS_LKD_LFK_PIN", "pin" } };
			foreach (string[] c in lkdColumns)
			{
				attributes["EKS_SELLYREPORT." + c[0]] = (s, i) => s.user == null ? null : Col(Rows("LKD").Where(l => Str(l, "lifId") == s.state.GetValueOrDefault("EKS_LKD_LIF_ID")), c[1]);
			}
		}

		private IEnumerable<JsonObject> EspRows(Session s)
		{
			return Rows("ESP").Where(e => s.user != null && Str(e, "usr") == Str(s.user, "usr"));
		}

		/// <summary>The articles of the user's watch rows whose price changed.</summary>
		private HashSet<string> ChangedWst(Session s)
		{
			return EspRows(s).Where(e => EspDiff(e) != 0).Select(e => Str(e, "wstId")).ToHashSet();
		}

		private static double Num(string value)
		{
			return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
		}

		/// <summary>The current price of the article less the reference price of the watch row.</summary>
		private double EspDiff(JsonObject esp)
		{
			return Math.Round(Num(Str(Rows("WST").FirstOrDefault(w => Str(w, "id") == Str(esp, "wstId")), "price")) - Num(Str(esp, "prseSoll")), 2);
		}

		/// <summary>A watch row as WSTPRSEUpdated: lif, lfk id, lfk nr, wst, vls, bstnr, name, lif name, alarm (1 above, 2 below the limit),
		/// the ESP to notify (0: none or acknowledged), current, reference price, difference, ESP, EKS, limits in percent.</summary>
		private string[] EspColumns(JsonObject esp)
		{
			JsonObject wst = Rows("WST").FirstOrDefault(w => Str(w, "id") == Str(esp, "wstId"));
			JsonObject lkd = Rows("LKD").FirstOrDefault(l => Str(l, "id") == Str(esp, "lkdId"));
			JsonObject lif = Rows("LIF").FirstOrDefault(l => Str(l, "id") == Str(wst, "lifId"));
			double soll = Num(Str(esp, "prseSoll")), diff = EspDiff(esp), percent = soll == 0 ? 0 : diff * 100 / soll;
			int alarm = Num(Str(esp, "esaMax")) > 0 && percent > Num(Str(esp, "esaMax")) ? 1 : Num(Str(esp, "esaMin")) > 0 && -percent > Num(Str(esp, "esaMin")) ? 2 : 0;
			string F(double d) => d.ToString("0.00", CultureInfo.InvariantCulture);
			return new[] { Str(lif, "id"), Str(lkd, "lfkId"), Str(lkd, "nr"), Str(wst, "id"), "0", Str(wst, "nr"), Str(wst, "name"), Str(lif, "name"), alarm.ToString(),
				alarm != 0 && esp["quit"]?.GetValue<bool>() != true ? Str(esp, "id") : "0", F(soll + diff), F(soll), F(Math.Round(percent, 2)), Str(esp, "id"), Str(esp, "eksId"),
				Str(esp, "esaMin") ?? "0", Str(esp, "esaMax") ?? "0" };
		}
	}
}
