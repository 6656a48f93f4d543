// Part of the server stand-in (see Server.cs): the shopping lists (EKL) and their positions (EKP).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		// shopping lists EKL/EKP. Data: "EKL" (id, usr, lifId, lkdId ("" for every account), name, sort, the flags
		// below) and "EKP" (id, eklId, wstId, qty, price (the price when added), sort). Session state: "ekl" (the selected
		// list), "ekl.last" (the list last edited on the list page).
		private const string DynEkl = "-1";

		/// <summary>The flags of a list, as the app reads them, and their fields in its row (absent: "0"): a system list, a
		/// favourite list, a distributed list.</summary>
		private static readonly (string attr, string field)[] EklFlags = { ("EKL_0DYN", "dyn"), ("EKL_F0ZEKL", "zekl"), ("EKL_F0DEKL", "dekl") };

		private void Lists()
		{
			// every EKL consumer asks the mode first; it is answered with the mode asked for
			attributes["ENVIRONMENT.TOGGLE_EKLMODE_MOBILE"] = (s, i) => i as string;

			commands["EKL.SET_EKL_BY_ID"] = (s, a) =>
			{
				string id = Id(a);
				s.state["ekl"] = id == DynEkl ? DynEkl : Str(Visible(s).FirstOrDefault(r => Str(r, "id") == id), "id") ?? "";
			};
			// sent right after SET_EKL_BY_ID by the list page only
			commands["EKL.SET_LETZTE_BEARBEITETE_EKL"] = (s, a) => s.state["ekl.last"] = s.state.GetValueOrDefault("ekl");
			commands["EKL.SET_EKL_BY_POS"] = (s, a) =>
			{
				int pos = a is int[] p && p.Length > 0 ? p[0] : 0;
				s.state["ekl"] = Str(Visible(s).ElementAtOrDefault(pos), "id") ?? "";
			};
			commands["EKL.SET_EKL_BY_NAME"] = (s, a) =>
			{
				JsonObject ekl = Visible(s).FirstOrDefault(r => Str(r, "name") == Arg(a));
				if (ekl != null)
				{
					s.state["ekl"] = Str(ekl, "id");
				}
			};
			commands["EKL.EKL0_DML"] = (s, a) =>
			{
				lock (data)
				{
					EklDml(s, (string[][])a);
				}
			};
			commands["EKL.EKP0_DML"] = (s, a) =>
			{
				lock (data)
				{
					EkpDml(s, (string[][])a);
				}
			};

			// the lists: EKLConsumer and EKL0Consumer
			EklAttr("EKL_NAME", s => Col(Visible(s), "name"));
			EklAttr("EKL_SORT", s => Col(Visible(s), "sort"));
			EklAttr("EKL_LFK_NR", s => Visible(s).Select(r => Str(Rows("LKD").FirstOrDefault(k => Str(k, "id") == Str(r, "lkdId")), "nr") ?? "").ToArray());
			EklAttr("EKL_LIF_ID", s => Col(Visible(s), "lifId"));
			EklAttr("EKL_LKD_ID", s => Visible(s).Select(r => Str(r, "lkdId") is string k && k != "" ? k : "0").ToArray());
			foreach ((string attr, string field) in EklFlags)
			{
				EklAttr(attr, s => Visible(s).Select(r => Str(r, field) ?? "0").ToArray());
			}
			attributes["EKL.EKL_ID|System.String[]"] = (s, i) => Col(Visible(s), "id");
			attributes["EKL.EKL_ID"] = (s, i) => Ekl(s);

			// the positions of the selected list: EKPConsumer and EKP0Consumer, columns in the order of the rows
			EklAttr("BSPT_ID", s => Ekp(s).Select(p => Str(p.ekp, "id")).ToArray());
			EklAttr("ART_NAME", s => Wst(s, "name"));
			EklAttr("WST_ID", s => Wst(s, "id"));
			EklAttr("GEB_PRICE", s => Ekp(s).Select(p => double.Parse(Str(p.wst, "price"), CultureInfo.InvariantCulture)).ToArray());
			EklAttr("WST_PRSE1", s => Wst(s, "price"));
			// one currency per answer: the selected supplier's, whose rows alone the page of the price-change list (-1) shows
			EklAttr("CURRENCY_CODE", s => Str(Lif(s), "currency"));
			EklAttr("GEB_TYPE", s => Wst(s, "unit"));
			EklAttr("GEB_INFO", s => Ekp(s).Select(p => "").ToArray());
			EklAttr("ART_EE", s => Wst(s, "unit"));
			EklAttr("WST_ANZ", s => Ekp(s).Select(p => "1").ToArray());
			EklAttr("ART_NO", s => Wst(s, "nr"));
			EklAttr("WST_PIC_ID", s => Ekp(s).Select(p => "0").ToArray());
			EklAttr("PRD_ID", s => Wst(s, "prdId"));
			EklAttr("WST_LIFNAME", s => Ekp(s).Select(p => Str(Rows("LIF").FirstOrDefault(r => Str(r, "id") == Str(p.wst, "lifId")), "name")).ToArray());
			EklAttr("POS_0RM", s => Ekp(s).Select(p => "0").ToArray());
			EklAttr("WST_VLS_ID", s => Ekp(s).Select(p => "0").ToArray());
			EklAttr("WST_VST_ID", s => Ekp(s).Select(p => "0").ToArray());
			EklAttr("EKP_LIF_ID", s => Wst(s, "lifId"));
			EklAttr("WST_LST_CODE", s => Ekp(s).Select(p => "").ToArray());
			EklAttr("ART_GROUP", s => Ekp(s).Select(p => Str(Rows("WGR").FirstOrDefault(r => Str(r, "id") == Str(p.wst, "wgrId")), "name")).ToArray());
			EklAttr("WST_WRG_ID", s => Ekp(s).Select(p => Str(Lif(p.wst), "wrgId")).ToArray());
			EklAttr("EKP_SORT", s => Ekp(s).Select(p => Str(p.ekp, "sort")).ToArray());
			EklAttr("WST_DEL", s => Ekp(s).Select(p => "0").ToArray());
			EklAttr("ART_ME", s => Ekp(s).Select(p => Str(p.ekp, "qty")).ToArray());
			EklAttr("ART_BST_ME", s => Ekp(s).Select(p => "").ToArray());
			EklAttr("ART_BRAND", s => Ekp(s).Select(p => "").ToArray());
			EklAttr("ART_EAN", s => Wst(s, "gtin"));
			foreach (string col in new[] { "ART_INFO", "ART_INFO2", "WST_WEK_INFO_LOGISTIC", "WST_WEK_INFO_TIME", "ART_SUBGROUP", "PAT_CODE", "ART_GE", "ART_BLS" })
			{
				EklAttr(col, s => Ekp(s).Select(p => "").ToArray());
			}
			foreach (string col in new[] { "WST_WET_BITS", "ART_NGEG", "ART_BGEG" })
			{
				EklAttr(col, s => Ekp(s).Select(p => "0").ToArray());
			}
		}

		private void EklAttr(string name, Func<Session, object> answer)
		{
			attributes["EKL." + name] = (s, i) => answer(s);
		}


		/// <summary>The lists of the user for the selected supplier and account, the highest sort first (the app puts a new list on top with the first list's sort + 1000).</summary>
		private IEnumerable<JsonObject> Visible(Session s)
		{
			string lif = Str(Lif(s), "id"), lkd = s.state.GetValueOrDefault("lkd");
			return Rows("EKL").Where(r => Str(r, "usr") == Str(s.user, "usr") && Str(r, "lifId") == lif && (Str(r, "lkdId") == "" || Str(r, "lkdId") == lkd))
				.OrderByDescending(r => decimal.Parse(Str(r, "sort"), CultureInfo.InvariantCulture));
		}

		/// <summary>The selected list's id: the dynamic list of price changes, or a visible list (the first one if none is selected).</summary>
		private string Ekl(Session s)
		{
			string id = s.state.GetValueOrDefault("ekl");
			if (id == DynEkl)
			{
				return id;
			}
			JsonObject ekl = Visible(s).FirstOrDefault(r => Str(r, "id") == id) ?? Visible(s).FirstOrDefault();
			return Str(ekl, "id") ?? "0";
		}

		/// <summary>The positions of the selected list with their articles; of the dynamic list: the user's positions whose article's watched price changed.</summary>
		private List<(JsonObject ekp, JsonObject wst)> Ekp(Session s)
		{
			string ekl = Ekl(s);
			HashSet<string> own = Rows("EKL").Where(r => Str(r, "usr") == Str(s.user, "usr")).Select(r => Str(r, "id")).ToHashSet();
			return Rows("EKP").Where(p => ekl == DynEkl ? own.Contains(Str(p, "eklId")) : Str(p, "eklId") == ekl)
				.Select(p => (ekp: p, wst: Rows("WST").FirstOrDefault(w => Str(w, "id") == Str(p, "wstId"))))
				.Where(p => p.wst != null && (ekl != DynEkl || ChangedWst(s).Contains(Str(p.wst, "id"))))
				.OrderByDescending(p => decimal.Parse(Str(p.ekp, "sort"), CultureInfo.InvariantCulture)).ToList();
		}

		private string[] Wst(Session s, string field)
		{
			return Ekp(s).Select(p => Str(p.wst, field) ?? "").ToArray();
		}

		/// <summary>A BigDecimal id argument (decimal on the wire) as plain string.</summary>
		private static string Id(object a)
		{
			return a is decimal d ? d.ToString("0.##########", CultureInfo.InvariantCulture) : Arg(a);
		}

		private string NextId(string table)
		{
			return (Rows(table).Select(r => long.Parse(Str(r, "id"))).DefaultIfEmpty(0).Max() + 1).ToString();
		}

		/// <summary>EKL0_DML rows after the header DML, ID, NAME, SORT, LIF_ID, LFK_NR, LKD_ID: 1 update (rename, sort), 2 insert
		/// (a copy of list ID with its positions and flags, as the app's copy keeps them, if ID is given), 3 delete; only the
		/// user's own lists.</summary>
		private void EklDml(Session s, string[][] rows)
		{
			JsonArray ekls = data["EKL"].AsArray(), ekps = data["EKP"].AsArray();
			foreach (string[] row in rows.Skip(1))
			{
				JsonObject ekl = Rows("EKL").FirstOrDefault(r => Str(r, "id") == row[1] && Str(r, "usr") == Str(s.user, "usr"));
				switch (row[0])
				{
					case "1" when ekl != null:
						ekl["name"] = row[2];
						ekl["sort"] = row[3];
						break;
					case "2":
						string id = NextId("EKL");
						JsonObject added = new JsonObject { ["id"] = id, ["usr"] = Str(s.user, "usr"), ["lifId"] = row[4], ["lkdId"] = row[6] ?? "", ["name"] = row[2], ["sort"] = row[3] };
						foreach (var (_, field) in EklFlags)
						{
							if (Str(ekl, field) is string flag)
							{
								added[field] = flag;
							}
						}
						ekls.Add(added);
						foreach (JsonObject p in Rows("EKP").Where(p => ekl != null && Str(p, "eklId") == Str(ekl, "id")).ToList())
						{
							JsonObject copy = p.DeepClone().AsObject();
							copy["id"] = NextId("EKP");
							copy["eklId"] = id;
							ekps.Add(copy);
						}
						break;
					case "3" when ekl != null:
						ekls.Remove(ekl);
						foreach (JsonObject p in Rows("EKP").Where(p => Str(p, "eklId") == row[1]).ToList())
						{
							ekps.Remove(p);
						}
						break;
				}
			}
		}

		/// <summary>EKP0_DML rows after the header DML_FLAG, EKP_ID, EKL_ID, LIF_ID, ZLF_ID, WST_ID, WST_PRSE, …, [SORT,] EKP_MENGE:
		/// without EKP_ID a new position of a known article in an own list (its quantity added if the article is there), else
		/// the position's quantity set.</summary>
		private void EkpDml(Session s, string[][] rows)
		{
			string[] head = rows[0];
			foreach (string[] row in rows.Skip(1))
			{
				string Get(string col) => Array.IndexOf(head, col) is int i && i >= 0 ? row[i] : null;
				JsonObject ekl = Rows("EKL").FirstOrDefault(r => Str(r, "id") == Get("EKL_ID") && Str(r, "usr") == Str(s.user, "usr"));
				JsonObject wst = Rows("WST").FirstOrDefault(r => Str(r, "id") == Get("WST_ID"));
				if (ekl == null || wst == null)
				{
					Console.Error.WriteLine("server: EKP0_DML for unknown list " + Get("EKL_ID") + " or article " + Get("WST_ID"));
					continue;
				}
				decimal qty = decimal.Parse(Get("EKP_MENGE") ?? "0", CultureInfo.InvariantCulture);
				JsonObject ekp = Rows("EKP").FirstOrDefault(p => Get("EKP_ID") != null ? Str(p, "id") == Get("EKP_ID") : Str(p, "eklId") == Str(ekl, "id") && Str(p, "wstId") == Str(wst, "id"));
				if (ekp == null)
				{
					data["EKP"].AsArray().Add(new JsonObject { ["id"] = NextId("EKP"), ["eklId"] = Str(ekl, "id"), ["wstId"] = Str(wst, "id"),
						["qty"] = Math.Max(qty, 1).ToString(CultureInfo.InvariantCulture), ["price"] = Str(wst, "price"), ["sort"] = Get("SORT") ?? "0" });
				}
				else
				{
					ekp["qty"] = (Get("EKP_ID") != null ? qty : decimal.Parse(Str(ekp, "qty"), CultureInfo.InvariantCulture) + Math.Max(qty, 1)).ToString(CultureInfo.InvariantCulture);
				}
			}
		}
	}
}
