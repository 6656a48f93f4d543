using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 15: cold store transfer. Recording is local to the app (wst.db); the transfer sends the records as a quick
		// order (BSP_DML_QUICKORDER_PING), which _WSTXX.WSTXROW_QUICKORDER_PING in Basket.cs answers.
		private void ColdStore()
		{
		}
	}
}
