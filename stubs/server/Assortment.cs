// Stand-in for the order server's suppliers, accounts and assortment (part of the server, Server.cs): LIF, LKD, LST, WGR, WST and search suggestions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		// browse the assortment by goods group, search suggestions; also the supplier (LIF) and account (LKD)
		// selection every sign-in answer asks for. Session state: "lif", "lkd", "lst", "wgr" (the selected ids), "offset" (the
		// first article row asked), "ART_SEARCH" (the article search, also read in Login.cs), "keyword" (of the suggestions),
		// "psw" and "artPos".
		private void Assortment()
		{
			// the ids asked as string[] are all suppliers and their accounts, asked as string the selected one
			attributes["SUPPLIER.LIF_ID_ALL|System.String[]"] = (s, i) => Col(Rows("LIF"), "id");
			attributes["SUPPLIER.LIF_ID_ALL"] = (s, i) => Str(Lif(s), "id");
			attributes["SUPPLIER.ZLF_ID_ALL|System.String[]"] = (s, i) => Rows("LIF").Select(r => "0").ToArray();
			attributes["SUPPLIER.ZLF_ID_ALL"] = (s, i) => Lif(s) == null ? null : "0";
			attributes["SUPPLIER.LIF_NAME_ALL"] = (s, i) => Col(Rows("LIF"), "name");
			attributes["SUPPLIER.LIF_NAME2_ALL"] = (s, i) => Col(Rows("LIF"), "name2");
			attributes["SUPPLIER.LIF_PICID_ALL"] = (s, i) => Col(Rows("LIF"), "picId");
			attributes["SUPPLIER.SUPPLIER_NAME"] = (s, i) => Str(Lif(s), "name");
			attributes["CUSTOMER_SELLYORDER.CUSTNR_LIST|System.String[]"] = (s, i) => Col(Lkds(s), "nr");
			attributes["CUSTOMER_SELLYORDER.CUSTNR_LIST"] = (s, i) => Str(Lkd(s), "nr");
			attributes["CUSTOMER_SELLYORDER.CUSTNR_INFO"] = (s, i) => Col(Lkds(s), "info");
			attributes["CUSTOMER_SELLYORDER.LKD_ID|System.String[]"] = (s, i) => Col(Lkds(s), "id");
			attributes["CUSTOMER_SELLYORDER.LKD_ID"] = (s, i) => Str(Lkd(s), "id");
			attributes["CUSTOMER_SELLYORDER.CUSTNR_PIN"] = (s, i) => Col(Lkds(s), "pin");
			attributes["CUSTOMER_SELLYORDER.LFK_ID_ALL"] = (s, i) => Col(Lkds(s), "lfkId");
			attributes["ORDER.CURRENCY_CODE"] = (s, i) => Str(Lif(s), "currency");

			commands["SUPPLIER.SET_SUPPLIER_BY_ID"] = (s, a) => SelectLif(s, Rows("LIF").FirstOrDefault(r => Str(r, "id") == Arg(a)));
			commands["CUSTOMER_SELLYORDER.SELECT_CUNO_BY_LFKNR"] = (s, a) => SelectLkd(s, Lkds(s).FirstOrDefault(r => Str(r, "nr") == Arg(a)));
			commands["CUSTOMER_SELLYORDER.SET_CUNO_BY_ID"] = (s, a) => SelectLkd(s, Lkds(s).FirstOrDefault(r => Str(r, "id") == Arg(a)));

			// SORTIMENT: the assortments (LST) of the selected supplier, their goods groups (WGR, the first entry, id 0,
			// stands for all groups) and the articles (WST) of the selected group that match the article search, paged.
			commands["SORTIMENT.SET_LST_BY_ID"] = (s, a) => SelectLst(s, Arg(a));
			commands["SORTIMENT.SET_WGR_BY_ID"] = (s, a) => SelectWgr(s, Wgrs(s).FirstOrDefault(r => Str(r, "id") == Arg(a)));
			commands["SORTIMENT.SET_GROUP_BY_POS"] = (s, a) => SelectWgr(s, Wgrs(s).ElementAtOrDefault(FirstInt(a)));
			commands["SORTIMENT.SET_ART_BY_POS"] = (s, a) => s.state["artPos"] = FirstInt(a).ToString();
			commands["SORTIMENT.SET_ART_SEARCH"] = (s, a) =>
			{
				s.state["ART_SEARCH"] = Arg(a)?.Trim() ?? "";
				s.state["offset"] = "0";
			};
			commands["SORTIMENT.SET_REQUEST_RANGE"] = (s, a) =>
			{
				// RESET: the first page; PAGEDOWN: the next one, if there is one
				int next = WstOffset(s) + PageSize;
				if (Arg(a) != "PAGEDOWN" || next < WgrArticles(s).Count())
				{
					s.state["offset"] = Arg(a) == "PAGEDOWN" ? next.ToString() : "0";
				}
			};
			commands["SORTIMENT.PSW_SWITCH"] = (s, a) => s.state["psw"] = Arg(a);
			commands["SORTIMENT.SET_SEARCH_KEYWORD"] = (s, a) => s.state["keyword"] = Arg(a)?.Trim() ?? "";

			// LST_ID and WGR_ID, like the supplier ids, are asked as a list and as the selected one
			attributes["SORTIMENT.LST_ID|System.String[]"] = (s, i) => Col(Lsts(s), "id");
			attributes["SORTIMENT.LST_ID"] = (s, i) => Str(Lst(s), "id");
			attributes["SORTIMENT.SRTM_NAME"] = (s, i) => Col(Lsts(s), "name");
			attributes["SORTIMENT.WGR_ID|System.String[]"] = (s, i) => Col(Wgrs(s), "id");
			attributes["SORTIMENT.WGR_ID"] = (s, i) => Str(Wgr(s), "id");
			attributes["SORTIMENT.GROUP_NAME_1"] = (s, i) => Col(Wgrs(s), "name");
			attributes["SORTIMENT.WGR_WST_COUNT"] = (s, i) => Wgrs(s).Select(g => WgrArticles(s, g).Count().ToString()).ToArray();
			attributes["SORTIMENT.ART_GROUPED"] = (s, i) => new[] { false };
			// the promoted articles come first when the app switched that on (PSW_SWITCH)
			attributes["SORTIMENT.PSW_GROUPED"] = (s, i) => new[] { s.state.GetValueOrDefault("psw") == "True" ? Rows("WST").Count(w => (bool?)w["promoted"] == true) : 0 };
			attributes["SORTIMENT.REAL_ARTCOUNT"] = (s, i) => (int?)WgrArticles(s).Count();
			attributes["SORTIMENT.REQUEST_RANGE"] = (s, i) => new[] { WstOffset(s), WstOffset(s) + WstPage(s).Count() };
			var columns = new (string key, Func<Session, JsonObject, string> value)[]
			{
				("WST_ID", (s, w) => Str(w, "id")), ("WST_NAME", (s, w) => Str(w, "name")), ("WST_NAME2", (s, w) => ""),
				("WST_LIFNAME", (s, w) => Str(Lif(s), "name")), ("WST_PRSE", (s, w) => Str(w, "price")), ("WST_PRSE1", (s, w) => null),
				("WRG_CODE", (s, w) => Str(Lif(s), "currency")), ("GEB_TYPE", (s, w) => Str(w, "unit")), ("GEB_INFO", (s, w) => "1 " + Str(w, "unit")),
				("ART_EE", (s, w) => Str(w, "unit")), ("WST_ANZ", (s, w) => "1"), ("ART_NO", (s, w) => Str(w, "nr")), ("PIC_ID", (s, w) => null),
				("PRD_ID", (s, w) => Str(w, "prdId")), ("WST_VLS_ID", (s, w) => null), ("WST_VST_ID", (s, w) => null), ("LIF_ID", (s, w) => Str(w, "lifId")),
				("LST_CODE", (s, w) => Str(Lst(s), "name")), ("ART_GROUP", (s, w) => Str(Rows("WGR").FirstOrDefault(g => Str(g, "id") == Str(w, "wgrId")), "name")),
				("WST_WRG_ID", (s, w) => Str(Lif(s), "wrgId")), ("WST_BSPME", (s, w) => InBasket(s, w)), ("ART_BRAND", (s, w) => null), ("ART_EAN", (s, w) => Str(w, "gtin")),
				("ART_INFO", (s, w) => null), ("ART_INFO2", (s, w) => null), ("WST_WEK_INFO_LOGISTIC", (s, w) => null), ("WST_WEK_INFO_TIME", (s, w) => null),
				("WST_WET_BITS", (s, w) => null), ("ART_NGEG", (s, w) => null), ("ART_BGEG", (s, w) => null), ("ART_SUBGROUP", (s, w) => null),
				("PAT_CODE", (s, w) => null), ("ART_GE", (s, w) => null), ("ART_BLS", (s, w) => null),
			};
			foreach (var column in columns)
			{
				attributes["SORTIMENT." + column.key] = (s, i) => WstPage(s).Select(w => column.value(s, w)).ToArray();
			}

			// search suggestions: the article and group names of the selected supplier holding the keyword, those starting with it first
			attributes["SORTIMENT.SEARCH_KEYWORD"] = (s, i) => s.state.GetValueOrDefault("keyword");
			attributes["SORTIMENT.SEARCH_SUGGESTIONS"] = (s, i) =>
			{
				string keyword = s.state.GetValueOrDefault("keyword") ?? "";
				string lif = Str(Lif(s), "id");
				IEnumerable<string> names = Rows("WST").Where(w => Str(w, "lifId") == lif).Select(w => Str(w, "name"))
					.Concat(Rows("WGR").Where(g => Rows("LST").Any(l => Str(l, "id") == Str(g, "lstId") && Str(l, "lifId") == lif)).Select(g => Str(g, "name")));
				return keyword.Length == 0 ? new string[0] : names.Where(n => n.Contains(keyword, StringComparison.OrdinalIgnoreCase)).Distinct()
					.OrderBy(n => n.StartsWith(keyword, StringComparison.OrdinalIgnoreCase) ? 0 : 1).ThenBy(n => n).Take(10).ToArray();
			};
		}

		/// <summary>Rows of the article list a request returns at a time.</summary>
		private const int PageSize = 2;

		private static int FirstInt(object arg)
		{
			return arg is int[] pos && pos.Length > 0 ? pos[0] : 0;
		}

		private static int WstOffset(Session s)
		{
			return int.Parse(s.state.GetValueOrDefault("offset") ?? "0");
		}

		/// <summary>The assortments of the selected supplier.</summary>
		private IEnumerable<JsonObject> Lsts(Session s)
		{
			string lif = Str(Lif(s), "id");
			return Rows("LST").Where(r => Str(r, "lifId") == lif);
		}

		/// <summary>The selected assortment: the one chosen if it is the supplier's, else the supplier's first.</summary>
		private JsonObject Lst(Session s)
		{
			return Lsts(s).FirstOrDefault(r => Str(r, "id") == s.state.GetValueOrDefault("lst")) ?? Lsts(s).FirstOrDefault();
		}

		private void SelectLst(Session s, string id)
		{
			string before = Str(Lst(s), "id");
			s.state["lst"] = id;
			if (Str(Lst(s), "id") != before)
			{
				s.state.Remove("wgr");
				s.state["offset"] = "0";
			}
		}

		/// <summary>The goods groups of the selected assortment, after the entry for all of them (id 0).</summary>
		private IEnumerable<JsonObject> Wgrs(Session s)
		{
			string lst = Str(Lst(s), "id");
			JsonObject all = new JsonObject { ["id"] = "0", ["name"] = "All groups" };
			return lst == null ? Enumerable.Empty<JsonObject>() : new[] { all }.Concat(Rows("WGR").Where(r => Str(r, "lstId") == lst));
		}

		private JsonObject Wgr(Session s)
		{
			return Wgrs(s).FirstOrDefault(r => Str(r, "id") == (s.state.GetValueOrDefault("wgr") ?? "0"));
		}

		/// <summary>Selects a goods group of the assortment (an unknown one leaves the selection) and goes back to the first page.</summary>
		private void SelectWgr(Session s, JsonObject wgr)
		{
			if (wgr != null)
			{
				s.state["wgr"] = Str(wgr, "id");
				s.state["offset"] = "0";
			}
		}

		/// <summary>The articles of a group (all groups of the assortment for id 0) matching the article search.</summary>
		private IEnumerable<JsonObject> WgrArticles(Session s, JsonObject wgr = null)
		{
			wgr ??= Wgr(s);
			if (wgr == null)
			{
				return Enumerable.Empty<JsonObject>();
			}
			string[] groups = Str(wgr, "id") == "0" ? Col(Wgrs(s).Skip(1), "id") : new[] { Str(wgr, "id") };
			string search = s.state.GetValueOrDefault("ART_SEARCH") ?? "";
			return Rows("WST").Where(w => groups.Contains(Str(w, "wgrId")) && (search.Length == 0 || new[] { "name", "nr", "gtin" }.Any(f => Str(w, f)?.Contains(search, StringComparison.OrdinalIgnoreCase) == true)));
		}

		/// <summary>The requested page of the articles.</summary>
		private IEnumerable<JsonObject> WstPage(Session s)
		{
			return WgrArticles(s).Skip(WstOffset(s)).Take(PageSize);
		}

		/// <summary>The quantity of the article in the session's current basket (BST_ID, see Basket.cs), if any.</summary>
		private string InBasket(Session s, JsonObject wst)
		{
			string bst = s.state.GetValueOrDefault("BST_ID");
			JsonObject bsp = Rows("BSP").FirstOrDefault(p => bst != null && Str(p, "bstId") == bst && Str(p, "wstId") == Str(wst, "id"));
			return Str(bsp, "qty");
		}

		/// <summary>The selected supplier; the first one until the app selects another.</summary>
		private JsonObject Lif(Session s)
		{
			if (!s.state.ContainsKey("lif"))
			{
				SelectLif(s, Rows("LIF").FirstOrDefault());
			}
			return Rows("LIF").FirstOrDefault(r => Str(r, "id") == s.state["lif"]);
		}

		/// <summary>The accounts (LKD) of the selected supplier.</summary>
		private IEnumerable<JsonObject> Lkds(Session s)
		{
			string lif = Str(Lif(s), "id");
			return Rows("LKD").Where(r => Str(r, "lifId") == lif);
		}

		private JsonObject Lkd(Session s)
		{
			Lif(s);
			return Lkds(s).FirstOrDefault(r => Str(r, "id") == s.state.GetValueOrDefault("lkd"));
		}

		/// <summary>Selects a supplier (none for an unknown id) and its first account, and drops the assortment selection.</summary>
		private void SelectLif(Session s, JsonObject lif)
		{
			string before = s.state.GetValueOrDefault("lif");
			s.state["lif"] = Str(lif, "id") ?? "";
			if (before != s.state["lif"])
			{
				s.state["lkd"] = Str(Rows("LKD").FirstOrDefault(r => Str(r, "lifId") == s.state["lif"]), "id") ?? "";
				s.state.Remove("lst");
				s.state.Remove("wgr");
				s.state["offset"] = "0";
			}
		}

		private void SelectLkd(Session s, JsonObject lkd)
		{
			if (lkd != null)
			{
				s.state["lkd"] = Str(lkd, "id");
			}
		}
	}
}
