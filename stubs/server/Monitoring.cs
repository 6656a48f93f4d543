using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 22: statistics, accounts, report rows
		private void Monitoring()
		{
		}
	}
}
