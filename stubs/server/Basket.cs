using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 14: basket and orders, quick order
		private void Basket()
		{
		}
	}
}
