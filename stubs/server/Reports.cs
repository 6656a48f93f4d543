// Stand-in for the report server (part of the server stand-in): the report page's filter lists and reports.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		// the eight filter lists of the report page, in the order of SELECTED_POS and of the SET_*_BY_POS commands
		private static readonly string[] ReportLists = { "QUERYRANGE", "PERIOD", "EKG", "EKF", "LIF", "LFK", "WGR", "WUG" };

		// reports (report host, after CUSTOMER_SELLYREPORT.RE_LOGIN): the filter lists of data.json's REPORT
		// section, LIF, LKD and WGR. A period belongs to the range, an EKF to the EKG, the accounts (LFK) and goods groups to
		// the supplier, a WUG to the goods group; all lists but range and period start with "All" (id 0). Session state:
		// "rep.N" (the id selected in list N), "rep.sent.N" (the ids of list N as last sent: positions count in those).
		private void Reports()
		{
			for (int i = 0; i < ReportLists.Length; i++)
			{
				int list = i;
				commands["QUERY_SELLYREPORT.SET_" + ReportLists[list] + "_BY_POS"] = (s, a) =>
				{
					string[] ids = s.state.TryGetValue("rep.sent." + list, out string sent) ? sent.Split(',') : Col(ReportList(s, list), "id");
					int pos = Pos(a);
					if (pos < 0 || pos >= ids.Length)
					{
						Console.Error.WriteLine("server: QUERY_SELLYREPORT.SET_" + ReportLists[list] + "_BY_POS: no position " + pos);
						return;
					}
					s.state["rep." + list] = ids[pos];
				};
				attributes["QUERY_SELLYREPORT." + ReportLists[list] + "_ID"] = (s, input) =>
				{
					string[] ids = Col(ReportList(s, list), "id");
					s.state["rep.sent." + list] = string.Join(",", ids);
					return ids;
				};
				attributes["QUERY_SELLYREPORT." + ReportLists[list] + "_NAME"] = (s, input) => Col(ReportList(s, list), "name");
			}
			attributes.Remove("QUERY_SELLYREPORT.LFK_NAME");
			attributes["QUERY_SELLYREPORT.LFK_NR"] = (s, i) => Col(ReportList(s, 5), "nr");
			attributes["QUERY_SELLYREPORT.LFK_INFO"] = (s, i) => Col(ReportList(s, 5), "name");
			attributes["QUERY_SELLYREPORT.SELECTED_POS"] = (s, i) => Enumerable.Range(0, ReportLists.Length)
				.Select(list => Array.IndexOf(Col(ReportList(s, list), "id"), ReportSelected(s, list))).ToArray();
			attributes["PERIOD_SELLYREPORT.REPORT_NAMES"] = (s, i) => data["REPORT"]["reportNames"].AsArray().Select(n => n.ToString()).ToArray();
		}

		/// <summary>The entries of a filter list under the current selections of the lists it depends on.</summary>
		private List<JsonObject> ReportList(Session s, int list)
		{
			IEnumerable<JsonObject> Report(string table) => data["REPORT"][table].AsArray().Select(n => n.AsObject());
			bool Of(string selected, string value) => selected == "0" || selected == value;
			switch (list)
			{
				case 0:
					return Report("ranges").ToList();
				case 1:
					return Report("periods").Where(p => Str(p, "rangeId") == ReportSelected(s, 0)).ToList();
				case 2:
					return WithAll(Report("EKG"));
				case 3:
					return WithAll(Report("EKF").Where(f => Of(ReportSelected(s, 2), Str(f, "ekgId"))));
				case 4:
					return WithAll(Rows("LIF"));
				case 5:
					return WithAll(Rows("LKD").Where(k => Of(ReportSelected(s, 4), Str(k, "lifId")))
						.Select(k => new JsonObject { ["id"] = Str(k, "lfkId"), ["nr"] = Str(k, "nr"), ["name"] = Str(k, "info") }));
				case 6:
					return WithAll(Rows("WGR").Where(g => Rows("LST").Any(l => Str(l, "id") == Str(g, "lstId") && Of(ReportSelected(s, 4), Str(l, "lifId")))));
				default:
					return WithAll(Report("WUG").Where(u => Of(ReportSelected(s, 6), Str(u, "wgrId"))));
			}
		}

		private static List<JsonObject> WithAll(IEnumerable<JsonObject> entries)
		{
			return entries.Prepend(new JsonObject { ["id"] = "0", ["nr"] = "All", ["name"] = "All" }).ToList();
		}

		/// <summary>The id selected in a list: the one chosen if it is still in the list, else the first entry.</summary>
		private string ReportSelected(Session s, int list)
		{
			string[] ids = Col(ReportList(s, list), "id");
			string id = s.state.GetValueOrDefault("rep." + list);
			return ids.Contains(id) ? id : ids.FirstOrDefault();
		}
	}
}
