// Part of the server stand-in (see Server.cs): product information, the product XML from its data.
using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// product information PRDX
		// _WSTXX.WSTX4AS_C_PDX_XML111 (PRDXConsumer, one query per product): input {prdId, lang}; the answer is the
		// product XML from data.json PRDX, or null for a product without one.
		private void ProductInfo()
		{
			attributes["_WSTXX.WSTX4AS_C_PDX_XML111"] = (s, input) =>
			{
				string prdId = Arg(input);
				string xml = Rows("PRDX").Where(r => Str(r, "prdId") == prdId).Select(r => Str(r, "xml")).FirstOrDefault();
				Console.WriteLine("server: product XML " + prdId + (xml != null ? " sent" : " unknown"));
				return xml;
			};
		}
	}
}
