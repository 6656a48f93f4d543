// Stand-in for the order server's watched products (ABO) of the signed-in user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace FoodAppServer
{
	public partial class Server
	{
		// ABO row state bits: 1 = ingredients changed, not yet acknowledged; 32 = not watched
		private const int ABO_UPDATED = 1, ABO_UNSUBSCRIBED = 32;

		// watched products ABO
		private void Watched()
		{
			// {prdId, dml}: 3 watches the product (or acknowledges its change), 4 unwatches it
			commands["_WSTXX.PRDABO_P_ABO_DML"] = (s, a) =>
			{
				string[] arg = (string[])a;
				if (s.user == null || arg == null || arg.Length < 2 || !Rows("WST").Concat(Rows("PRINS")).Any(w => (Str(w, "prdId") ?? Str(w, "id")) == arg[0]))
				{
					return;
				}
				JsonObject row = AboRows(s).FirstOrDefault(r => Str(r, "prdId") == arg[0]);
				if (row == null)
				{
					row = new JsonObject { ["usr"] = Str(s.user, "usr"), ["prdId"] = arg[0], ["changed"] = DateTime.UtcNow.ToString("yyyy-MM-dd") };
					data["ABO"].AsArray().Add(row);
				}
				row["state"] = arg[1] == "4" ? ABO_UNSUBSCRIBED.ToString() : "0";
			};
			// the server refreshes its ABO view after the DML: the rows are always current here
			commands["_WSTXX.PRDABO_REFRESH"] = (s, a) => { };
			// only the first column carries the input {prdId, iiType, cType, promoted}: it picks the rows the following columns take
			string[] cols = { "PRDABO_PRD_ID_INJECT2", "PRDABO_PRD_ID", "PRDABO_PRD_NAME", "PRDABO_PEH_VEHT", "PRDABO_PEH_VINF", "PRDABO_PEH_EINF", "PRDABO_PIC_ID",
				"PRDABO_ERZ_NAME", "PRDABO_PRD_ARTNR", "PRDABO_PGR_NAME", "PRDABO_PUG_NAME", "PRDABO_STATE", "PRDABO_AGE_IN_MILLIS", "PRDABO_MRK_NAME", "PRDABO_ERZ_ID" };
			foreach (string col in cols)
			{
				attributes["_WSTXX." + col] = (s, i) =>
				{
					if (col == cols[0])
					{
						s.state["PRDABO_INPUT"] = string.Join("\t", (i as string[]) ?? new string[0]);
					}
					return AboSelect(s, s.state.GetValueOrDefault("PRDABO_INPUT", "").Split('\t')).Select(r => AboColumn(r, col)).ToArray();
				};
			}
		}

		private IEnumerable<JsonObject> AboRows(Session s)
		{
			return Rows("ABO").Where(r => s.user != null && Str(r, "usr") == Str(s.user, "usr"));
		}

		/// <summary>The product rows: promoted products, one product's watch row, or the watched (iiType 1: the changed) products.</summary>
		private IEnumerable<JsonObject> AboSelect(Session s, string[] input)
		{
			string prdId = string.IsNullOrEmpty(input.ElementAtOrDefault(0)) ? null : input[0];
			int bits = int.TryParse(input.ElementAtOrDefault(1), out int b) ? b : 0;
			if (input.ElementAtOrDefault(3) == "true")
			{
				return Rows("PRDPROMO");
			}
			return AboRows(s).Where(r => (prdId == null ? (int.Parse(Str(r, "state")) & ABO_UNSUBSCRIBED) == 0 : Str(r, "prdId") == prdId)
				&& (int.Parse(Str(r, "state")) & bits) == bits);
		}

		/// <summary>A column of an ABO (or promoted product) row; the product data come from the catalogue (PRINS), else from its first article.</summary>
		private string AboColumn(JsonObject r, string col)
		{
			JsonObject prd = Rows("PRINS").FirstOrDefault(p => Str(p, "id") == Str(r, "prdId"));
			JsonObject wst = Rows("WST").FirstOrDefault(w => Str(w, "prdId") == Str(r, "prdId"));
			JsonObject erz = prd != null ? Rows("ERZ").FirstOrDefault(e => Str(e, "id") == Str(prd, "erzId")) : Rows("LIF").FirstOrDefault(l => Str(l, "id") == Str(wst, "lifId"));
			switch (col)
			{
				case "PRDABO_PRD_ID_INJECT2":
				case "PRDABO_PRD_ID": return Str(r, "prdId");
				case "PRDABO_PRD_NAME": return Str(prd, "name") ?? Str(wst, "name");
				case "PRDABO_PEH_VEHT": return Str(wst, "unit");
				case "PRDABO_PIC_ID": return Str(prd, "picId") ?? "0";
				case "PRDABO_ERZ_NAME": return Str(erz, "name");
				case "PRDABO_PRD_ARTNR": return Str(prd, "artnr") ?? Str(wst, "nr");
				case "PRDABO_PGR_NAME": return Str(prd, "group") ?? Str(Rows("WGR").FirstOrDefault(g => Str(g, "id") == Str(wst, "wgrId")), "name");
				case "PRDABO_MRK_NAME": return Str(Rows("LRZ").FirstOrDefault(l => Str(l, "id") == Str(prd, "lrzId")), "name");
				case "PRDABO_STATE": return Str(r, "state") ?? "0";
				case "PRDABO_AGE_IN_MILLIS":
					return Str(r, "changed") == null ? null : new DateTimeOffset(DateTime.SpecifyKind(DateTime.Parse(Str(r, "changed")), DateTimeKind.Utc)).ToUnixTimeMilliseconds().ToString();
				case "PRDABO_ERZ_ID": return Str(erz, "id");
				default: return null;
			}
		}
	}
}
