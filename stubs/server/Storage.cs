// Stand-in for the order server's storage lists (part of the server, Server.cs): locations, areas, shelves and positions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		private const int LgpPage = 100; // LGPConsumer's rangeMaxRows: a shorter page is the last one

		// storage lists LGO (locations), LGB (areas), LGS (shelves), LGP (positions) from data.json.
		// Session state: "lgl.lgo", "lgl.lgb", "lgl.lgs" (the filters: absent = all, "0" = none, else the id),
		// "lgl.lgbOf" (the location whose areas the app was last sent: an LGB position counts only while that is the location),
		// "lgl.alllif" (all suppliers), "lgl.text", "lgl.sort" ("manual": by position sort, else by name),
		// "lgl.pagingoff", "lgl.offset".
		private void Storage()
		{
			// the app's pickers: LGO = [All, locations...], LGS = [All, None, shelves...], LGB = [All, None, areas of the location...]
			commands["_LGL.SET_LGO_FILTER_BY_POS"] = (s, a) => SetLgl(s, "lgl.lgo", Pick(Rows("LGO"), Pos(a), 1));
			commands["_LGL.SET_LGS_FILTER_BY_POS"] = (s, a) => SetLgl(s, "lgl.lgs", Pick(Rows("LGS"), Pos(a), 2));
			commands["_LGL.SET_LGB_FILTER_BY_POS"] = (s, a) =>
			{
				// the position counts in the areas the app holds; those of the location the same request left count no more
				string lgo = s.state.GetValueOrDefault("lgl.lgo") ?? "";
				if (s.state.GetValueOrDefault("lgl.lgbOf") == lgo)
				{
					SetLgl(s, "lgl.lgb", Pick(Lgbs(lgo), Pos(a), 2));
				}
			};
			commands["_LGL.SET_LGP_IS_ALL_SUPPLIER"] = (s, a) => SetLgl(s, "lgl.alllif", a is bool b ? (b ? "true" : "false") : null);
			commands["_LGL.SET_LGP_SEARCH_TEXT"] = (s, a) => SetLgl(s, "lgl.text", string.IsNullOrWhiteSpace(Arg(a)) ? null : Arg(a).Trim());
			commands["_LGL.SET_LGP_IS_MANUAL_SORT"] = (s, a) => SetLgl(s, "lgl.sort", a is true ? "manual" : null);
			commands["_LGL.SET_LGP_IS_PAGINGOFF"] = (s, a) => SetLgl(s, "lgl.pagingoff", a is true ? "true" : null);
			commands["_LGL.LGP_RESET"] = (s, a) => s.state.Remove("lgl.offset");
			commands["_LGL.LGP_REQUEST_RANGE"] = (s, a) =>
			{
				int offset = LgpOffset(s);
				if (Arg(a) == "PAGEDOWN" && offset + LgpPage < Lgps(s).Count)
				{
					s.state["lgl.offset"] = (offset + LgpPage).ToString();
				}
			};
			// a position's quantity: rows of {"DML_FLAG", "LIF_ID", "WST_ID", "LGP_MENGE", ..., "LGP_ID", "LGB_ID", "LGO_ID", "LGS_ID"}
			commands["_LGL.LGP_DML_4_MOBILE4"] = (s, a) =>
			{
				string[][] rows = (a as object[])?.OfType<string[][]>().FirstOrDefault() ?? new string[0][];
				for (int i = 1; i < rows.Length; i++)
				{
					string Field(string name) => rows[i][Array.IndexOf(rows[0], name)];
					JsonObject lgp = Rows("LGP").FirstOrDefault(r => Str(r, "id") == Field("LGP_ID") && Str(r, "wstId") == Field("WST_ID"));
					if (lgp == null || !int.TryParse(Field("LGP_MENGE"), out int qty) || qty < 0)
					{
						Console.Error.WriteLine("server: LGP_DML: no position " + Field("LGP_ID") + " of article " + Field("WST_ID") + " or bad quantity " + Field("LGP_MENGE"));
						continue;
					}
					lgp["qty"] = qty.ToString();
				}
			};

			// LGOConsumer, LGSConsumer, LGBConsumer: each asks its id column as string[] and the selected id as string
			attributes["_LGL.LGO_LGO_ID|System.String[]"] = (s, i) => Col(Rows("LGO"), "id");
			Lgl("LGO_LGO_ID", s => s.state.GetValueOrDefault("lgl.lgo"));
			Lgl("LGO_LGO_NAME", s => Col(Rows("LGO"), "name"));
			Lgl("LGO_SORT", s => Col(Rows("LGO"), "sort"));
			Lgl("LGO_LGO_INFO", s => Col(Rows("LGO"), "info"));
			Lgl("LGO_FILTER_ID", s => s.state.GetValueOrDefault("lgl.lgo"));
			Lgl("LGP_IS_ALL_SUPPLIER", s => (bool?)AllLif(s));
			attributes["_LGL.LGS_LGS_ID|System.String[]"] = (s, i) => Col(Rows("LGS"), "id");
			Lgl("LGS_LGS_ID", s => s.state.GetValueOrDefault("lgl.lgs"));
			Lgl("LGS_LGS_NAME", s => Col(Rows("LGS"), "name"));
			Lgl("LGS_SORT", s => Col(Rows("LGS"), "sort"));
			Lgl("LGS_LGS_INFO", s => Col(Rows("LGS"), "info"));
			Lgl("LGS_FILTER_ID", s => s.state.GetValueOrDefault("lgl.lgs"));
			attributes["_LGL.LGB_LGB_ID|System.String[]"] = (s, i) =>
			{
				s.state["lgl.lgbOf"] = s.state.GetValueOrDefault("lgl.lgo") ?? "";
				return Col(Lgbs(s.state["lgl.lgbOf"]), "id");
			};
			Lgl("LGB_LGB_ID", s => s.state.GetValueOrDefault("lgl.lgb"));
			Lgl("LGB_LGB_NAME", s => Col(Lgbs(s.state.GetValueOrDefault("lgl.lgo")), "name"));
			Lgl("LGB_SORT", s => Col(Lgbs(s.state.GetValueOrDefault("lgl.lgo")), "sort"));
			Lgl("LGB_LGO_ID", s => Col(Lgbs(s.state.GetValueOrDefault("lgl.lgo")), "lgoId"));
			Lgl("LGB_LGB_INFO", s => Col(Lgbs(s.state.GetValueOrDefault("lgl.lgo")), "info"));
			Lgl("LGB_FILTER_ID", s => s.state.GetValueOrDefault("lgl.lgb"));
			Lgl("LGP_SEARCH_TEXT", s => s.state.GetValueOrDefault("lgl.text"));

			// LGPConsumer: the positions of the current page, one column each
			Func<JsonObject, string> none = r => "";
			var columns = new Dictionary<string, Func<JsonObject, string>>
			{
				["LGP_ID"] = r => Str(r, "id"),
				["LGP_ART_NAME"] = r => Str(LgpWst(r), "name"),
				["LGP_WST_ID"] = r => Str(r, "wstId"),
				["LGP_WST_PRSE"] = r => Str(LgpWst(r), "price"),
				["LGP_WST_PRSE1"] = r => Str(LgpWst(r), "price"),
				["LGP_WRG_CODE"] = none,
				["LGP_WST_PAKE"] = r => Str(LgpWst(r), "unit"),
				["LGP_WST_PAKI"] = none,
				["LGP_WST_PAKE1"] = r => Str(LgpWst(r), "unit"),
				["LGP_WST_ANZ"] = r => "1",
				["LGP_WST_BSTNR"] = r => Str(LgpWst(r), "nr"),
				["LGP_PIC_ID"] = none,
				["LGP_PRD_ID"] = r => Str(LgpWst(r), "prdId"),
				["LGP_LIF_NAME"] = r => Str(Rows("LIF").FirstOrDefault(l => Str(l, "id") == Str(LgpWst(r), "lifId")), "name"),
				["LGP_POS_0RM"] = r => "0",
				["LGP_VLS_ID"] = none,
				["LGP_VST_ID"] = none,
				["LGP_LIF_ID"] = r => Str(LgpWst(r), "lifId"),
				["LGP_LST_CODE"] = none,
				["LGP_WGR_NAME"] = r => Str(Rows("WGR").FirstOrDefault(g => Str(g, "id") == Str(LgpWst(r), "wgrId")), "name"),
				["LGP_WRG_ID"] = r => Str(Lif(LgpWst(r)), "wrgId"),
				["LGP_SORT"] = r => Str(r, "sort"),
				["LGP_WSTDELFLAG"] = r => "0",
				["LGP_POS_MENGE"] = r => Str(r, "qty"),
				["LGP_ART_ME"] = none,
				["LGP_LRZ_CODE"] = none,
				["LGP_WST_EAN13"] = r => Str(LgpWst(r), "gtin"),
				["LGP_WST_KINF"] = none,
				["LGP_WST_KINF2"] = none,
				["LGP_WEK_INFO_LOGISTIC"] = none,
				["LGP_WEK_INFO_TIME"] = none,
				["LGP_WET_BITS"] = none,
				["LGP_WST_INH_N"] = none,
				["LGP_WST_INH_B"] = none,
				["LGP_WUG_NAME"] = none,
				["LGP_PAT_CODE"] = none,
				["LGP_GEH_CODE"] = none,
				["LGP_SBLS"] = none,
				["LGP_LGO_NAME"] = r => Str(Rows("LGO").FirstOrDefault(o => Str(o, "id") == Str(r, "lgoId")), "name") ?? "",
				["LGP_LGB_NAME"] = r => Str(Rows("LGB").FirstOrDefault(b => Str(b, "id") == Str(r, "lgbId")), "name") ?? "",
				["LGP_LGB_ID"] = r => Str(r, "lgbId"),
				["LGP_LGO_ID"] = r => Str(r, "lgoId"),
				["LGP_LGS_ID"] = r => Str(r, "lgsId"),
			};
			foreach (var column in columns)
			{
				Lgl(column.Key, s => LgpPageRows(s).Select(r => column.Value(r) ?? "").ToArray());
			}
			Lgl("LGP_COUNT", s => Lgps(s).Count.ToString());
			Lgl("LGP_REQUEST_RANGE", s => new[] { LgpOffset(s), LgpOffset(s) + LgpPageRows(s).Count });
		}

		private void Lgl(string attr, Func<Session, object> answer)
		{
			attributes["_LGL." + attr] = (s, i) => answer(s);
		}

		/// <summary>Sets (null: removes) a filter, and starts the positions again at the first page, changed or not: the app
		/// sends filters with every query of the positions but the next page (LGP_REQUEST_RANGE PAGEDOWN alone), and before
		/// such a query it empties its list and zeroes its offsets.</summary>
		private static void SetLgl(Session s, string key, string value)
		{
			s.state.Remove("lgl.offset");
			if (value == "-")
			{
				return;
			}
			if (key == "lgl.lgo" && s.state.GetValueOrDefault(key) != value)
			{
				s.state.Remove("lgl.lgb");
			}
			if (value == null)
			{
				s.state.Remove(key);
			}
			else
			{
				s.state[key] = value;
			}
		}

		private static int Pos(object arg)
		{
			return arg is int[] p && p.Length > 0 ? p[0] : -1;
		}

		/// <summary>The filter for a picker position: null for All (0), "0" for None (1, when there is one), the id of the entry
		/// after the fixed ones, or "-" (keep) for no or an unknown position.</summary>
		private static string Pick(IEnumerable<JsonObject> entries, int pos, int fixedEntries)
		{
			if (pos == 0)
			{
				return null;
			}
			if (pos == 1 && fixedEntries == 2)
			{
				return "0";
			}
			return Str(entries.ElementAtOrDefault(pos - fixedEntries), "id") ?? "-";
		}

		/// <summary>The areas of a location (all for no location).</summary>
		private IEnumerable<JsonObject> Lgbs(string lgo)
		{
			return Rows("LGB").Where(r => string.IsNullOrEmpty(lgo) || Str(r, "lgoId") == lgo);
		}

		private bool AllLif(Session s)
		{
			return s.state.GetValueOrDefault("lgl.alllif") != "false";
		}

		private JsonObject LgpWst(JsonObject lgp)
		{
			return Rows("WST").FirstOrDefault(w => Str(w, "id") == Str(lgp, "wstId"));
		}

		/// <summary>The positions that pass the filters, in the chosen order.</summary>
		private List<JsonObject> Lgps(Session s)
		{
			string lif = AllLif(s) ? null : Str(Lif(s), "id");
			string lgo = s.state.GetValueOrDefault("lgl.lgo"), lgb = s.state.GetValueOrDefault("lgl.lgb"), lgs = s.state.GetValueOrDefault("lgl.lgs");
			string text = s.state.GetValueOrDefault("lgl.text");
			bool Match(string filter, string value) => filter == null || filter == (string.IsNullOrEmpty(value) ? "0" : value);
			IEnumerable<JsonObject> rows = Rows("LGP").Where(r => (lif == null || Str(LgpWst(r), "lifId") == lif)
				&& Match(lgo, Str(r, "lgoId")) && Match(lgb, Str(r, "lgbId")) && Match(lgs, Str(r, "lgsId"))
				&& (text == null || (Str(LgpWst(r), "name") + " " + Str(LgpWst(r), "nr")).Contains(text, StringComparison.OrdinalIgnoreCase)));
			return (s.state.ContainsKey("lgl.sort") ? rows.OrderBy(r => int.Parse(Str(r, "sort") ?? "0")) : rows.OrderBy(r => Str(LgpWst(r), "name"))).ToList();
		}

		private static int LgpOffset(Session s)
		{
			return s.state.ContainsKey("lgl.pagingoff") ? 0 : int.Parse(s.state.GetValueOrDefault("lgl.offset") ?? "0");
		}

		private List<JsonObject> LgpPageRows(Session s)
		{
			List<JsonObject> rows = Lgps(s);
			return s.state.ContainsKey("lgl.pagingoff") ? rows : rows.Skip(LgpOffset(s)).Take(LgpPage).ToList();
		}
	}
}
