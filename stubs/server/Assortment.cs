using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 10: browse the assortment by goods group, search suggestions
		private void Assortment()
		{
		}
	}
}
