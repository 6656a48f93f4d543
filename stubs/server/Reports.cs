using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 21: reports
		private void Reports()
		{
		}
	}
}
