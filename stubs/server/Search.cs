using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 12: article search and extended search
		private void Search()
		{
		}
	}
}
