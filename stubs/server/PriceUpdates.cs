// Stand-in for the order server's price-change list (-1): the currency of its rows.
using System.Collections.Generic;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 19: price updates of the articles in lists
		private void PriceUpdates()
		{
			// the selected supplier's currency; the price-change list mixes suppliers: the currency of its rows' supplier
			EklAttr("CURRENCY_CODE", s => Str(Rows("LIF").FirstOrDefault(r => Str(r, "id") == (Ekl(s) == DynEkl ? Ekp(s).Select(p => Str(p.wst, "lifId")).FirstOrDefault()
				: s.state.GetValueOrDefault("lif"))), "currency") ?? "EUR");
		}
	}
}
