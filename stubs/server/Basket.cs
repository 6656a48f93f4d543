// Part of the server stand-in (see Server.cs): the baskets (BST) and their positions (BSP), quick order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using weldedex.brarivan.transfer;

namespace FoodAppServer
{
	public partial class Server
	{
		// basket and orders, quick order
		// E_BSK_TV: the signed-in user's baskets (data BST: one per supplier and customer account); ORDER: the positions
		// (data BSP) of the session's current basket, s.state["BST_ID"], which _WSTXX.WSTXROW_E_BSK_TV_PING picks for
		// the supplier and account selected in Assortment.cs (creating it when there is none yet).
		private void Basket()
		{
			commands["E_BSK_TV.BAT4BSK_SET_BAT_T_ORDER"] = (s, a) => s.state["BAT"] = "ORDER";
			commands["_WSTXX.WSTXROW_E_BSK_TV_PING"] = (s, a) => PingBasket(s);
			attributes["_WSTXX.WSTXROW_E_BSK_TV_PING"] = (s, i) => s.state.TryGetValue("BST_ID", out string id) ? new[] { id } : new string[0];

			attributes["E_BSK_TV.BSKTV_ID"] = (s, i) => Col(Baskets(s), "id");
			attributes["E_BSK_TV.BSKTV_LIF_ID"] = (s, i) => Col(Baskets(s), "lifId");
			attributes["E_BSK_TV.BSKTV_LIF_NAME"] = (s, i) => Baskets(s).Select(b => Str(Find("LIF", Str(b, "lifId")), "name")).ToArray();
			attributes["E_BSK_TV.BSKTV_LFK_NR"] = (s, i) => Baskets(s).Select(b => Str(Find("LKD", Str(b, "lkdId")), "nr")).ToArray();
			attributes["E_BSK_TV.BSKTV_BDAT"] = (s, i) => Col(Baskets(s), "date");
			attributes["E_BSK_TV.BSKTV_WERT"] = (s, i) => Baskets(s).Select(b => Money(Positions(Str(b, "id")).Sum(p => Qty(p) * Price(p)))).ToArray();
			attributes["E_BSK_TV.BSKTV_WRG_ID"] = (s, i) => Baskets(s).Select(b => Str(Find("LIF", Str(b, "lifId")), "wrgId")).ToArray();
			attributes["E_BSK_TV.BSKTV_INFO"] = (s, i) => Col(Baskets(s), "info");

			commands["ORDER.ART_REMOVE"] = (s, a) => RemovePositions(s, (string[])a);
			commands["ORDER.ART_TO_ORDER"] = (s, a) => SetPositions(s, (object[])a);
			commands["ORDER.BSP_T_DML_4_MOBILE4"] = (s, a) => WritePositions(s, (object[])a);
			attributes["_WSTXX.WSTXROW_QUICKORDER_PING"] = (s, i) => QuickOrder(s, (object[])i);

			// the position columns of the current basket, as BSPConsumer reads them
			attributes["ORDER.POS_DUMMY"] = (s, i) => new string[0];
			// ORDER.CURRENCY_CODE (the selected supplier's currency) is answered in Assortment.cs, as ELLConsumer's last attribute
			attributes["ORDER.GEB_PRICE"] = (s, i) => Positions(s).Select(p => Price(p)).ToArray();
			attributes["ORDER.HIDE_BSPINFO"] = (s, i) => new[] { false };
			// BSPConsumer asks BSPT_BST_ID_FROM_QUERY for the row column (string[]) and for the basket (string)
			attributes["ORDER.BSPT_BST_ID_FROM_QUERY|System.String[]"] = (s, i) => Positions(s).Select(p => s.state.GetValueOrDefault("BST_ID")).ToArray();
			attributes["ORDER.BSPT_BST_ID_FROM_QUERY"] = (s, i) => s.state.GetValueOrDefault("BST_ID");
			Dictionary<string, Func<JsonObject, JsonObject, string>> columns = new Dictionary<string, Func<JsonObject, JsonObject, string>>
			{
				["BSPT_ID"] = (p, w) => Str(p, "id"),
				["ART_NAME"] = (p, w) => Str(w, "name"),
				["WST_ID"] = (p, w) => Str(w, "id"),
				["WST_PRSE1"] = (p, w) => Str(w, "price"),
				["GEB_TYPE"] = (p, w) => Str(w, "unit"),
				["GEB_INFO"] = (p, w) => "1 " + Str(w, "unit"),
				["ART_EE"] = (p, w) => Str(w, "unit"),
				["WST_ANZ"] = (p, w) => "1",
				["ART_NO"] = (p, w) => Str(w, "nr"),
				["WST_PIC_ID"] = (p, w) => "0",
				["PRD_ID"] = (p, w) => Str(w, "prdId"),
				["WST_LIFNAME"] = (p, w) => Str(Find("LIF", Str(w, "lifId")), "name"),
				["WST_VLS_ID"] = (p, w) => "0",
				["WST_VST_ID"] = (p, w) => "0",
				["BSPT_LIF_ID"] = (p, w) => Str(w, "lifId"),
				["WST_LST_CODE"] = (p, w) => Str(Find("LST", Str(Find("WGR", Str(w, "wgrId")), "lstId")), "name"),
				["ART_GROUP"] = (p, w) => Str(Find("WGR", Str(w, "wgrId")), "name"),
				["WST_WRG_ID"] = (p, w) => Str(Lif(w), "wrgId"),
				["BSPT_SORT"] = (p, w) => Str(p, "id"),
				["WST_DEL"] = (p, w) => "0",
				["WST_BSP_MENGE"] = (p, w) => Str(p, "qty"),
				["ART_EAN"] = (p, w) => Str(w, "gtin"),
				["BSPT_INFO"] = (p, w) => Str(p, "info"),
			};
			foreach (string col in new[] { "ART_BRAND", "ART_INFO", "ART_INFO2", "WST_WEK_INFO_LOGISTIC", "WST_WEK_INFO_TIME", "WST_WET_BITS", "ART_NGEG", "ART_BGEG", "ART_SUBGROUP", "PAT_CODE", "ART_GE", "ART_BLS" })
			{
				columns[col] = (p, w) => null;
			}
			foreach (KeyValuePair<string, Func<JsonObject, JsonObject, string>> col in columns)
			{
				attributes["ORDER." + col.Key] = (s, i) => Positions(s).Select(p => col.Value(p, Find("WST", Str(p, "wstId")))).ToArray();
			}
		}

		private JsonObject Find(string table, string id)
		{
			return id == null ? null : Rows(table).FirstOrDefault(r => Str(r, "id") == id);
		}

		private static string Money(double value)
		{
			return value.ToString("0.00", CultureInfo.InvariantCulture);
		}

		private static double Qty(JsonObject position)
		{
			return double.Parse(Str(position, "qty"), CultureInfo.InvariantCulture);
		}

		private double Price(JsonObject position)
		{
			return double.Parse(Str(Find("WST", Str(position, "wstId")), "price"), CultureInfo.InvariantCulture);
		}

		private JsonObject[] Baskets(Session s)
		{
			lock (data)
			{
				return s.user == null ? new JsonObject[0] : Rows("BST").Where(b => Str(b, "usrId") == Str(s.user, "id")).ToArray();
			}
		}

		private JsonObject CurrentBasket(Session s)
		{
			string id = s.state.GetValueOrDefault("BST_ID");
			return Baskets(s).FirstOrDefault(b => Str(b, "id") == id);
		}

		private JsonObject[] Positions(string bstId)
		{
			lock (data)
			{
				return Rows("BSP").Where(p => Str(p, "bstId") == bstId).ToArray();
			}
		}

		private JsonObject[] Positions(Session s)
		{
			JsonObject bst = CurrentBasket(s);
			return bst == null ? new JsonObject[0] : Positions(Str(bst, "id"));
		}

		private static string NextId(JsonArray table)
		{
			return (table.Select(r => long.Parse(Str(r.AsObject(), "id"))).DefaultIfEmpty(0).Max() + 1).ToString();
		}

		/// <summary>The user's basket for the supplier and account, created when it doesn't exist yet; null without both.</summary>
		private JsonObject BasketFor(Session s, string lifId, string lkdId, bool create)
		{
			JsonObject lkd = Find("LKD", lkdId);
			if (s.user == null || Find("LIF", lifId) == null || lkd == null || Str(lkd, "lifId") != lifId)
			{
				return null;
			}
			lock (data)
			{
				JsonObject bst = Baskets(s).FirstOrDefault(b => Str(b, "lifId") == lifId && Str(b, "lkdId") == lkdId);
				if (bst == null && create)
				{
					JsonArray table = data["BST"].AsArray();
					bst = new JsonObject { ["id"] = NextId(table), ["usrId"] = Str(s.user, "id"), ["lifId"] = lifId, ["lkdId"] = lkdId, ["date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), ["info"] = "" };
					table.Add(bst);
				}
				return bst;
			}
		}

		/// <summary>Picks the basket of the selected supplier and account as the session's current one.</summary>
		private void PingBasket(Session s)
		{
			JsonObject bst = BasketFor(s, Str(Lif(s), "id"), Str(Lkd(s), "id"), true);
			if (bst == null)
			{
				s.state.Remove("BST_ID");
			}
			else
			{
				s.state["BST_ID"] = Str(bst, "id");
			}
		}

		/// <summary>The user's positions with these ids.</summary>
		private JsonObject[] OwnPositions(Session s, IEnumerable<string> ids)
		{
			HashSet<string> own = new HashSet<string>(Col(Baskets(s), "id"));
			lock (data)
			{
				return Rows("BSP").Where(p => ids.Contains(Str(p, "id")) && own.Contains(Str(p, "bstId"))).ToArray();
			}
		}

		private void RemovePositions(Session s, string[] ids)
		{
			lock (data)
			{
				foreach (JsonObject p in OwnPositions(s, ids))
				{
					data["BSP"].AsArray().Remove(p);
				}
			}
		}

		/// <summary>ART_TO_ORDER {string[] position ids, double[] quantities, string[] infos}: sets quantity and info.</summary>
		private void SetPositions(Session s, object[] arg)
		{
			string[] ids = (string[])arg[0];
			double[] mes = (double[])arg[1];
			string[] infos = (string[])arg[2];
			lock (data)
			{
				for (int i = 0; i < ids.Length; i++)
				{
					foreach (JsonObject p in OwnPositions(s, new[] { ids[i] }))
					{
						p["qty"] = ((long)mes[i]).ToString();
						p["info"] = infos[i] ?? "";
					}
				}
			}
		}

		/// <summary>BSP_T_DML_4_MOBILE4 {string[]{lif, lkd}, string[][]{column names, value rows...}}: writes the
		/// quantity of each row's article into the basket of the supplier and account; 0 or less removes the position.</summary>
		private void WritePositions(Session s, object[] arg)
		{
			string[] keys = (string[])arg[0];
			string[][] rows = (string[][])arg[1];
			JsonObject bst = BasketFor(s, keys[0], keys[1], true);
			if (bst == null || rows == null || rows.Length < 2)
			{
				return;
			}
			s.state["BST_ID"] = Str(bst, "id");
			List<string> names = rows[0].ToList();
			string Get(string[] row, string name) => row[names.IndexOf(name)];
			foreach (string[] row in rows.Skip(1))
			{
				JsonObject wst = Find("WST", Get(row, "WST_ID"));
				if (wst != null && Str(wst, "lifId") == keys[0])
				{
					SetQuantity(bst, wst, long.Parse(Get(row, "BSP_MENGE")), false);
				}
			}
		}

		/// <summary>Sets (or with add, raises) the quantity of the article's position in the basket; returns the position id.</summary>
		private string SetQuantity(JsonObject bst, JsonObject wst, long qty, bool add)
		{
			lock (data)
			{
				JsonArray table = data["BSP"].AsArray();
				JsonObject p = Positions(Str(bst, "id")).FirstOrDefault(x => Str(x, "wstId") == Str(wst, "id"));
				if (p == null && qty > 0)
				{
					p = new JsonObject { ["id"] = NextId(table), ["bstId"] = Str(bst, "id"), ["wstId"] = Str(wst, "id"), ["qty"] = "0", ["info"] = "" };
					table.Add(p);
				}
				if (p == null)
				{
					return "0";
				}
				long newQty = add ? (long)Qty(p) + qty : qty;
				if (newQty <= 0)
				{
					table.Remove(p);
					return "0";
				}
				p["qty"] = newQty.ToString();
				return Str(p, "id");
			}
		}

		/// <summary>WSTXROW_QUICKORDER_PING {string[]{lif, lkd, bst, "gtin" or "", hkft}, Property[]{SET_WST_BSTNR, SET_BSP_MENGE},
		/// string[][]{searches, quantities, gtin flags} or null}: finds each searched article of the supplier by GTIN where the
		/// app flags the search "gtin", else by article number, and adds the quantity to the basket; answers the position id
		/// of each search, "0" where none.</summary>
		private string[] QuickOrder(Session s, object[] input)
		{
			string[] keys = (string[])input[0];
			Property[] props = (Property[])input[1];
			string[][] many = input.Length > 2 ? (string[][])input[2] : null;
			string Prop(string name) => props.Where(p => name.Equals(p.Param)).Select(p => p.Value as string).FirstOrDefault();
			string[] searches = many != null ? many[0] : new[] { Prop("SET_WST_BSTNR") };
			string[] qtys = many != null ? many[1] : new[] { Prop("SET_BSP_MENGE") };
			JsonObject bst = BasketFor(s, keys[0], keys[1], false);
			if (bst == null || Str(bst, "id") != keys[2])
			{
				return searches.Select(x => "0").ToArray();
			}
			s.state["BST_ID"] = Str(bst, "id");
			string[] ids = new string[searches.Length];
			for (int i = 0; i < searches.Length; i++)
			{
				string search = searches[i]?.Trim();
				bool gtin = (many != null ? many[2][i] : keys[3]) == "gtin";
				JsonObject wst = Rows("WST").FirstOrDefault(w => Str(w, "lifId") == keys[0] && !string.IsNullOrEmpty(search)
					&& (gtin ? Str(w, "gtin") == search : string.Equals(Str(w, "nr"), search, StringComparison.OrdinalIgnoreCase)));
				// a scan without a quantity (a cold-store record without one: -1) orders one
				long qty = long.TryParse(qtys[i], out long q) && q > 0 ? q : 1;
				ids[i] = wst == null ? "0" : SetQuantity(bst, wst, qty, true);
			}
			return ids;
		}
	}
}
