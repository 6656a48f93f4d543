using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 20: storage lists LGO/LGB/LGS/LGP
		private void Storage()
		{
		}
	}
}
