using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 19: price updates of the articles in lists
		private void PriceUpdates()
		{
		}
	}
}
