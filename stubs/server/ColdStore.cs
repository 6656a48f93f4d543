using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 15: cold store transfer
		private void ColdStore()
		{
		}
	}
}
