// Part of the server stand-in (see Server.cs): food inspection, the protocols, complaints and PLB requests it files.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// food inspection
		// _WSTXX.WSTXX_BSP4MNC_PROTOCOL_INS (BSP4MNCProtocolConsumer) and _WSTXX.WSTXX_PRDX_COMPLAIN_INS (PRDXComplainConsumer):
		// input {subject, xml}; a signed-in user's well-formed XML with the expected root is filed in the table BSP4MNC_PROTOCOL
		// or PRDX_COMPLAIN, and the answer is its id (string); anything else is refused with null.
		// _WSTXX.WSTXX_R_PLB_INS(wstid): a product-data request (PLB) for a known article, counted in the table PLB.
		private void Inspection()
		{
			attributes["_WSTXX.WSTXX_BSP4MNC_PROTOCOL_INS"] = (s, input) => FileInspectionMessage(s, "BSP4MNC_PROTOCOL", "foodinspection", input as string[]);
			attributes["_WSTXX.WSTXX_PRDX_COMPLAIN_INS"] = (s, input) => FileInspectionMessage(s, "PRDX_COMPLAIN", "foodcloud", input as string[]);
			commands["_WSTXX.WSTXX_R_PLB_INS"] = (s, arg) =>
			{
				string wstId = Arg(arg);
				if (s.user == null || !Rows("WST").Any(w => Str(w, "id") == wstId))
				{
					Console.Error.WriteLine("server: PLB request refused for article " + wstId);
					return;
				}
				JsonArray plb = InspectionTable("PLB");
				JsonObject row = plb.Select(r => r.AsObject()).FirstOrDefault(r => Str(r, "wstId") == wstId);
				if (row == null)
				{
					plb.Add(row = new JsonObject { ["wstId"] = wstId, ["count"] = 0 });
				}
				row["count"] = (int)row["count"] + 1;
				Console.WriteLine("server: PLB request for article " + wstId + ", " + row["count"] + " so far");
			};
		}

		private string FileInspectionMessage(Session s, string table, string root, string[] input)
		{
			XDocument doc = null;
			try
			{
				doc = input != null && input.Length == 2 && input[1] != null ? XDocument.Parse(input[1]) : null;
			}
			catch (System.Xml.XmlException)
			{
			}
			if (s.user == null || doc == null || doc.Root.Name != root)
			{
				Console.Error.WriteLine("server: " + table + " refused");
				return null;
			}
			JsonArray rows = InspectionTable(table);
			string id = (rows.Count + 1).ToString();
			rows.Add(new JsonObject { ["id"] = id, ["usr"] = Str(s.user, "usr"), ["subject"] = input[0], ["xml"] = input[1] });
			Console.WriteLine("server: " + table + " " + id + " filed by " + Str(s.user, "usr") + ": " + input[0] + "\n" + input[1]);
			return id;
		}

		private JsonArray InspectionTable(string name)
		{
			lock (data)
			{
				return data[name] as JsonArray ?? (JsonArray)(data[name] = new JsonArray());
			}
		}
	}
}
