// Server stand-in part: the article (WST7) search of the order server, answered from the WST, LIF, WGR and LRZ rows of data.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		// article search and extended search
		// _WSTXX.WSTX4AS_*: the request commands set pattern, page size, ELL-only flag and the filter ids
		// [lifids, wgrids, wugids, lrzids, wstid, tag, all ELLs] (comma lists); each answer block starts with
		// WSTX4AS_C_INJECT_PARAMS, whose input (the block's own ids, or null for the request's ids) selects the
		// hits that the following WSTX4AS_C_* columns of that block are read from.
		private void Search()
		{
			commands["_WSTXX.REFRESH_WSTX4AS_C"] = (s, a) => s.state.Remove("WSTX4AS.hits");
			commands["_WSTXX.WSTX4AS_C_ELLONLY"] = (s, a) => s.state["WSTX4AS.ellonly"] = Arg(a);
			commands["_WSTXX.WSTX4AS_C_FI_SEARCH"] = (s, a) => s.state["WSTX4AS.fi"] = Arg(a);
			commands["_WSTXX.SET_WSTX4AS_C_PAGESIZE"] = (s, a) => s.state["WSTX4AS.pagesize"] = a is int[] n && n.Length > 0 ? n[0].ToString() : null;
			commands["_WSTXX.WSTX4AS_FI_EXT_SEARCH_IDS"] = (s, a) => s.state["WSTX4AS.ids"] = a is string[] ids ? string.Join("|", ids.Select(i => i ?? "")) : null;
			commands["_WSTXX.WSTX4AS_FI_EXT_SEARCH_PATTERN"] = (s, a) => s.state["WSTX4AS.pattern"] = Arg(a);

			attributes["_WSTXX.WSTX4AS_C_INJECT_PARAMS"] = (s, input) =>
			{
				string[] ids = input as string[] ?? s.state.GetValueOrDefault("WSTX4AS.ids")?.Split('|');
				List<JsonObject> hits = SearchHits(s, s.state.GetValueOrDefault("WSTX4AS.pattern"), ids);
				s.state["WSTX4AS.count"] = hits.Count.ToString();
				s.state["WSTX4AS.hits"] = string.Join(",", hits.Select(w => Str(w, "id")));
				return s.state.GetValueOrDefault("WSTX4AS.pattern");
			};
			attributes["_WSTXX.WSTX4AS_C_REALROWCOUNT"] = (s, i) => new[] { int.Parse(s.state.GetValueOrDefault("WSTX4AS.count") ?? "0") };
			attributes["_WSTXX.WSTX4AS_C_FIRSTROW"] = (s, i) => new[] { 0 };
			Column("WST_ID", w => Str(w, "id"));
			Column("WST_NAME", w => Str(w, "name"));
			Column("LIF_NAME", w => Str(Lif(w), "name"));
			Column("WST_PRSE", w => Str(w, "price"));
			Column("WST_PRSE1", w => Str(w, "price"));
			Column("WRG_CODE", w => Str(Lif(w), "currency"));
			Column("WRG_ID", w => Str(Lif(w), "wrgId"));
			Column("WST_PAKE", w => Str(w, "unit"));
			Column("WST_PAKI", w => Str(w, "unit"));
			Column("WST_PAKE1", w => Str(w, "unit"));
			Column("WST_ANZ", w => "1");
			Column("WST_BSTNR", w => Str(w, "nr"));
			Column("PIC_ID", w => null);
			Column("PRD_ID", w => Str(w, "prdId"));
			Column("VLS_ID", w => null);
			Column("VST_ID", w => null);
			Column("LIF_ID", w => Str(w, "lifId"));
			Column("LST_CODE", w => Str(Rows("LST").FirstOrDefault(l => Str(l, "id") == Str(Wgr(w), "lstId")), "name"));
			Column("WGR_NAME", w => Str(Wgr(w), "name"));
			// the aims (filters) found over all hits of the block: 10 supplier, 20 brand keyword, 30 goods group
			attributes["_WSTXX.WSTX4AS_C_MDTS4KTRL_AIM_ID"] = (s, i) => Aims(s).Select(a => a[0]).ToArray();
			attributes["_WSTXX.WSTX4AS_C_MDTS4KTRL_AIM_TYP"] = (s, i) => Aims(s).Select(a => a[1]).ToArray();
			attributes["_WSTXX.WSTX4AS_C_MDTS4KTRL_AIM_BEZ"] = (s, i) => Aims(s).Select(a => a[2]).ToArray();
		}

		/// <summary>A string[] column over the current page of the block's hits.</summary>
		private void Column(string name, Func<JsonObject, string> value)
		{
			attributes["_WSTXX.WSTX4AS_C_" + name] = (s, i) =>
			{
				int size = int.TryParse(s.state.GetValueOrDefault("WSTX4AS.pagesize"), out int n) ? n : 5;
				return Hits(s).Take(size).Select(value).ToArray();
			};
		}

		private IEnumerable<JsonObject> Hits(Session s)
		{
			string[] ids = (s.state.GetValueOrDefault("WSTX4AS.hits") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
			return ids.Select(id => Rows("WST").First(w => Str(w, "id") == id));
		}

		private List<string[]> Aims(Session s)
		{
			List<JsonObject> hits = Hits(s).ToList();
			return hits.Select(w => new[] { Str(w, "lifId"), "10", Str(Lif(w), "name") })
				.Concat(hits.Select(Brand).Where(b => b != null).Select(b => new[] { Str(b, "id"), "20", Str(b, "name") }))
				.Concat(hits.Select(w => new[] { Str(w, "wgrId"), "30", Str(Wgr(w), "name") }))
				.GroupBy(a => a[0] + "/" + a[1]).Select(g => g.First()).ToList();
		}

		private JsonObject Lif(JsonObject wst) => Rows("LIF").FirstOrDefault(l => Str(l, "id") == Str(wst, "lifId"));

		private JsonObject Wgr(JsonObject wst) => Rows("WGR").FirstOrDefault(g => Str(g, "id") == Str(wst, "wgrId"));

		/// <summary>The brand (LRZ) of an article, through its catalogue product.</summary>
		private JsonObject Brand(JsonObject wst)
		{
			JsonObject prd = Rows("PRINS").FirstOrDefault(p => Str(p, "id") == Str(wst, "prdId"));
			return Rows("LRZ").FirstOrDefault(l => prd != null && Str(l, "id") == Str(prd, "lrzId"));
		}

		/// <summary>
		/// The articles matching every word of the pattern (in name, order number, gtin, supplier, goods group or brand)
		/// and the filters; with a wstid, the alternatives to that article instead (same goods group or a shared name word).
		/// </summary>
		private List<JsonObject> SearchHits(Session s, string pattern, string[] ids)
		{
			HashSet<string> Set(int i) => ids != null && ids.Length > i && !string.IsNullOrWhiteSpace(ids[i])
				? new HashSet<string>(ids[i].Split(',').Select(x => x.Trim())) : null;
			HashSet<string> lifs = Set(0), wgrs = Set(1), lrzs = Set(3), ells = Set(6);
			string wstid = ids != null && ids.Length > 4 && !string.IsNullOrWhiteSpace(ids[4]) ? ids[4].Trim() : null;
			HashSet<string> accounts = "true" == s.state.GetValueOrDefault("WSTX4AS.ellonly") ? new HashSet<string>(Col(Rows("LKD"), "lifId")) : null;
			IEnumerable<JsonObject> hits = Rows("WST");
			if (wstid != null)
			{
				JsonObject original = hits.FirstOrDefault(w => Str(w, "id") == wstid);
				string[] words = Words(Str(original, "name")).Where(x => x.Length >= 4).ToArray();
				hits = hits.Where(w => original != null && w != original
					&& (Str(w, "wgrId") == Str(original, "wgrId") || Words(Str(w, "name")).Intersect(words).Any()));
			}
			else
			{
				string[] words = Words(pattern).ToArray();
				hits = hits.Where(w => words.All(x => Words(string.Join(" ", Str(w, "id"), Str(w, "name"), Str(w, "nr"), Str(w, "gtin"),
					Str(Lif(w), "name"), Str(Wgr(w), "name"), Str(Brand(w), "name"))).Any(t => t.StartsWith(x))));
			}
			return hits.Where(w => (lifs == null || lifs.Contains(Str(w, "lifId"))) && (ells == null || ells.Contains(Str(w, "lifId")))
				&& (accounts == null || accounts.Contains(Str(w, "lifId"))) && (wgrs == null || wgrs.Contains(Str(w, "wgrId")))
				&& (lrzs == null || lrzs.Contains(Str(Brand(w), "id") ?? ""))).ToList();
		}

		private static IEnumerable<string> Words(string text)
		{
			return (text ?? "").ToLowerInvariant().Split(new[] { ' ', ',', '-', '/' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.TrimStart('+'));
		}
	}
}
