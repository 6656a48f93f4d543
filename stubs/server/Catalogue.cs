// Server stand-in part: the catalogue host (PRD_PRINS), answering product and brand searches from the PRINS, LRZ and ERZ rows of data.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		// catalogue and brand products (PRD_PRINS)
		// the catalogue host: the SET_SUCHE_PRODUKT_* commands set the search (maker, name words or EAN, brand, max rows),
		// the SUCHE_ERG_* columns answer the products found (PRINS rows, promoted ones first), MRK_* the brands (LRZ) of
		// the maker asked by MRK_WEBSEARCH_ERZ_ID and SUCHE_PRODUKT_MARKE the brand names found. The app sends every search
		// with the maker's id, 0 for a maker it doesn't know: no id stands for all makers.
		private void Catalogue()
		{
			commands["PRD_PRINS.SET_SUCHE_PRODUKT_BLANKO"] = (s, a) =>
			{
				foreach (string key in s.state.Keys.Where(k => k.StartsWith("PRINS.")).ToList())
				{
					s.state.Remove(key);
				}
			};
			commands["PRD_PRINS.SET_SUCHE_PRODUKT_MAX_ROWS"] = (s, a) => s.state["PRINS.max"] = a is int[] n && n.Length > 0 ? n[0].ToString() : null;
			commands["PRD_PRINS.SUCHE_ERG_SET_ORDER_BY_PRD_PROMO"] = (s, a) => s.state["PRINS.promo"] = "true";
			commands["PRD_PRINS.SET_SUCHE_PRODUKT_HERSTELLER_BY_ID"] = (s, a) => s.state["PRINS.erz"] = Arg(a);
			commands["PRD_PRINS.SET_SUCHE_PRODUKT_NAME"] = (s, a) => s.state["PRINS.name"] = Arg(a);
			commands["PRD_PRINS.SET_SUCHE_PRODUKT_EAN"] = (s, a) => s.state["PRINS.ean"] = Arg(a);
			commands["PRD_PRINS.MRK_WEBSEARCH_ERZ_ID"] = (s, a) => s.state["PRINS.mrkerz"] = Arg(a);
			commands["PRD_PRINS.SET_SUCHE_PRODUKT_MARKE_BY_ID"] = (s, a) => s.state["PRINS.lrz"] = Arg(a);

			Product("PRD_ID", p => Str(p, "id"));
			Product("PIC_ID", p => Str(p, "picId"));
			Product("ERZ_ID", p => Str(p, "erzId"));
			Product("ARTNR", p => Str(p, "artnr"));
			Product("NAME", p => Str(p, "name"));
			Product("MARKE", p => Str(ById("LRZ", Str(p, "lrzId")), "name"));
			Product("GRUPPE", p => Str(p, "group"));
			Product("HERSTELLER", p => Str(ById("ERZ", Str(p, "erzId")), "name"));
			Product("PUG_NAME", p => Str(p, "group"));
			Product("PRD_EAN13", p => Str(p, "ean"));
			Product("PRD_EAN13E", p => null);
			Product("MRK_ID", p => Str(p, "lrzId"));
			Product("MRK_PIC_ID", p => null);
			IEnumerable<JsonObject> Brands(Session s) => Rows("LRZ").Where(l => Some(s, "PRINS.mrkerz") == null || Str(l, "erzId") == Some(s, "PRINS.mrkerz"));
			attributes["PRD_PRINS.MRK_NAME"] = (s, i) => Col(Brands(s), "name");
			attributes["PRD_PRINS.MRK_ID"] = (s, i) => Col(Brands(s), "id");
			attributes["PRD_PRINS.MRK_PIC_ID"] = (s, i) => Brands(s).Select(b => (string)null).ToArray();
			attributes["PRD_PRINS.SUCHE_PRODUKT_MARKE"] = (s, i) => Products(s).Select(p => Str(ById("LRZ", Str(p, "lrzId")), "name")).Distinct().ToArray();
		}

		private void Product(string name, Func<JsonObject, string> value)
		{
			attributes["PRD_PRINS.SUCHE_ERG_" + name] = (s, i) => Products(s).Select(value).ToArray();
		}

		private JsonObject ById(string table, string id) => Rows(table).FirstOrDefault(r => Str(r, "id") == id);

		/// <summary>A search value of the session, null when unset or empty.</summary>
		private static string Some(Session s, string key)
		{
			string v = s.state.GetValueOrDefault(key)?.Trim();
			return string.IsNullOrEmpty(v) ? null : v;
		}

		/// <summary>The catalogue products of the maker and brand whose EAN is the asked one or whose texts (name, number, EAN,
		/// group, brand, maker) hold every name word, promoted ones first if asked, up to the max rows.</summary>
		private List<JsonObject> Products(Session s)
		{
			string erz = Some(s, "PRINS.erz"), lrz = Some(s, "PRINS.lrz"), ean = Some(s, "PRINS.ean");
			string[] words = Words(Some(s, "PRINS.name")).ToArray();
			HashSet<string> promoted = new HashSet<string>(Col(Rows("PRDPROMO"), "prdId"));
			IEnumerable<JsonObject> hits = Rows("PRINS").Where(p => (erz == null || Str(p, "erzId") == erz) && (lrz == null || Str(p, "lrzId") == lrz)
				&& (ean == null || Str(p, "ean") == ean)
				&& words.All(x => Words(string.Join(" ", Str(p, "name"), Str(p, "artnr"), Str(p, "ean"), Str(p, "group"), Str(ById("LRZ", Str(p, "lrzId")), "name"),
					Str(ById("ERZ", Str(p, "erzId")), "name"))).Any(t => t.StartsWith(x))));
			if (s.state.ContainsKey("PRINS.promo"))
			{
				hits = hits.OrderBy(p => promoted.Contains(Str(p, "id")) ? 0 : 1);
			}
			return hits.Take(int.TryParse(s.state.GetValueOrDefault("PRINS.max"), out int max) ? max : 100).ToList();
		}
	}
}
